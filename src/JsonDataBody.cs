/*
 * Holds UID, mobil and Code values as plain public fields.
 */
using UnityEngine;

public class JsonDataBody
{
    public int UID;
    public string mobil;
    public string Code;
}
