/*
 * String constants: UI form names and the layer, saved-data keys, event names and sprite names,
 * each the same literal the rest of the code uses (see ConfgName and EventConfg).
 */

/// <summary>
/// 界面名称
/// </summary>
public class AllUINameHelper
{
    public const string UserInterface = "UserInterface";
    public const string InviteToGetGoldCoins = "InviteToGetGoldCoins";
    public const string SettingPanel = "SettingPanel";
    public const string CashWithdrawalPanel = "CashWithdrawalPanel";
    public const string WorkingPartTimePanel = "WorkingPartTimePanel";
    public const string uilayer_1 = "uilayer_1";
}

/// <summary>
/// 存档键名
/// </summary>
public class AllStringHelper
{
    public const string Ratio = "Ratio";
    public const string IsWorking = "IsWorking";
    public const string WorkingIndex = "WorkingIndex";
}

/// <summary>
/// 事件名称
/// </summary>
public class AllEventNameHelper
{
    public const string UpdateWorkingPanel = "UpdateWorkingPanel";
}

/// <summary>
/// 精灵名称
/// </summary>
public class ABAssetsNameHelper
{
    public const string jishibg = "jishibg";
    public const string jindubg = "jindubg";
    public const string jindu = "jindu";
    public const string settingfanhui = "settingfanhui";
    public const string xuanxiangbg = "xuanxiangbg";
}
