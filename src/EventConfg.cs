using UnityEngine;
/// <summary>
/// 事件名称
/// </summary>
public class EventConfg
{
    /// <summary>
    /// 保存猫猫等级数据
    /// </summary>
    public const string SAVECATDATEEVENT = "SaveCatDateEvent";
    public const string UNDATECOIN = "UpdateCoin";//更新金币的显示

    public const string EARNINGSPERSECOND = "EarningsPerSecond";//每秒获得钱
    public const string CALCULATEDREVENUE = "CalculatedRevenue";//计算收益

    public const string CHANGEMAXCAT = "ChangeMaxCat";//数据更新，改变解锁猫的等级

    public const string CHANGEREVENUE = "ChangeRevenue";//改变了工作的猫
    public const string CHANGEEXCHANGEGOLDCOINS = "ChangeExchangeGoldCoins";//金币交易
    /// <summary>
    /// 更新任务面板
    /// </summary>
    public const string UPDATETASKPANEL = "UpdateTaskPanel";
    /// <summary>
    /// 更新成就面板
    /// </summary>
    public const string UPDATEACHEVMENTPANEL = "UpdateAchievmentPanel";

    public const string GIFTBOX = "GiftBox";//礼品盒

    public const string CLOSEGIFTBOX = "CloseGiftBox";//关闭礼品盒

    /// <summary>
    /// 更新签到面板
    /// </summary>
    public const string UPDATECHECKIN = "UpdateCheckIn";
    /// <summary>
    /// 领取双倍签到奖励
    /// </summary>
    public const string DOUBLERECEIPTREWARD = "DoubleReceiptReward";
    /// <summary>
    /// 开启双倍签到奖励获取面板
    /// </summary>
    public const string OPENDOUBLEGETPANEL = "OpenDoubleGetPanel";
    /// <summary>
    /// 开启给奖励提示面板
    /// </summary>
    public const string OPENTIPSPANEL = "OpenTipsPanel";
    /// <summary>
    /// 开启没网
    /// </summary>
    public const string OPENTIPSPANELTwo = "OpenTipsPanelTwo";

    /// <summary>
    /// 开始拖拽
    /// </summary>
    public const string ISDRAGING = "IsDragIng";
    /// <summary>
    /// 结束拖拽
    /// </summary>
    public const string ENDDRAG = "EndDrag";

    /// <summary>
    /// 加双倍爱心
    /// </summary>
    public const string DOUBLELOVEVALUE = "DoubleLoveValue";
    /// <summary>
    /// 开爱心双倍面板
    /// </summary>
    public const string OPENDOUBLELOVEVALUEPANEL = "OpenDoubleLoveValue";

    /// <summary>
    /// 点击语音按钮
    /// </summary>
    public const string CLICKAUDIOBUT = "ClickAudioBut";
    /// <summary>
    /// 更新工作面板
    /// </summary>
    public const string UPDATEWORKINGPANEL = "UpdateWorkingPanel";

    /// <summary>
    /// 倒计时
    /// </summary>
    public const string ACCELERATIONCOUNTDOWN = "AccelerationCountdown";

    /// <summary>
    /// 结束加速
    /// </summary>
    public const string ENDOFACCELERATION = "EndOfAcceleration";
    /// <summary>
    /// 提醒新手引导下一步
    /// </summary>
    public const string NEXTNOVICETUTORIAL = "NextNoviceTutorial";
    /// <summary>
    /// 开启烟花秀
    /// </summary>
    public const string YANHUAXIANSHI = "YanhuaXianshi";
    /// <summary>
    /// 开启新猫猫领取界面
    /// </summary>
    public const string NEWCATREWARDPANEL = "NewCatPanelReward";
    /// <summary>
    /// 合成猫猫检测
    /// </summary>
    public const string HECHEGCISHU = "HeChengcishu";
    /// <summary>
    /// 关闭提现页面
    /// </summary>
    public const string UPDATETIXIANJIAMIAN = "UpdateTixianjiemain";
}
