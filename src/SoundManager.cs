/*
 * Plays sound effects and music by integer ID, using a path table read from the "gameaudio" CSV.
 * All `AudioSource` components live on the one persistent manager object. Finished or stopped
 * sources go into a pool and are reused before new ones are added. Effects are tracked per ID in
 * lists and music one source per ID. `Update` recycles finished effect sources and fires the one
 * callback stored per ID. Toggles and volumes apply both to sources that are playing and to later
 * ones.
 */
using System;
using System.Collections.Generic;
using CSVDemo;
using GameFrameWork;
using UnityEngine;



/// <summary>
/// 音频以及音效管理
/// </summary>
public class SoundManager :MonoBehaviour
{

    /***********************字段********************************/
    private Dictionary<int, List<AudioSource>> SoundEnableAudioSourceList = new Dictionary<int, List<AudioSource>>();//正在播放的音效
    private Dictionary<int, AudioSource> MusicEnableAudioSourceList = new Dictionary<int, AudioSource>();//正在播放的音乐
    private List<AudioSource> DisabelAudioSourceList = new List<AudioSource>();//已经播放完毕的
    private bool MusicActive = true;//音乐开关
    private bool SoundActive = true;//音效开关
    private float SoundVolume = 1;//音效音量大小
    private float MusicVolume = .6f;//音乐音量大小
    /// <summary>
    /// One callback per ID: a later `PlayAudioOnce` with a callback replaces the earlier one.
    /// </summary>
    private Dictionary<int, Action> SoundEffectCallBackList = new Dictionary<int, Action>();//当前播放的音效的回调方法 只记录没一帧触发的音乐回调 防止连续循环施放而阻塞
    private Dictionary<int, string> soundPathDic = new Dictionary<int, string>();//声音资源路径管理

    /// <summary>
    /// Holds 0 when no music is tracked. `SwitchMusic` relies on this.
    /// </summary>
    private int currentMusic = 0;

    /***********************属性********************************/
    //单例
    private static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject(typeof(SoundManager).Name).AddComponent<SoundManager>();

                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /***********************方法********************************/
    void Awake()
    {
        List<string[]> soundPathTable = SaveRead.ReadCSV("gameaudio");
        // Row 0 is skipped as a header. Column 0 must parse as an int or `int.Parse` throws, and a
        // repeated ID keeps the last path.
        for (int i = 1; i < soundPathTable.Count;i++)
        {
            string[] rows = soundPathTable[i];
            int key = int.Parse(rows[0]);
            string path = rows[1];
            soundPathDic[key] = path;
        }

    }


    private void StopAudioClip(AudioSource audiosource)
    {
        audiosource.Stop();
        audiosource.clip = null;
    }

    private AudioSource GetAudioSource()
    {
        AudioSource audiosource = null;

        if (DisabelAudioSourceList.Count > 0)
        {
            // Pooled sources are fully reset, because they may have been used as looping music at
            // another volume or pitch.
            audiosource = DisabelAudioSourceList[0];
            
            audiosource.loop = false;
            audiosource.clip = null;
            audiosource.volume = 1;
            audiosource.pitch = 1;
            StopAudioClip(audiosource);

            DisabelAudioSourceList.RemoveAt(0);
        }
        else
        {
            // The pool is empty, so the manager's object gains a new component. Sources therefore
            // accumulate up to the peak number playing at once.
            audiosource = gameObject.AddComponent<AudioSource>();
        }
        return audiosource;
    }

    public void SetMusicActive(bool flag)
    {
        if (MusicActive == flag)
        {
            return;
        }

        if (flag)
        {
            foreach (var audioSource in MusicEnableAudioSourceList.Values)
            {
                audioSource.Play();
            }
        }
        else
        {
            foreach (var audioSource in MusicEnableAudioSourceList.Values)
            {
                // Music sources are stopped but stay registered, which is what lets turning music
                // back on replay them.
                audioSource.Stop();
            }
        }
        MusicActive = flag;
    }

