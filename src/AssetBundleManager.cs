/*
 * Gives the game's audio clips, loaded from Resources (Audio/<name>).
 */
using UnityEngine;

public class AssetBundleManager
{
    private static AssetBundleManager _Instance;

    public static AssetBundleManager GetInstance()
    {
        if (_Instance == null)
        {
            _Instance = new AssetBundleManager();
        }
        return _Instance;
    }

    private AssetBundleManager() { }

    /// <summary>
    /// 获取音频
    /// </summary>
    public AudioClip GetAudioClip(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }
}
