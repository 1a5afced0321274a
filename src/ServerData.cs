/*
 * Exposes the device's unique identifier and model name from Unity's SystemInfo as static
 * read-only properties.
 */
using LitJson;
using UnityEngine.EventSystems;
public class ServerData
{
    public static string DeviceIdentifier
    {
        get
        {
            return UnityEngine.SystemInfo.deviceUniqueIdentifier;
        }
    }
    public static string DeviceModel
    {
        get
        {

            return UnityEngine.SystemInfo.deviceModel;
        }
    }
}
