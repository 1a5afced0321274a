/*
 * Keeps the game clock and drives timed gameplay from one MonoBehaviour. OnlineTime fetches a
 * millisecond timestamp over the network, sets UtcTime and the date used for daily keys, computes
 * offline earnings, and on the first success starts login through Initialization. Update then
 * advances UtcTime once per second and runs separate timers for saving, cat sounds, fireworks,
 * gift boxes, the acceleration countdown and periodic revenue, reporting through Messenger
 * broadcasts. Nothing ticks until GameScripte.instance.IsStartGam is true.
 */
using GameFrameWork;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using XLua;
using UnityEngine.Networking;
using LitJson;
/// <summary>
/// 时间管理
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class TimeMag : MonoBehaviour
{

    #region 数据
    //UTC时间 , 月 , 日 , 分 , 秒 
    private long UtcTime;
    /// <summary>
    /// Only OnlineTime sets this, from network time on success or from the device clock on failure;
    /// before that it is 0, so ThisTimeDay returns "_0_0".
    /// </summary>
    private int Month;
    private int day;

    //单例
    protected static TimeMag M_Instance;

    /// <summary>
    /// Holds the result of the last OfflineCalculation that covered more than 60 seconds; it stays
    /// null until such a run.
    /// </summary>
    public string OfflineRevenue
    {
        get { return StrOfflineRevenue; }
        set { StrOfflineRevenue = value; }

    }
    /// <summary>
    /// Finds the scene's TimeMag on first use and caches it; Unity returns null when none exists,
    /// so one must be placed in the scene.
    /// </summary>
    public static TimeMag GetInstance
    {
        get
        {
            if (M_Instance == null)
            {
                M_Instance = FindObjectOfType(typeof(TimeMag)) as TimeMag;
            }

            return M_Instance;
        }
    }


    //添加秒数 , 时间过了 , 挖矿倍数
    private float timeAlready,

                    AddSecond;

    /// <summary>
    /// Kept as a string because it is passed to DateManger.multipy together with the string revenue
    /// rate.
    /// </summary>
    private string GainMultiplier;

    //是否给离线收益
    private bool ISNetworkTime;

    //最大可离线收益时间
    private long MaxProfitTime;
    //离线收益
    private string StrOfflineRevenue;

    //礼品盒计时 , 礼品盒计数 , 礼品盒出现时间 ,最小时间, 最大时间 , 礼品盒持续时间

    private int
                GiftBoxTime,

                MinGiftBoxTime,

                MaxGiftBoxTime,

                GiftBoxContinued;

    //收益更新频率
    private int RevenueInterval;
    /// <summary>
    /// Seconds since the last gift box appeared; it is compared with GiftBoxTime to open the next
    /// box and with GiftBoxContinued to close the open one.
    /// </summary>
    private float GiftBoxTiming;

    //是否生成礼品盒
    private bool IsOpenGiftBox;

    //保存结束时间
    private string FinishUtcTime;

    private bool isFirstOpen;
    //烟花计时 , 最大烟花显示时间 ,最小烟花显示时间, 随机烟花显示时间
    private float FireworksDisplayFloat;
    private int maxFireworksDisplay;

    private int minFireworksDisplay;

    private int FireworksDisplayRandom;
    //3猫猫般跳动 , 最大猫猫跳动间隔 ,最小猫猫跳动间隔, 猫猫跳动间隔随机值
    private float CAtMIAOFloat;
    private int MaxCAtMIAo;
    private int minCAtMIAo;
    private int needCAtMIAo;
    //是否第一次启动
    private bool isFirst;
    /// <summary>
    /// Focus changes restart the time fetch only after other code sets this.
    /// </summary>
    public bool isCheckUpdate;
    /// <summary>
    /// 每10s保存一次数据
    /// </summary>
    public float baocunshuju = 0;
    #endregion
    // Use this for initialization
    void Start()
    {
        //每多久出金币
        GainMultiplier = ReadConfigDate.GetInstance().GetValue("40012", ReadConfigDate.Horizontal.Value);

        //最大离线挖矿时间
        MaxProfitTime = long.Parse(ReadConfigDate.GetInstance().GetValue("40011", ReadConfigDate.Horizontal.Value));

        // The int overload of Random.Range excludes its upper bound, so each gift box wait is at
        // least MinGiftBoxTime and below MaxGiftBoxTime seconds.
        MinGiftBoxTime = int.Parse(ReadConfigDate.GetInstance().GetValue("40003", ReadConfigDate.Horizontal.Value));
        MaxGiftBoxTime = int.Parse(ReadConfigDate.GetInstance().GetValue("40004", ReadConfigDate.Horizontal.Value));
        GiftBoxTime = UnityEngine.Random.Range(MinGiftBoxTime, MaxGiftBoxTime);

        GiftBoxContinued = int.Parse(ReadConfigDate.GetInstance().GetValue("40006", ReadConfigDate.Horizontal.Value));

        // Seconds between revenue broadcasts; Update also combines the per-second rate with this
        // value.
        RevenueInterval = int.Parse(ReadConfigDate.GetInstance().GetValue("40002", ReadConfigDate.Horizontal.Value));

        //烟花配置
        maxFireworksDisplay = 30;
        minFireworksDisplay = 15;
        // Fireworks wait 15 to 29 whole seconds, because the int Random.Range upper bound is
        // excluded.
        FireworksDisplayRandom = UnityEngine.Random.Range(minFireworksDisplay, maxFireworksDisplay);

        //猫猫

        MaxCAtMIAo = 10;
        minCAtMIAo = 5;
        // The cat sound waits 5 to 9 seconds, and the wait is chosen again after each play.
        needCAtMIAo = UnityEngine.Random.Range(minCAtMIAo, MaxCAtMIAo);
    }

    // Update is called once per frame
    void Update()
    {
        // All timers freeze until the game reports it has started, so time before that is neither
        // counted nor paid.
        if (GameScripte.instance.IsStartGam == false)
        {
            return;
        }
        // Each timer adds real frame time on its own and resets only when it fires.
        baocunshuju = baocunshuju + Time.deltaTime;
        AddSecond = AddSecond + Time.deltaTime;
        GiftBoxTiming = GiftBoxTiming + Time.deltaTime;
        FireworksDisplayFloat = FireworksDisplayFloat + Time.deltaTime;
        CAtMIAOFloat = CAtMIAOFloat + Time.deltaTime;
        timeAlready = timeAlready + Time.deltaTime;
        if (baocunshuju>= 10)
        {
            baocunshuju = 0;
            UserFileData.GetInstance().SetMess();
            
        }
        if (CAtMIAOFloat >= needCAtMIAo)
        {
            CAtMIAOFloat = 0;
            SoundManager.Instance.PlayAudioOnce(110010);
            needCAtMIAo = UnityEngine.Random.Range(minCAtMIAo, MaxCAtMIAo);
        }
        if (FireworksDisplayFloat > FireworksDisplayRandom)
        {
            FireworksDisplayFloat = 0;
            Messenger.Broadcast(EventConfg.YANHUAXIANSHI);
            FireworksDisplayRandom = UnityEngine.Random.Range(minFireworksDisplay, maxFireworksDisplay);
        }

        // The close check runs before the open check, so a box opened in this frame has its timer
        // set to 0 and cannot close in the same frame; CLOSEGIFTBOX is sent only while a box is
        // marked open.
        if (IsOpenGiftBox && GiftBoxTiming >= GiftBoxContinued)
        {
            IsOpenGiftBox = false;
            Messenger.Broadcast(EventConfg.CLOSEGIFTBOX);
        }
        if (GiftBoxTiming >= GiftBoxTime)
        {
            GiftBoxTime = UnityEngine.Random.Range(MinGiftBoxTime, MaxGiftBoxTime);
            GiftBoxTiming = 0;
            IsOpenGiftBox = true;
            Messenger.Broadcast(EventConfg.GIFTBOX);
        }


        //如果经历多久
        if (AddSecond >= 1)
        {
            AddSecond = 0;
            // Moves the cached clock forward one second per elapsed second between network syncs;
            // UtcTime stays in seconds while FinishUtcTime is refreshed from the device clock in
            // milliseconds.
            UtcTime = UtcTime + 1;
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
            FinishUtcTime = Convert.ToInt64(ts.TotalSeconds * 1000).ToString();


            if (UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate") == true)
            {
                // While acceleration is on, this sends the seconds left each second; for example,
                // accelerateUtc 1000300 and UtcTime 1000000 send "300".
                Messenger.Broadcast<string>(EventConfg.ACCELERATIONCOUNTDOWN, (long.Parse(UserFileData.GetInstance().GetStringForKey("accelerateUtc")) - UtcTime).ToString());


            }
           
        }






        //如果发工资时间到了
        if (timeAlready >= RevenueInterval)
        {
            // The token expiry is checked on every revenue tick as well as at startup.
            IsOutTimeKey();
            timeAlready = 0;

            string str = UserFileData.GetInstance().GetStringForKey("EarningsPerSecond");




            if (UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate") == true)
            {
                // Before the stored end time, the per-second rate is first combined with
                // GainMultiplier. Once that time has passed, acceleration is switched off, both
                // events are broadcast and this tick pays the plain rate.
                if (UtcTime <= long.Parse(UserFileData.GetInstance().GetStringForKey("accelerateUtc")))
                {

                    str = DateManger.Getinstance().multipy(GainMultiplier, str);



                }
                else
                {
                    UserFileData.GetInstance().SetBoolForKey("IsStartAccelerate", false);

                    Messenger.Broadcast(EventConfg.CHANGEREVENUE);

                    Messenger.Broadcast(EventConfg.ENDOFACCELERATION);



                }
            }
            // The amount covers the whole interval: the rate, boosted or not, combined with
            // RevenueInterval through DateManger.multipy.
            Messenger.Broadcast<string>(EventConfg.EARNINGSPERSECOND, DateManger.Getinstance().multipy(str, RevenueInterval.ToString()));



            //离线时间
            if (ISNetworkTime)
            {
                // The payout time is recorded as the offline baseline only after a network sync
                // has succeeded in this session.
                UserFileData.GetInstance().SetStringForKey("LastGetEarningsPer", UtcTime.ToString());


            }


        }





    }
    public void UpdateLateGetUtc()
    {
        // Stopping by name works because the coroutine is always started by name, so a new fetch
        // replaces one still running.
        StopCoroutine("OnlineTime");
        StartCoroutine("OnlineTime");
    }
    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <returns></returns>
    public long getUtcNow()
    {
        //不联网给一个假的时间
        if (UtcTime == 0)
        {


            
            // When no time has been set yet, UtcTime is seeded from the device's UTC clock in
            // whole seconds; later calls return the cached value that Update advances.
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);


            UtcTime = Convert.ToInt64(ts.TotalSeconds);


        }
        



        return UtcTime;

    }
    /// <summary>
    /// 获取结束时间戳
    /// </summary>
    /// <returns></returns>
    public string GetFinishUtc()
    {
        return FinishUtcTime;
    }
    public int Getmonth()
    {

        return Month;
    }
    public int GetDay()
    {
        return day;
    }

    /// <summary>
    /// 拿到这一天的时间
    /// </summary>
    /// <returns></returns>
    public string ThisTimeDay()
    {
        // Builds the day suffix used in daily keys; month 3 and day 7 give "_3_7", with no zero
        // padding.
        return "_" + Getmonth() + "_" + GetDay();
    }
    IEnumerator OnlineTime()
    {
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return www;
        lastTimeAnswer = www.text + "**" + www.text.Trim();
        AssetBundleManager.GetInstance();
        // The reply must be at least two characters long and have a number after its first two
        // characters; an empty, short or non-numeric reply takes the fallback path.
        if (www.text == "" || www.text.Trim() == "" || www.text.Length < 2 || !long.TryParse(www.text.Substring(2), out _))
        {
            // On failure the player is told to turn on the network, and the date and UtcTime come
            // from the device clock; ISNetworkTime is not set on this path.
            Messenger.Broadcast<string>(EventConfg.OPENTIPSPANELTwo, "未检测到网络，请打开网络后重启游戏");
            Month = DateTime.Now.Month;
            day = DateTime.Now.Day;
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
            UtcTime = Convert.ToInt64(ts.TotalSeconds);
        }
        else
        {
            string millisecondsText = www.text.Substring(2);
            var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 01, 01));
            // The numeric part is read as milliseconds: FinishUtcTime keeps it as it is and
            // UtcTime gets whole seconds, so 5000123 gives 5000.
            FinishUtcTime = Convert.ToInt64(millisecondsText).ToString();

            UtcTime = Convert.ToInt64(millisecondsText) / 1000;
            // The date follows the device's local time zone, because startTime is the epoch
            // converted to local time.
            DateTime dt = startTime.AddSeconds(UtcTime);
            

            Month = dt.Month;
            day = dt.Day;
            ISNetworkTime = true;
            // Offline earnings are computed only after the novice tutorial is finished.
            if (UserFileData.GetInstance().GetBoolForKey("IsFinishNoviceTutorice") == true)
            {
                OfflineCalculation();
            }
            // isFirst limits Initialization to the first successful sync; later fetches only
            // update the clock and the offline earnings.
            if (!isFirst)
            {
                isFirst = true;
                Initialization();
            }

        }
        www.Dispose();





    }
    string lastTimeAnswer;
    /// <summary>
    /// 防止开启程序太慢 , 注册失效，刚开启发消息的时候，事件未注册，改在游戏获取焦点的时候
    /// </summary>
    /// <param name="focus"></param>
    void OnApplicationFocus(bool focus)
    {
        // The fetch is repeated only when isCheckUpdate is set, and any fetch still running is
        // restarted.
        if (focus && isCheckUpdate)
        {
            StopCoroutine("OnlineTime");


            
            StartCoroutine("OnlineTime");
        }
    }
    /// <summary>
    /// 离线产钱计算
    /// </summary>
    private void OfflineCalculation()
    {

        string LastUtc = UserFileData.GetInstance().GetStringForKey("LastGetEarningsPer");
        if (!string.IsNullOrEmpty(LastUtc))
        {
            // Counts the seconds since the last recorded payout, capped at MaxProfitTime minutes;
            // with MaxProfitTime 120 the cap is 7200, so 10000 idle seconds count as 7200.
            long UtcNotWorking = getUtcNow() - long.Parse(LastUtc);
           
            //如果超出了多少时间那就是最大时间
            UtcNotWorking = UtcNotWorking < MaxProfitTime * 60 ? UtcNotWorking : MaxProfitTime * 60;
            // Gaps of 60 seconds or less pay nothing and leave the baseline unchanged. Longer gaps
            // store the rate combined with the gap, then move the baseline to now so the same span
            // is not paid twice.
            if (UtcNotWorking > 60)
            {
                OfflineRevenue = DateManger.Getinstance().multipy
                                (UserFileData.GetInstance().GetStringForKey("EarningsPerSecond"),
                                                                       UtcNotWorking.ToString());
                UserFileData.GetInstance().SetStringForKey("LastGetEarningsPer", UtcTime.ToString());
            }
        }
    }

    /// <summary>
    /// 游戏初始化
    /// </summary>
    [LuaCallCSharp]
    public void Initialization()
    {
        // This guard makes the token check and login run once, even if Initialization is called
        // again.
        if (!isFirstOpen)
        {
            isFirstOpen = true;
            //获取Token保护时间
            IsOutTimeKey();
            //第一次启动获取登录账号
            DOTween.Sequence().InsertCallback(2, () =>
            {


                if (!UserFileData.GetInstance().GetBoolForKey("FirstOpenSevers"))
                {

                    ServerMag.Instance.LoginOne();
                    UserFileData.GetInstance().SetBoolForKey("FirstOpenSevers", true);
                }
                else
                {

                    if (string.IsNullOrEmpty(UserFileData.GetInstance().GetStringForKey("UserId")) || string.IsNullOrEmpty(UserFileData.GetInstance().GetStringForKey("Token")))
                    {
                        ServerMag.Instance.LoginOne();
                    }
                    else
                    {
                        ServerMag.Instance.LoginTwo();
                    }

                }
            });




        }

    }
    /// <summary>
    /// 防止刚开游戏可能网络卡顿，获取utc时间比较慢 ，导致离线收益可能出现获取过慢，漏算情况
    /// </summary>
    [LuaCallCSharp]
    public void IsOutTimeKey()
    {

        string outTime = UserFileData.GetInstance().GetStringForKey("key_expires");

        // With no stored expiry, the server setup runs at once.
        if (string.IsNullOrEmpty(outTime))
        {
            ServerMag.Instance.Initialization();
            return;
        }



        // Refreshes 600 seconds ahead of expiry: with expiry 10600 and now 10001, 10000 < 10001,
        // so ServerMag.Initialization runs.
        if (long.Parse(outTime) - 600 < getUtcNow())
        {
            ServerMag.Instance.Initialization();
        }
    }

    #region 安卓SDK测试代码
    public void xauzai()
    {

        // Starts the download to a fixed file name under persistentDataPath.
        StartCoroutine(DownLoadApp("https://downloads.example/update/app_0002.apk", "/app_update.apk"));
    }
    public IEnumerator DownLoadApp(string url, string inpath)
    {

        // Shows progress on the update screen's slider every frame until the request is done; the
        // server version is saved only when the download had no error.
        var request = new WWW(url);
        while (true)
        {
            CheckUpdateMag.Instance.SliderSpeed.value = request.progress;
            CheckUpdateMag.Instance.StateText.text = "正在下载最新版本";
            if (request.isDone)
            {


                if (string.IsNullOrEmpty(request.error))
                    PlayerPrefs.SetString("APK_Version", CheckUpdateMag.Instance.server_version);
                break;

            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(request.error))
        {
            Debug.Log("error:" + request.error);
            yield return 0;
        }
        else
        {
            // Writes the bytes to persistent storage and asks the current Android activity to run
            // its InstallApk method; any exception is logged, not thrown.
            try
            {
                string apkPath = Application.persistentDataPath + inpath;
                System.IO.File.WriteAllBytes(apkPath, request.bytes);
                using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject _ajo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        _ajo.Call("InstallApk", apkPath);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("*****************diaoanzhuoshibai");
                Debug.Log(e);
            }

        }



    }
    #endregion
}
