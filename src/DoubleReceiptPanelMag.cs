/*
 * Panel that credits exchange gold coins when a "DoubleReceiptReward" message arrives with an
 * amount and a type. It shows a title chosen by the type, plus the running total with its value in
 * yuan. A rewarded video credits the amount again. Display starts a three-second countdown that
 * Update runs down before the close button works.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class DoubleReceiptPanelMag : BaseUIForm
{

    private bool CanClose;//翻倍界面关掉按钮倒计时
    private int TimeNum;
    private float TimeFloat;

    private Text Tittle;//标题
    private Button VideoDoubling;//视频翻倍
    private Text VideoDoublingText;//视频翻倍文字
    private Text Exchange;//兑换比例
    private Text ExchangeTittle;//兑换比例标题
    private Button Close;//界面关闭按钮
    private Text CloseText;//界面关闭按钮文字
    private GameObject ImgBg;//界面关闭按钮
    private string AddNum;//要添加的金币数量
    private string[] tittleGet;
    private string[] TittleTwoGet;
    private bool Canclick;
    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        Tittle = GameTool.GetTheChildComponent<Text>(gameObject, "Tittle");
        VideoDoubling = GameTool.GetTheChildComponent<Button>(gameObject, "VideoDoubling");
        VideoDoublingText = GameTool.GetTheChildComponent<Text>(VideoDoubling.gameObject, "Text");
        Exchange = GameTool.GetTheChildComponent<Text>(gameObject, "Exchange");
        ExchangeTittle = GameTool.GetTheChildComponent<Text>(Exchange.gameObject, "ExchangeTittle");
        Close = GameTool.GetTheChildComponent<Button>(gameObject, "Close");
        CloseText = GameTool.GetTheChildComponent<Text>(Close.gameObject, "Text");
        ImgBg = GameTool.GetTheChildComponent<Image>(Close.gameObject, "Image").gameObject;

        // Both titles are split on '*' into the text before and after the amount, so each needs at
        // least one '*'.
        tittleGet = ReadTextDate.GetInstance().GetValue("70022", ReadTextDate.Horizontal.Value).Split('*');
        TittleTwoGet = ReadTextDate.GetInstance().GetValue("70067", ReadTextDate.Horizontal.Value).Split('*');
        VideoDoublingText.text = ReadTextDate.GetInstance().GetValue("70024", ReadTextDate.Horizontal.Value);
        ExchangeTittle.text = ReadTextDate.GetInstance().GetValue("70045", ReadTextDate.Horizontal.Value);
        Close.onClick.AddListener(delegate ()
        {
            // CanClose is set when the countdown ends; Canclick lets only the first valid tap
            // close the form.
            if (CanClose && Canclick)
            {
                Canclick = false;
                UIManager.GetInstance().CloseUIForms("DoubleReceiptPanel");
                Example.Instance.CloseBanner();
            }
        });

        VideoDoubling.onClick.AddListener(delegate ()
        {
            Example.Instance.CloseBanner();
            Example.Instance.ShowRewardAd(() => {
                // int.Parse throws unless AddNum is a whole number. The amount is credited again
                // on top of the credit made in SetNum.
                DateManger.Getinstance().AddExchangeGoldCoins(int.Parse(AddNum));
                UIManager.GetInstance().CloseUIForms("DoubleReceiptPanel");
            });
        });

        Messenger.AddListener<string, string>("DoubleReceiptReward", SetNum);
    }
    private void SetNum(string NumAdd, string Type)
    {
        AddNum = NumAdd;
        DateManger.Getinstance().AddExchangeGoldCoins(int.Parse(AddNum));
        // Types "1" and "2" each pick a title; any other value leaves the previous title text in
        // place.
        switch (Type)
        {
            case "1":
                Tittle.text = tittleGet[0] + DateManger.Getinstance().TransformationCoin(NumAdd, 1) + tittleGet[1];
                break;
            case "2":
                Tittle.text = TittleTwoGet[0] + DateManger.Getinstance().TransformationCoin(NumAdd, 1) + TittleTwoGet[1];
                break;
            default:
                break;
        }
        // The total is read after crediting. Dividing by 10000 gives the yuan figure with three
        // decimals; for example, 25000 shows as 2.500.
        int AllReceipt = UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins");
        Exchange.text = (DateManger.Getinstance().TransformationCoin(AllReceipt + "", 1)) + "≈" + ((AllReceipt / 10000f).ToString("f3")) + "元";
    }

    public override void Display()
    {
        base.Display();
        CanClose = false;
        // The countdown restarts from 3 on every display.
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
            // Counts whole seconds, resetting TimeFloat to 0 at each tick. At 0 the close button
            // unlocks and the number and its background are hidden.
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
