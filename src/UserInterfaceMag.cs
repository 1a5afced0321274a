/*
 * Builds the profile screen. Awake finds the child widgets by name, sets the one fixed label from
 * the text table and wires each button either to close this form or to open another form on a UI
 * layer through UIManager. Display runs each time the form is shown. It rereads the saved coin
 * count, user ID and exchange ratio from UserFileData and the labels from ReadTextDate, so the
 * numbers are current on every opening. Awake must run before Display, because Display writes into
 * the Text fields that Awake assigns.
 */
using DG.Tweening;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class UserInterfaceMag : BaseUIForm
{

    private Button CloseBut;
    /// <summary>
    /// 获取金币按钮
    /// </summary>
    private Button GetCoin;
    /// <summary>
    /// 钱袋子几个字
    /// </summary>
    private Text GetCoinText;
    /// <summary>
    /// 显示用户ID
    /// </summary>
    private Text UserId;
    private Button Copy;
    private Text CopyText;

    /// <summary>
    /// 当前金币
    /// </summary>
    private Text CurrentGoldCoins;
    private Text CurrentGoldCoinsTittle;
    /// <summary>
    /// 当前余额
    /// </summary>
    private Text AmountOfMoney;
    private Text AmountOfMoneyTittle;
    /// <summary>
    /// 提现按钮
    /// </summary>
    private Button CashWithdrawal;
    /// <summary>
    /// 邀请好友按钮
    /// </summary>
    private Button InviteFriends;
    /// <summary>
    /// 设置按钮
    /// </summary>
    private Button SetUp;
    // Use this for initialization
    void Awake()
    {
        // These are form settings held by the base class: a fixed form type, the normal show mode,
        // and the back action allowed to close it.
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        var Obj = this.gameObject;
        CloseBut = Obj.GetTheChildComponent<Button>("CloseBut");
        //获取金币相关变量
        GetCoin = Obj.GetTheChildComponent<Button>("GetCoin");
        // The label is the first Text found under the GetCoin button, so that Text must come first
        // in the button's hierarchy.
        GetCoinText = GetCoin.GetComponentInChildren<Text>();
        // The ID and copy widgets sit under a child named User, and the money widgets sit under
        // MoneryBg below. Every lookup uses an exact child name, so these names must match the
        // scene hierarchy.
        var UserObj = Obj.GetTheChildComponent<RectTransform>("User").gameObject;

        UserId = UserObj.GetTheChildComponent<Text>("UserId");
        //装载复制ID相关组件
        Copy = UserObj.GetTheChildComponent<Button>("Copy");
        CopyText = Copy.GetComponentInChildren<Text>();

        //获取余额相关变量
        var MonBg = Obj.GetTheChildComponent<Image>("MoneryBg").gameObject;
        CurrentGoldCoins = MonBg.GetTheChildComponent<Text>("CurrentGoldCoins");
        CurrentGoldCoinsTittle = MonBg.GetTheChildComponent<Text>("CurrentGoldCoinsTittle");
        AmountOfMoney = MonBg.GetTheChildComponent<Text>("AmountOfMoney");
        AmountOfMoneyTittle = MonBg.GetTheChildComponent<Text>("AmountOfMoneyTittle");
        CashWithdrawal = MonBg.GetTheChildComponent<Button>("CashWithdrawal");
        InviteFriends = MonBg.GetTheChildComponent<Button>("InviteFriends");
        SetUp = MonBg.GetTheChildComponent<Button>("SetUp");

        // This label is set once in Awake, unlike the other labels, which Display refreshes on
        // every opening.
        GetCoinText.text = ReadTextDate.GetInstance().GetValue("70066");

        CloseBut.onClick.AddListener(
            () =>
            {
                UIManager.GetInstance().CloseUIForms(AllUINameHelper.UserInterface);
            }
        );
        GetCoin.onClick.AddListener(
            () =>
            {
                UIManager.GetInstance().ShowUIForms(AllUINameHelper.InviteToGetGoldCoins, AllUINameHelper.uilayer_1);
            });
        Copy.onClick.AddListener(
            () =>
            {
            });
        CashWithdrawal.onClick.AddListener(
            delegate
             {
                 CashWithdrawalEvent();
             }
        );

        InviteFriends.onClick.AddListener(
            () =>
            {
            });
        SetUp.onClick.AddListener(
            () =>
            {
                UIManager.GetInstance().ShowUIForms(AllUINameHelper.SettingPanel, AllUINameHelper.uilayer_1);
            });
    }
    public override void Display()
    {
        base.Display();
        int CoinsNum = UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins");
        CurrentGoldCoins.text = "" + CoinsNum;
        UserId.text = "ID:" + UserFileData.GetInstance().GetStringForKey("UserId");
        CopyText.text = ReadTextDate.GetInstance().GetValue("70063");
        CurrentGoldCoinsTittle.text = ReadTextDate.GetInstance().GetValue("70064");
        // The cash value is the coin count divided by the saved Ratio string, shown with three
        // decimals and the yuan sign. For example, 25000 coins at a ratio of "10000" gives 2.5,
        // shown as "2.500元". The cast to float keeps the fraction. Ratio must be an integer
        // string, or int.Parse throws.
        AmountOfMoney.text = ((float)CoinsNum / int.Parse(UserFileData.GetInstance().GetStringForKey(AllStringHelper.Ratio))).ToString("f3") + "元";
        AmountOfMoneyTittle.text = ReadTextDate.GetInstance().GetValue("70065");
    }
    /// <summary>
    /// 执行提现事件
    /// </summary>
    private void CashWithdrawalEvent()
    {
        UIManager.GetInstance().ShowUIForms(AllUINameHelper.CashWithdrawalPanel, AllUINameHelper.uilayer_1);
    
     }
}