    public void SetSoundActive(bool flag)
    {
        if (SoundActive == flag)
        {
            return;
        }
        if (flag)
        {
            foreach (var sourceList in SoundEnableAudioSourceList.Values)
            {
                for (int i = 0; i < sourceList.Count; i++)
                {
                    sourceList[i].Play();
                }
            }
        }
        else
        {
            foreach (var sourceList in SoundEnableAudioSourceList.Values)
            {
                for (int i = 0; i < sourceList.Count; i++)
                {
                    // Stopping clears the clip, so `Update` then sees these sources as finished,
                    // recycles them and fires their callbacks.
                    StopAudioClip(sourceList[i]);
                }
            }
        }
        SoundActive = flag;

    }


    private void SetMusicVolume(float volume)
    {
        foreach (var audioSource in MusicEnableAudioSourceList.Values)
        {
            audioSource.volume = volume;
        }
        MusicVolume = volume;
    }


    private void SetSoundVolume(float volume)
    {
        if (SoundEnableAudioSourceList != null)
        {
            foreach (var sourceList in SoundEnableAudioSourceList.Values)
            {
                for (int i = 0; i < sourceList.Count; i++)
                {
                    sourceList[i].volume = volume;
                }
            }
        }
        SoundVolume = volume;
    }

    /// <summary>
    /// 以ID为标志播放一次音效
    /// </summary>
    /// <param name="ID"></param>
    public AudioSource PlayAudioOnce(int ID, Action callback = null, float pitch = 1,bool isReplace = false)
    {
        // Returns null when effects are off or the ID is not in the table. Callers such as
        // `PlayAudioLoop` check for this.
        if (!SoundActive)
        {
            return null;
        }

        //通过路径表获取音源
        string path = string.Empty;
        if (!soundPathDic.TryGetValue(ID, out path))
        {
            return null;
        }

        AudioClip clip = GetAudioClip(path);
        //获得临时几个音源
        List<AudioSource> audioList = null;
        if (!SoundEnableAudioSourceList.TryGetValue(ID, out audioList))
        {
            audioList = new List<AudioSource>();
        }
        //添加音源

        if (isReplace)
        {
            // With `isReplace`, earlier instances of this ID are stopped and pooled first, so only
            // the new one remains.
            for (int i = 0; i < audioList.Count; i++)
            {
                StopAudioClip(audioList[i]);
                RemoveAudioSource(audioList[i]);
            }
            audioList.Clear();
        }

        AudioSource audio = GetAudioSource();
        audio.clip = clip;
        audio.loop = false;
        audio.pitch = pitch;
        audio.volume = SoundVolume;
        audio.Play();

        audioList.Add(audio);
        SoundEnableAudioSourceList[ID] = audioList;
        //为此音效挂载一个回调
        if (callback != null)
        {
            SoundEffectCallBackList[ID] = callback;
        }
        return audio;
    }

