/*
 * Shows the earnings gathered while the player was away. Awake looks up the widgets, fills the
 * fixed texts and wires two buttons. Display copies the pending amount from TimeMag into ValueGet
 * and shows it formatted. The close button grants the amount once and records the claim time. The
 * video button grants it twice inside the rewarded-ad callback. Display has to run before either
 * click, so that ValueGet holds the current amount.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 离线收益界面
/// </summary>
public class OfflineRevenuePanelMag : BaseUIForm
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private Button CloseBut;
    /// <summary>
    /// 标题
    /// </summary>
    private Text Tittle;
    /// <summary>
    /// 得到的奖励
    /// </summary>
    private Text RewardGet;
    /// <summary>
    /// 欢迎语
    /// </summary>
    private Text Welcome;
    /// <summary>
    /// 看视频获得2倍奖励
    /// </summary>
    private Button VideoGetTwo;
    /// <summary>
    /// 看视频获得2倍奖励文本
    /// </summary>
    private Text VideoGetTwoText;

    /// <summary>
    /// The amount string captured in Display. Both button handlers pass it to AddCoin unchanged.
    /// </summary>
    private string ValueGet;
    // Use this for initialization
    void Awake () {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject,"CloseBut");
        Tittle = GameTool.GetTheChildComponent<Text>(gameObject, "Tittle");
        RewardGet = GameTool.GetTheChildComponent<Text>(gameObject, "RewardGet");
        Welcome = GameTool.GetTheChildComponent<Text>(gameObject, "Welcome");
        VideoGetTwo = GameTool.GetTheChildComponent<Button>(gameObject, "VideoGetTwo");
        VideoGetTwoText = GameTool.GetTheChildComponent<Text>(VideoGetTwo.gameObject,"Text");
        Tittle.text = ReadTextDate.GetInstance().GetValue("70018", ReadTextDate.Horizontal.Value);
        Welcome.text = ReadTextDate.GetInstance().GetValue("70020", ReadTextDate.Horizontal.Value);
        VideoGetTwoText.text = ReadTextDate.GetInstance().GetValue("70021", ReadTextDate.Horizontal.Value);

        CloseBut.onClick.AddListener(delegate()
        {
            UIManager.GetInstance().CloseUIForms("OfflineRevenuePanel");
            // Stores the current UTC time, turned into a string, under "LastGetEarningsPer". The
            // video path below does not write this key.
            UserFileData.GetInstance().SetStringForKey("LastGetEarningsPer", "" + TimeMag.GetInstance.getUtcNow());
            DateManger.Getinstance().AddCoin(ValueGet);
        });
        VideoGetTwo.onClick.AddListener(delegate ()
        {
            // The callback calls AddCoin twice with the same amount to give the doubled reward,
            // then closes the form.
            Example.Instance.ShowRewardAd(() =>
            {
                DateManger.Getinstance().AddCoin(ValueGet);
                DateManger.Getinstance().AddCoin(ValueGet);
                UIManager.GetInstance().CloseUIForms("OfflineRevenuePanel");
            });
        });
    }

    public override void Display()
    {
        base.Display();
        ValueGet = TimeMag.GetInstance.OfflineRevenue;
        // The amount is formatted by TransformationCoin with argument 2, and the text for id 70019
        // is appended after it.
        RewardGet.text = DateManger.Getinstance().TransformationCoin(ValueGet,2) + ReadTextDate.GetInstance().GetValue("70019", ReadTextDate.Horizontal.Value);
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
