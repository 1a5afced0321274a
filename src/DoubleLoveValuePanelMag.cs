/*
 * Reward panel that credits coins when a "DoubleLoveValue" message arrives and offers a rewarded
 * video that credits the same amount a second time. Display starts a three-second countdown that
 * Update runs down before the close button works. The Canclick flag lets the form close only once
 * per display.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class DoubleLoveValuePanelMag : BaseUIForm
{
    private bool CanClose;//翻倍界面关掉按钮倒计时
    private bool Canclick;//翻倍界面关掉按钮
    /// <summary>
    /// Seconds left on the close countdown, reset to 3 by Display.
    /// </summary>
    private int TimeNum;
    /// <summary>
    /// Time gathered toward the next whole second of the countdown.
    /// </summary>
    private float TimeFloat;

    private string AddNum;//要添加的金币数量
    private string[] tittleGet;
    private Text Tittle;//标题
    private Button VideoDoubling;//视频翻倍
    private Text VideoDoublingText;//视频翻倍文字
    private Button Close;//界面关闭按钮
    private Text CloseText;//界面关闭按钮文字
    private GameObject ImgBg;//界面关闭按钮
    private Image BgImgThispanel;

    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        Tittle = GameTool.GetTheChildComponent<Text>(gameObject, "Tittle");
        VideoDoubling = GameTool.GetTheChildComponent<Button>(gameObject, "VideoDoubling");
        VideoDoublingText = GameTool.GetTheChildComponent<Text>(VideoDoubling.gameObject, "Text");
        Close = GameTool.GetTheChildComponent<Button>(gameObject, "Close");
        CloseText = GameTool.GetTheChildComponent<Text>(Close.gameObject, "Text");
        Image closeImage = GameTool.GetTheChildComponent<Image>(Close.gameObject, "Image");
        ImgBg = closeImage.gameObject;
        BgImgThispanel = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
        // Text 70068 is split on '*' into the parts before and after the amount. SetNum reads
        // indexes 0 and 1, so the text needs at least one '*'.
        tittleGet = ReadTextDate.GetInstance().GetValue("70068", ReadTextDate.Horizontal.Value).Split('*');
        VideoDoublingText.text = ReadTextDate.GetInstance().GetValue("70021", ReadTextDate.Horizontal.Value);


        Close.onClick.AddListener(delegate ()
        {
            // Both flags must be set: CanClose after the countdown ends, and Canclick so that a
            // second tap does not close the form again.
            if (CanClose && Canclick)
            {
                Canclick = false;
                UIManager.GetInstance().CloseUIForms("LoveValueReward");
                Example.Instance.CloseBanner();
            }
        });

        VideoDoubling.onClick.AddListener(delegate ()
        {
            Example.Instance.CloseBanner();
            // The callback closes the form and credits AddNumUncode again, on top of the credit
            // already made in SetNum.
            Example.Instance.ShowRewardAd(()=> {
                UIManager.GetInstance().CloseUIForms("LoveValueReward");
                DateManger.Getinstance().AddCoin(AddNumUncode);
            });
        });

        // SetNum is subscribed once in Awake and stays subscribed for the life of this component.
        Messenger.AddListener<string>("DoubleLoveValue", SetNum);
        closeImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_touxiangkuang");
        VideoDoubling.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardanniu");
        Close.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
        Image guangImage = GameTool.GetTheChildComponent<Image>(gameObject, "guangImage");
        Image xingxingImage = GameTool.GetTheChildComponent<Image>(gameObject, "xingxingImage");
        Image maozhuaxinImage = GameTool.GetTheChildComponent<Image>(gameObject, "maozhuaxinImage");
        guangImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("guang");
        xingxingImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("xingxing");
        maozhuaxinImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("maozhuaaixin");
        BgImgThispanel.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardbg");
    }
    private void SetNum(string NumAdd)
    {
        // The amount is kept so the rewarded video callback can credit the same value later.
        AddNumUncode = NumAdd;
        DateManger.Getinstance().AddCoin(AddNumUncode);
        Tittle.text = tittleGet[0] + DateManger.Getinstance().TransformationCoin(NumAdd, 1) + tittleGet[1];
    }

    /// <summary>
    /// Plain wrapper around AddNum; the ad callback reads the amount through it.
    /// </summary>
    private string AddNumUncode { get { return AddNum; } set { AddNum = value; } }


    public override void Display()
    {
        base.Display();
        CanClose = false;
        // Each display restarts the countdown from 3 and shows the number and its background
        // again.
        TimeNum = 3;
        CloseText.text = "" + TimeNum;
        CloseText.gameObject.SetActive(true);
        ImgBg.SetActive(true);
        Canclick = true;
        Example.Instance.ShowExpressBannerAd();
    }

    void Update()
    {
        if (!CanClose)
        {
            // Adds frame time until a full second passes. The counter then resets to 0, dropping
            // any overshoot, and the number shown drops by one. Example: after about three seconds
            // TimeNum reaches 0 and the close button unlocks.
            TimeFloat += Time.deltaTime;
            if (TimeFloat >= 1)
            {
                TimeFloat = 0;
                TimeNum--;
                CloseText.text = "" + TimeNum;
                if (TimeNum == 0)
                {
                    CanClose = true;
                    CloseText.gameObject.SetActive(false);
                    ImgBg.SetActive(false);
                }
            }
        }
    }
}