    /// <summary>
    /// 以ID为标志播放循环音效
    /// </summary>
    /// <param name="ID"></param>
    public void PlayAudioLoop(int ID)
    {
        #region 检测是否正在播放
        List<AudioSource> audioList = null;
        // Any active source for the ID blocks this, including a one-shot, so at most one loop
        // starts per ID.
        if (SoundEnableAudioSourceList.TryGetValue(ID, out audioList) && audioList != null && audioList.Count > 0)
        {
            return;
        }
        #endregion
        AudioSource audio = PlayAudioOnce(ID, null);
        if (audio != null)
        {
            audio.loop = true;
        }
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="ID"></param>
    public void PlayMusic(int ID)
    {
        // While music is off the request is dropped rather than queued. Turning music on later
        // replays only sources already registered.
        if (!MusicActive)
        {
            return;
        }
        //通过路径表获取音源
        string path = string.Empty;
        //检测是否正在播放
        //检测是否有该音乐
        if (MusicEnableAudioSourceList.ContainsKey(ID))
        {
            return;
        }

        if (!soundPathDic.TryGetValue(ID, out path))
        {
            return;
        }
        currentMusic = ID;
        AudioClip clip = GetAudioClip(path);
        AudioSource audio = GetAudioSource();
        audio.clip = clip;
        audio.volume = MusicVolume;
        audio.loop = true;
        MusicEnableAudioSourceList[ID] = audio;
        audio.Play();//开始播放
    }

    public void SwitchMusic(int ID)
    {
        // For example, with music 5 playing, `SwitchMusic(7)` stops 5 and then plays 7. Switching
        // to the same ID leaves it alone, because `PlayMusic` skips registered IDs.
        if (currentMusic != 0 && currentMusic != ID)
        {
            StopMusic(currentMusic);
        }
        PlayMusic(ID);
    }

    /// <summary>
    /// 以ID为标志停止音效
    /// </summary>
    /// <param name="ID"></param>
    public void StopAudio(int ID)
    {
        List<AudioSource> itemAudioList = null;
        SoundEnableAudioSourceList.TryGetValue(ID, out itemAudioList);
        if (itemAudioList != null && itemAudioList.Count > 0)
        {
            for (int i = 0; i < itemAudioList.Count; i++)
            {
                StopAudioClip(itemAudioList[i]);

                RemoveAudioSource(itemAudioList[i]);

                //检测回调内是否有此ID 有则调用 移回收
                if (SoundEffectCallBackList.ContainsKey(ID))
                {
                    // The callback is removed after its first call, so it runs at most once even
                    // when several sources share the ID.
                    SoundEffectCallBackList[ID]();
                    SoundEffectCallBackList.Remove(ID);
                }
            }
            itemAudioList.Clear();

        }
    }

    /// <summary>
    /// 通过ID停止音乐音效
    /// </summary>
    /// <param name="ID"></param>
    public void StopMusic(int ID)
    {
        //只能播放一次音乐
        AudioSource itemAudio = null;
        if (MusicEnableAudioSourceList.TryGetValue(ID, out itemAudio))
        {
            StopAudioClip(itemAudio);
            MusicEnableAudioSourceList.Remove(ID);
            RemoveAudioSource(itemAudio);
            // `currentMusic` is reset whenever the stopped ID was registered, even if it was not
            // the current one.
            currentMusic = 0;
        }
    }

    /// <summary>
    /// 暂停播放音乐音效s
    /// </summary>
    /// <param name="play"></param>
    public void PlayOrPauseMusic(bool play)
    {

        foreach (var item in MusicEnableAudioSourceList.Values)
        {
            if (item != null)
            {
                if (play)
                {
                    item.Play();
                }
                else
                {
                    // Pausing keeps the playback position. `SetMusicActive(false)` stops the
                    // sources instead.
                    item.Pause();
                }
            }
        }
    }



    void Update()
    {
        //回调里可能再播放音效 遍历副本
        foreach (var item in new Dictionary<int, List<AudioSource>>(SoundEnableAudioSourceList))
        {
            List<AudioSource> itemAudioList = item.Value;
            for (int i = 0; i < itemAudioList.Count; i++)
            {
                AudioSource itemAudio = itemAudioList[i];
                if (!itemAudio.isPlaying)
                {
                    //移除回调 将该序号置为空
                    RemoveAudioSource(itemAudio);
                    itemAudioList.RemoveAt(i);
                    //通过序列号找到是哪个方法 通过这个方法检测时否调用过 通过调用判断是否为循环的方法 形成循环 非循环销毁 检索到了再销毁
                    if (SoundEffectCallBackList.ContainsKey(item.Key))
                    {
                        Action callback = SoundEffectCallBackList[item.Key];
                        SoundEffectCallBackList.Remove(item.Key);
                        // The callback runs after removal, so it can safely play this ID again and
                        // register a new callback.
                        callback();

                    }
                }
            }

        }
    }

    /// <summary>
    /// 移除AudioSource
    /// </summary>
    /// <param name="audioSource"></param>
    private void RemoveAudioSource(AudioSource audioSource)
    {
        if (audioSource != null)
        {
            // A source that is still playing is not pooled. This is why callers call
            // `StopAudioClip` first.
            if (audioSource.isPlaying == false)
            {
                StopAudioClip(audioSource);
                DisabelAudioSourceList.Add(audioSource);
            }
        }

    }

    private AudioClip GetAudioClip(string name)
    {
         // Clips come from the `AssetBundleManager` singleton, keyed by the CSV path.
         return AssetBundleManager.GetInstance().GetAudioClip(name);
    }
}
