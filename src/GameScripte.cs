/*
 * Startup controller. `Awake` publishes the static instance and shows the update-check UI.
 * `StartCon`, exposed to Lua, then marks the game started, writes first-run and daily save values,
 * starts tracking, opens the main panel, loads ads and applies the sound setting.
 */
using UnityEngine;
using XLua;
using GameFrameWork;

[Hotfix]
public class GameScripte : MonoBehaviour
{
    public static GameScripte instance;

	public bool IsStartGam;

	void Awake()
	{
		instance = this;
        UIManager.GetInstance().ShowUIForms("CheckUpdate", "uilayer_1");
    }

    [LuaCallCSharp(GenFlag.No)]
    public void StartCon()
    {
		IsStartGam = true;

        // This must run before `AudioMag`, because on first run it stores `SoundMag` as true, and
        // that value decides whether music and sound stay on.
        FirstOpenGame();

        //友盟统计
        Tracking.Instance.init("YOUR_TRACKING_APP_KEY", "1");

        Tracking.Instance.login(ServerMag.Instance.DeviceIdentifier);

        UIManager.GetInstance().ShowUIForms("MainPanel", "uilayer_1");

        Example.Instance.LoadOpenScreenAdvertising();

        Example.Instance.LoadExpressBannerAd();

        Example.Instance.LoadRewardAd();

        AudioMag();
    }

	void Update()
	{
	}

    [LuaCallCSharp(GenFlag.No)]
    void JsonData()
    {
        JsonDataHead dataHead = new JsonDataHead();
        dataHead.device_no = "000000000000000";
        dataHead.device_type = 1;
        dataHead.game_id = 20012;
        dataHead.channel_id = 1007;
        dataHead.game_version = "0.0.1";
        dataHead.device_model = "vivo";
        dataHead.os_type = 1;
        dataHead.os_info = "10.2";
        dataHead.network_type = 3;
        dataHead.timestamp = "1551954743994";	
        dataHead.token = "";

        string json = "{\"head\":{\"game_version\":\"" + dataHead.game_version + "\",\"device_model\":\"" + dataHead.device_model + "\",\"os_info\":\"" +
            dataHead.os_info + "\",\"os_type\":" + dataHead.os_type + ",\"device_no\":\""+
            dataHead.device_no + "\",\"device_type\":" +dataHead.device_type + ",\"network_type\":" +
            dataHead.network_type + ",\"channel_id\":" +dataHead.channel_id + ",\"game_id\":" +
            dataHead.game_id + ",\"timestamp\":\"" + dataHead.timestamp + "\",\"token\":\"" +
            dataHead.token + "\"},\"body\":{}}";

        DESEncrypt.Encrypt_(json, "YOUR_DES_KEY", "YOUR_DES_IV");
    }

	void FirstOpenGame()
	{
		// Treated as a first run only when the tutorial flag is unset and "Dijicidenglu" is 0. It
		// then registers the device and resets the cat data, max level, coins and sound flag.
		if(!UserFileData.GetInstance().GetBoolForKey ("IsFinishNoviceTutorice") && UserFileData.GetInstance().GetIntForKey("Dijicidenglu") == 0)
        {
			Tracking.Instance.register(ServerMag.Instance.DeviceIdentifier);

            UserFileData.GetInstance().SetBoolForKey("IsFirstOpenGame", true);



            UserFileData.GetInstance().SetStringForKey("CatDate", "0_0_0_0_0_0_0_0_0_0_0_0");

            UserFileData.GetInstance().SetIntForKey("maxCatLevel", 1);
            UserFileData.GetInstance().SetStringForKey("CoinNum", ReadConfigDate.GetInstance().GetValue("40001", ReadConfigDate.Horizontal.Value));
            UserFileData.GetInstance().SetBoolForKey("SoundMag", true);
            UserFileData.GetInstance().SetStringForKey("LastGetEarningsPer", "");

        }
        // The key includes `ThisTimeDay()`, so `FreeDrawTimes` is reset from config once per day
        // value.
        if(!UserFileData.GetInstance().GetBoolForKey("DailyReward_"+ TimeMag.GetInstance.ThisTimeDay()))
        {
            UserFileData.GetInstance().SetBoolForKey("DailyReward_" + TimeMag.GetInstance.ThisTimeDay(), true);
            UserFileData.GetInstance().SetIntForKey("FreeDrawTimes", int.Parse(ReadConfigDate.GetInstance().GetValue("40019", ReadConfigDate.Horizontal.Value)));
        }
	}

    void AudioMag()
    {
        // Music starts first. If sound is off, `SetMusicActive(false)` then stops it, because
        // `MusicActive` starts out true.
        SoundManager.Instance.PlayMusic(110001);
        if (!UserFileData.GetInstance().GetBoolForKey("SoundMag"))
        {
            SoundManager.Instance.SetMusicActive(false);
            SoundManager.Instance.SetSoundActive(false);
        }
        else
        {
            SoundManager.Instance.SetMusicActive(true);
            SoundManager.Instance.SetSoundActive(true);
        }
    }
    void OnGUI()
    {
    }
}
