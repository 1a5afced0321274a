/*
 * MonoBehaviour singleton base: Instance returns the one T, found in the scene or else created on
 * a new GameObject named after T that survives scene loads.
 */
using UnityEngine;

public class BaseMonoInstance<T> : MonoBehaviour where T : BaseMonoInstance<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
                if (!_instance)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }
}
