/*
 * Keeps the object carrying this component alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoadObject : MonoBehaviour
{
    void Awake()
    {
        
        DontDestroyOnLoad(this.gameObject);
    }
}
