/// <summary>
/// 字符串常量
/// </summary>
public class ConfgName
{

    /// <summary>
    /// Each value is a plain string compiled into every caller. For entries used as saved-data
    /// keys, changing the text means data stored under the old string is no longer found.
    /// </summary>
    public const string MAINPANEL = "MainPanel";
    public const string SHOPPANELMAG = "ShopPanel";
    public const string TASKPANEL = "TaskPanel";
    public const string ACCELERATEPANEL = "AcceleratePanel";
    public const string OFFLINEREVENUE = "OfflineRevenuePanel";
    public const string CHECKINPANEL = "CheckInPanel";
    public const string DOUBLERECEIPTPANEL = "DoubleReceiptPanel";
    public const string TIPSPANEL = "TipsPanel";
    // 通知合成的猫是否更高级
    public const string HAVENEWMAXCAT = "ChangeMaxCatPanel";
    public const string LUCKDRAW = "LuckDraw";
    public const string DOUBLELOVEVALUEPANEL = "LoveValueReward";
    public const string WORKINGPARTTIMEPANEL = "WorkingPartTimePanel";
    public const string USERINTERFACE = "UserInterface";
    public const string INVITETOGETGOLDCOINS = "InviteToGetGoldCoins";
    public const string SETTINGPANEL = "SettingPanel";
    public const string NOVICETUTORIALPANEL = "NoviceTutorialPanel";
    public const string BINDCELLPHONEPANEL = "BindCellPhonePanel";
    public const string CASHWITHDRAWALPANEL = "CashWithdrawalPanel";
    public const string HOWTOPLAY = "HowToPlayPanel";
    public const string OPENSCREENPANEL = "OpenScreenPanel";
    // 是否检测更新
    public const string CHECKUPDATE = "CheckUpdate";
    // 是否第一次打开游戏
    public const string ISFIRSTOPENGAME = "IsFirstOpenGame";
    public const string SOUNDMAG = "SoundMag";
    // 是否完成新手教程流程
    public const string ISFINISHNOVICETUTORIAL = "IsFinishNoviceTutorice";
    // 是否引导兑换
    public const string YAOQUDUIHAUNDEID = "YaoquduihuandeId";
    public const string DUIHUANGUODEID = "DuiHuanGuodeID";
    // 即将兑换的奖励id
    public const string WILLTOCHANGECATBI = "WillToChangeCatBi";

    /// <summary>
    /// 用于配置相关界面以及一些该界面内摘要数据，一个界面一个key
    /// </summary>
    public const string CATDATE = "CatDate";
    /// <summary>
    /// DateManger keeps the coin total here as a string of decimal digits so it can exceed int
    /// range. AddCoin reads a missing or empty value as "0", and SetCoin writes the new total back.
    /// </summary>
    public const string COINNUM = "CoinNum";
    public const string MAXCATLEVEL = "maxCatLevel";
    public const string BUYTHISCATTIME = "BuyThisCatTime";
    /// <summary>
    /// Also used as a Messenger event name. DateManger.Init subscribes AddCoin to it, so
    /// broadcasting it with a digit string adds that amount to the saved coins.
    /// </summary>
    public const string EARNINGSPERSECOND = "EarningsPerSecond";
    /// <summary>
    /// Holds the exchange balance as an int. The key below receives only the size of the latest
    /// increase or decrease, not a running total.
    /// </summary>
    public const string EXCHANGEGOLDCOINS = "ExchangeGoldCoins";
    public const string NEWADDCOIN = "NewAddCoinNumSevel";
    public const string CHECKINNUM = "CheckInNum";
    public const string FREEDRAWTIMES = "FreeDrawTimes";
    public const string ISWORKING = "IsWorking";
    public const string WORKINGINDEX = "WorkingIndex";
    public const string CONPLETEWORKINDEX = "CompleteWorkIndex_";
    public const string DAILYREWARD = "DailyReward_";

    /// <summary>
    /// 猫配置表名
    /// </summary>
    public const string CATCSVDATE = "catdata";
    public const string CONFIGDATE = "config";
    public const string TEXTDATE = "text";
    public const string TASKDATE = "mission";
    public const string ACHISEVEMENTDATE = "achievement";
    public const string SIGNINDATE = "signin";
    public const string WITHDRAWL = "withdrawl";
    public const string GASHSPON = "luckmoneyraffle";
    public const string WORKPARTTINGJOB = "parttimejob";
    public const string GAMEAUDIO = "gameaudio";
    
    /// <summary>
    /// 精灵UI
    /// </summary>
    public const string CHOSESPRITE = "diban1";
    public const string NOCHOSESPRITE = "diban2";

    /// <summary>
    /// 某级下猫解锁次数数据
    /// </summary>
    public const string UNLOCKLEVELOFCAT = "UnLockLevelOfCat_";
    /// <summary>
    /// 某天的日常数据
    /// </summary>
    public const string SIGNTHISDAY = "SignInThisDay";
    public const string WATCHVIDEOTIME="WatchVideoTime";
    public const string BUYCATINSHOP = "BuyCatInShop";
    public const string LUCKYDRAWTIMES = "LuckyDrawTimes";
    public const string SYNTHESISCATTIMES = "SynthesisCatTimes";
    public const string UPGRADECATTIMES = "upgradeCatTimes";

    /// <summary>
    /// 加速相关数据
    /// </summary>
    public const string ACCLERATEUTC = "accelerateUtc";
    public const string ISSTARTACCLERATE = "IsStartAccelerate";
    public const string LASTGETEARNINGSPERUTC = "LastGetEarningsPer";
    /// <summary>
    /// 打工截止日期
    /// </summary>
    public const string DEADLINGFORWORK = "DeadlineForWork";

    /// <summary>
    /// 登录信息
    /// </summary>
    public const string DESKEY = "DesKey";
    public const string DESIV = "DesIv";
    public const string UID = "UserId";
    public const string LOGINNAME = "LoginName";
    public const string TOKEN = "Token";
    public const string MOBIL = "mobil";
    public const string PHONEMESSAGE = "PhoneMessage";
    public const string SESSIONID = "SessionId";
    // 服务器时间
    public const string FIRSTOPENSEVELS = "FirstOpenSevers";
    /// <summary>
    /// DateManger checks this flag before reducing the exchange balance. When it is false, the
    /// deduction is refused and a tip is broadcast instead.
    /// </summary>
    public const string ISBINDCELLPHONE = "IsBindCellPhone";
    public const string GETGETGETGET = "GetGetGetGet";
    public const string GAMEID = "GameId";
    public const string RATIO = "Ratio";
    public const string GAMENAME = "GameName";
    public const string KEYCEATETIME = "Key_create_time";
    public const string EXCHANGEGEAR = "ExChangeGear";
    public const string KEYEXPIRES = "key_expires";

}
