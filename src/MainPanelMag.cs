/*
 * Runs the main merge screen. Awake finds the child widgets, wires the buttons to open other
 * panels, and registers the Messenger listeners that other components and this class's own methods
 * use to talk to each other. The cat grid is saved as the "CatDate" string: cell levels joined by
 * underscores, with "0" marking an empty cell. ShowCat, SaveCatDate, ChangeCat, ChangeMaxCat and
 * CalculatedRevenue all read or rewrite that string. A purchase goes from the buy button through
 * BuyCatEvent and a "SaveCatDateEvent" broadcast into ChangeCat, which places the cat, redraws the
 * grid and prices the next offer in EventWillBuy. All listeners are registered in Awake, so
 * Display and every broadcast depend on Awake having run first.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
using DG.Tweening;

public class MainPanelMag : BaseUIForm {

    /// <summary>
    /// 格子
    /// </summary>
    DragScripts[] dargDate;
    /// <summary>
    /// 点击获得游戏象素
    /// </summary>
    private Button GetCoin;
    /// <summary>
    /// 左上角标题
    /// </summary>
    private Text TittleName;
    /// <summary>
    /// 爱心数量
    /// </summary>
    private Text BlessingText;
    private Image IconThis;

    private GameObject SynthesisPanel;
    /// <summary>
    /// 商店
    /// </summary>
    private Button ShopBut;
    /// <summary>
    /// 购买猫咪
    /// </summary>
    private Button BuyBut;
    /// <summary>
    /// 购买花费
    /// </summary>
    private Text PriceText;
    /// <summary>
    /// 猫咪等级
    /// </summary>
    private Text LevelText;
    /// <summary>
    /// 任务界面
    /// </summary>
    private Button TaskBut;
    /// <summary>
    /// 格子父类
    /// </summary>
    private Transform SyntheticRegion;
    /// <summary>
    /// 领取离线收益
    /// </summary>
    private Button WorkingPartTime;
    private Text WorkingPartTimeText;
    /// <summary>
    /// 加速按钮
    /// </summary>
    private Button AccelerateBut;
    private Text AccelerateButText;
    /// <summary>
    /// 幸运大转盘
    /// </summary>
    private Button LuckDrawBut;
    /// <summary>
    /// 签到按钮
    /// </summary>
    private Button CheckInBut;
    /// <summary>
    /// 音乐按钮
    /// </summary>
    private Button AudioMag;
    private GameObject CloseAudio;
    /// <summary>
    /// 猫咪等级
    /// </summary>
    private Text LevelTittle;
    private Text LevelValue;
    /// <summary>
    /// 猫咪名称
    /// </summary>
    private Text NameText;
    private Image BlessingIcon;
    private Text ProfitText;
    private Text AssetsNumber;
    /// <summary>
    /// 礼包
    /// </summary>
    private Button GiftBox;
    

    private Camera UIcamera;
    private Button HowToPlay;

    /// <summary>
    /// Start runs after Awake, so every listener already exists when the offline panel opens. The
    /// panel opens only when TimeMag holds a non-empty offline revenue string.
    /// </summary>
    private void Start()
    {
        
       //开始判断有没有离线收益
        if (!string.IsNullOrEmpty(TimeMag.GetInstance.OfflineRevenue))
        {
            UIManager.GetInstance().ShowUIForms("OfflineRevenuePanel", "uilayer_1");
        }
    }

    private void Update()
    {
    }

    private void Awake()
    {
        // "Dijicidenglu" goes up on every Awake, so it reads 1 only during the first session,
        // which the tutorial check below relies on.
        int DijicidengluNum = UserFileData.GetInstance().GetIntForKey("Dijicidenglu") + 1;
        UserFileData.GetInstance().SetIntForKey("Dijicidenglu",DijicidengluNum); 
        
        UIcamera = GameObject.FindGameObjectWithTag("_TagUICamera").GetComponent<Camera>();
      
        GetCoin = GameTool.GetTheChildComponent<Button>(gameObject, "GetCoin");
        GetCoin.onClick.AddListener(() =>
        {//转到游戏界面
            UIManager.GetInstance().ShowUIForms("UserInterface", "uilayer_1");
        });

        TittleName = GameTool.GetTheChildComponent<Text>(GetCoin.gameObject, "Tittle");
        // BlessingText is the child named "AssetsNumber", while the AssetsNumber field further
        // down is the child named "BlessingText". The listeners write the love count to the first
        // and coins to the second.
        BlessingText = GameTool.GetTheChildComponent<Text>(GetCoin.gameObject, "AssetsNumber");
        IconThis = GameTool.GetTheChildComponent<Image>(GetCoin.gameObject, "Icon");

        SynthesisPanel = GameTool.GetTheChildComponent<RectTransform>(gameObject, "SynthesisPanel").gameObject;
        ShopBut = GameTool.GetTheChildComponent<Button>(SynthesisPanel, "ShopBut");
        BuyBut = GameTool.GetTheChildComponent<Button>(SynthesisPanel, "BuyBut");
        PriceText = GameTool.GetTheChildComponent<Text>(BuyBut.gameObject, "Price");
        LevelText = GameTool.GetTheChildComponent<Text>(BuyBut.gameObject, "Level");
        TaskBut = GameTool.GetTheChildComponent<Button>(SynthesisPanel, "TaskBut");

        SyntheticRegion = GameTool.GetTheChildComponent<RectTransform>(SynthesisPanel, "SyntheticRegion").transform;
        // The mask, hand and tip are children of the grid parent, so SetAsLastSibling can draw
        // them above or below individual cells.
        NoviceMask = GameTool.GetTheChildComponent<Image>(SyntheticRegion.gameObject, "NoviceMask").gameObject;



        Transform HandNovice = GameTool.GetTheChildComponent<Image>(SyntheticRegion.gameObject, "Hand").transform;


        Text NoviceTips = GameTool.GetTheChildComponent<Text>(SyntheticRegion.gameObject, "NoviceTips");
        YanhuaPos = GameTool.GetTheChildComponent<RectTransform>(gameObject, "YanhuaPos");
        GameObject attribute = GameTool.GetTheChildComponent<Image>(gameObject, "Attribute").gameObject;

        LevelTittle = GameTool.GetTheChildComponent<Text>(attribute, "LevelTittle");
        LevelValue = GameTool.GetTheChildComponent<Text>(attribute, "LevelNum");
        NameText = GameTool.GetTheChildComponent<Text>(attribute, "Name");
        BlessingIcon = GameTool.GetTheChildComponent<Image>(attribute, "BlessingIcon");
        ProfitText = GameTool.GetTheChildComponent<Text>(attribute, "Profit");
        AssetsNumber = GameTool.GetTheChildComponent<Text>(attribute, "BlessingText");

        AccelerateBut = GameTool.GetTheChildComponent<Button>(gameObject, "AccelerateBut");
        AccelerateButText = GameTool.GetTheChildComponent<Text>(AccelerateBut.gameObject, "Text");

        LuckDrawBut = GameTool.GetTheChildComponent<Button>(gameObject, "LuckDrawBut");
        GiftBox = GameTool.GetTheChildComponent<Button>(gameObject, "GiftBox");

        CheckInBut = GameTool.GetTheChildComponent<Button>(gameObject, "CheckIn");

        AudioMag = GameTool.GetTheChildComponent<Button>(gameObject, "AudioMag");
        WorkingPartTime = GameTool.GetTheChildComponent<Button>(gameObject, "WorkingPartTime");
        HowToPlay = GameTool.GetTheChildComponent<Button>(gameObject, "HowToPlay");
        HowToPlay.onClick.AddListener(() =>
        {//打开玩法说明界面
            UIManager.GetInstance().ShowUIForms("HowToPlayPanel", "uilayer_1");
        });
       


      
        WorkingPartTime.onClick.AddListener(() =>
        {//打开离线收益界面
            UIManager.GetInstance().ShowUIForms("WorkingPartTimePanel", "uilayer_1");
        });
        CloseAudio = AudioMag.transform.GetChildByName("Image").gameObject;
        CheckInBut.onClick.AddListener(() =>
        {//打开签到界面
            UIManager.GetInstance().ShowUIForms("CheckInPanel", "uilayer_1");
        });
        TaskBut.onClick.AddListener(() =>
        {//打开任务界面
            UIManager.GetInstance().ShowUIForms("TaskPanel", "uilayer_1");
        });
        // The cells must be collected before SetPos sizes them and before any broadcast reaches
        // ShowCat or the tutorial, since both index into this array.
        dargDate = SyntheticRegion.GetComponentsInChildren<DragScripts>();
        SetPos();
        // Config 40009 and 40010 give offsets that EventWillBuy subtracts from the highest owned
        // level to bound the random level offered.
        MinValue = int.Parse(ReadConfigDate.GetInstance().GetValue("40009", ReadConfigDate.Horizontal.Value));
        MaxValue = int.Parse(ReadConfigDate.GetInstance().GetValue("40010", ReadConfigDate.Horizontal.Value));
        TittleName.text = ReadTextDate.GetInstance().GetValue("70033", ReadTextDate.Horizontal.Value);
        LevelTittle.text = ReadTextDate.GetInstance().GetValue("70001", ReadTextDate.Horizontal.Value);
        BuyBut.onClick.AddListener(() =>
        { //购买猫咪
            if (isCanClickBuy)
            {
                isCanClickBuy = false;
                BuyCatEvent();//购买猫
            }
           
        });
        //恢复数据 
        recoveryText = ReadTextDate.GetInstance().GetValue("70010", ReadTextDate.Horizontal.Value).Split('*');

        #region 监听
        // A purchase sends (true, level) to fill the first empty cell. false means the cells
        // themselves changed and must be saved back.
        Messenger.AddListener<bool, int>("SaveCatDateEvent", ChangeCat);
        Messenger.AddListener("UpdateCoin", (() =>
        {  //改变金钱最大值
            // Balances shorter than five characters are shown as stored. Longer ones go through
            // TransformationCoin, so "9999" stays as is while "12345" is converted.
            if (UserFileData.GetInstance().GetStringForKey("CoinNum").Length>= 5)
            {
                AssetsNumber.text = DateManger.Getinstance().TransformationCoin(UserFileData.GetInstance().GetStringForKey("CoinNum"), 1);
            }
            else
            {
                AssetsNumber.text = UserFileData.GetInstance().GetStringForKey("CoinNum");

            }
        }));
        Messenger.AddListener("CalculatedRevenue", CalculatedRevenue);
         Messenger.AddListener("ChangeMaxCat", (() =>
        {  //改变最高猫咪等级
            // Refreshes the highest-level label and name, then reuses OpenDoubleGetPanel with type
            // "2". OpenDoublePanel routes that to the new-cat reward panel with this level's
            // unlock reward.
            int IDnum = UserFileData.GetInstance().GetIntForKey("maxCatLevel");
            LevelValue.text = ReadTextDate.GetInstance().GetValue("70007", ReadTextDate.Horizontal.Value) + IDnum;
            NameText.text = ReadCatDate.getInstance().GetValue(IDnum, ReadCatDate.Horizontal.CatName);
            string Textvalue = ReadCatDate.getInstance().GetValue(IDnum, ReadCatDate.Horizontal.cat_UnlockReward);
            Messenger.Broadcast<string, string>("OpenDoubleGetPanel", Textvalue, "2");
        }));
        Messenger.AddListener("ChangeRevenue", (() =>
        {  //改变收益率
            string num = UserFileData.GetInstance().GetStringForKey("EarningsPerSecond");
            // While the accelerate flag is set, the shown rate is the stored earnings combined
            // with config 40012 through multipy. The stored value itself is left unchanged.
            if (UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate"))
            {
                num = DateManger.Getinstance().multipy(num, ReadConfigDate.GetInstance().GetValue("40012", ReadConfigDate.Horizontal.Value));
            }
            ProfitText.text = DateManger.Getinstance().TransformationCoin(num, 1) + ReadTextDate.GetInstance().GetValue("70034", ReadTextDate.Horizontal.Value);
        }));
        Messenger.AddListener("ChangeExchangeGoldCoins", (() =>
        {  //爱心数量
            BlessingText.text = UserFileData.GetInstance().GetIntForKey("ExchangeGoldCoins") + "";
        }));

        #endregion
        #region 界面跳转
        ShopBut.onClick.AddListener(() =>
        {//转到商店界面
            UIManager.GetInstance().ShowUIForms("ShopPanel", "uilayer_1");
        });
        // Tapping again during acceleration only shows tip 70047 and does not reopen the panel.
        AccelerateBut.onClick.AddListener(() =>
        { 
            if (!UserFileData.GetInstance().GetBoolForKey("IsStartAccelerate"))
            {
                UIManager.GetInstance().ShowUIForms("AcceleratePanel", "uilayer_1");
            }
            else
            {
                Messenger.Broadcast<string>("OpenTipsPanel", "70047");
            }
        });

        // Screen.width / 4 is integer division. On a 1080-wide screen the box swings 270 units
        // either side of its starting x.
        float LeftPos_x = GiftBox.transform.localPosition.x - Screen.width / 4;//左边的值
        float RightPos_x = GiftBox.transform.localPosition.x + Screen.width / 4;//右边的值

        // Shared by the click, "GiftBox" and "CloseGiftBox" closures, so the closure that ran last
        // holds the live tween.
        Tween GifeBoxTween=null;
        GiftBox.onClick.AddListener(() =>
        {
            GifeBoxTween.Kill();
            GiftBox.gameObject.SetActive(false);
            
            // Unity's integer Random.Range excludes Max, so Min 10 and Max 20 give 10 to 19. Type
            // "1" sends the reward to the double-receipt panel.
            int Max =int.Parse(ReadConfigDate.GetInstance().GetValue("40037", ReadConfigDate.Horizontal.Value));
            int Min = int.Parse(ReadConfigDate.GetInstance().GetValue("40036", ReadConfigDate.Horizontal.Value)); 

            int RandomNum = UnityEngine.Random.Range(Min, Max);
            Messenger.Broadcast<string, string>("OpenDoubleGetPanel", RandomNum + "", "1");
          
           
        });

        Messenger.AddListener("GiftBox", () =>
        {
            // The old loop is killed before a new one starts, so two sequences never move the box
            // at once. The box restarts at the left edge and then moves right and back, 2 s each
            // way, forever.
            if (GifeBoxTween != null) { GifeBoxTween.Kill(); }
            GiftBox.transform.localPosition = new Vector3(LeftPos_x, GiftBox.transform.localPosition.y);

          GifeBoxTween = DOTween.Sequence().Append( GiftBox.transform.DOLocalMoveX(RightPos_x, 2f)).Append(GiftBox.transform.DOLocalMoveX(LeftPos_x,2f)).SetLoops(-1);

            GiftBox.gameObject.SetActive(true);
        });
        Messenger.AddListener("CloseGiftBox", () => {
            GifeBoxTween.Kill();
            GiftBox.gameObject.SetActive(false);
        });

        LuckDrawBut.onClick.AddListener(() =>
        {
            //幸运大转盘
            UIManager.GetInstance().ShowUIForms("LuckDraw", "uilayer_1");
        });

        #endregion



        // OpenDoublePanel opens the double-receipt panel for type "1" and the new-cat panel for
        // any other type.
        Messenger.AddListener<string, string>("OpenDoubleGetPanel", OpenDoublePanel); //打开领取离线收益  爱心的二倍领取界面
        Messenger.AddListener<string>("OpenTipsPanel", OpenTips);  //打开提示面板

        // There are two tip channels: "OpenTipsPanel" passes a text id to ShowText, and
        // "OpenTipsPanelTwo" passes a value to show.
        Messenger.AddListener<string>("OpenTipsPanelTwo", opentips);
        // Split on '*' like recoveryText; parts 0 and 1 wrap the price shown on the buy button.
        string[] tittleNeedLoveValue = ReadTextDate.GetInstance().GetValue("70008", ReadTextDate.Horizontal.Value).Split('*');

        // Restores the buy button to the current offer after a drag replaced it. EventWillBuy also
        // broadcasts this to display each new offer.
        Messenger.AddListener("EndDrag", () =>
        {//拖拽结束后
            PriceText.text = tittleNeedLoveValue[0] + DateManger.Getinstance().TransformationCoin(PriceThisCat, 2) + tittleNeedLoveValue[1];
            LevelText.text = ReadTextDate.GetInstance().GetValue("70007", ReadTextDate.Horizontal.Value) + WillBuy;


        });
        Messenger.AddListener<int>("IsDragIng", DragingLevel);  //拖拽过程中...
        
        Messenger.AddListener<string>("OpenDoubleLoveValue", OenDoubleLoveValuePanel);  //打开领取离线收益  爱心的二倍领取界面

        AudioMag.onClick.AddListener(() =>
        {
            // The button only broadcasts, so any other sender of "ClickAudioBut" toggles sound in
            // the same way.
            Messenger.Broadcast("ClickAudioBut");

        });

        Messenger.AddListener("ClickAudioBut", (() =>
        {  //切换声音开关
            // Flips the stored "SoundMag" flag and switches music and effects together. CloseAudio
            // is shown only while sound is off.
            if (UserFileData.GetInstance().GetBoolForKey("SoundMag"))
            {
                UserFileData.GetInstance().SetBoolForKey("SoundMag", false);
                CloseAudio.SetActive(true);

                SoundManager.Instance.SetMusicActive(false);
                SoundManager.Instance.SetSoundActive(false);



            }
            else
            {
                SoundManager.Instance.SetMusicActive(true);
                SoundManager.Instance.SetSoundActive(true);
                UserFileData.GetInstance().SetBoolForKey("SoundMag", true);
                CloseAudio.SetActive(false);

            }
        }));
        Messenger.AddListener<string>("AccelerationCountdown", ShowCountDown);
        Messenger.AddListener("EndOfAcceleration", EndsOfAcceleration);//加速结束


        // Shared by every tutorial step. Each run first kills it and resets the hand scale,
        // because steps 0, 1 and 3 pulse the scale and steps 2 and 4 move the hand.
        Tween DragMoveTween=null; 
        Messenger.AddListener("NextNoviceTutorial", () =>
        {
           
            if (DragMoveTween!=null) DragMoveTween.Kill();
            
            HandNovice.transform.localScale = new Vector3(1, 1, 1);
            NoviceMask.gameObject.SetActive(false);
            // The steps run only in the first session ("Dijicidenglu" equal to 1) and until the
            // finished flag is saved. Otherwise the handler just hides the mask.
            if (!UserFileData.GetInstance().GetBoolForKey("IsFinishNoviceTutorice") 
                && UserFileData.GetInstance().GetIntForKey("Dijicidenglu") == 1)
            {
               
                // NoviceTutorial is the step index. Display sets it to 0 and broadcasts,
                // BuyCatEvent broadcasts on each buy tap, and each run shows the current step
                // before incrementing.
                switch (NoviceTutorial)
                {

                    case 0:
                        HandNovice.gameObject.SetActive(true);
                        NoviceTips.gameObject.SetActive(true);
                        NoviceMask.gameObject.SetActive(true);
                        // Sibling order decides draw order. The mask goes above the cells, the buy
                        // button goes above the mask, and after the switch the hand and tip are
                        // raised over both.
                        NoviceMask.transform.SetAsLastSibling();
                        BuyBut.transform.SetAsLastSibling();
                        HandNovice.localPosition = BuyBut.transform.localPosition;
                        DragMoveTween= HandNovice.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1).SetLoops(-1);
                        NoviceTips.text = ReadTextDate.GetInstance().GetValue("70074", ReadTextDate.Horizontal.Value);
                        NoviceTips.transform.localPosition = BuyBut.transform.localPosition+new Vector3(0,250);
                        break;
                    case 1:
                        HandNovice.gameObject.SetActive(true);
                        NoviceTips.gameObject.SetActive(true);
                        NoviceMask.gameObject.SetActive(true);
                        NoviceMask.transform.SetAsLastSibling();
                        BuyBut.transform.SetAsLastSibling();
                        HandNovice.localPosition = BuyBut.transform.localPosition;
                        DragMoveTween = HandNovice.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1).SetLoops(-1);
                        NoviceTips.text = ReadTextDate.GetInstance().GetValue("70074", ReadTextDate.Horizontal.Value);
                        NoviceTips.transform.localPosition = BuyBut.transform.localPosition + new Vector3(0, 250);
                        break;
                    case 2:
                         HandNovice.gameObject.SetActive(true);
                        
                        NoviceTips.gameObject.SetActive(true);
                         NoviceMask.gameObject.SetActive(true);
                        NoviceMask.transform.SetAsLastSibling();
                        
                        // Raises the first two cells over the mask and loops the hand from cell 0
                        // to cell 1 in world space to show the drag between them.
                        dargDate[0].transform.SetAsLastSibling();
                        dargDate[1].transform.SetAsLastSibling() ;
                        HandNovice.localPosition = dargDate[0].transform.localPosition;
                        DragMoveTween =  HandNovice.transform.DOMove(dargDate[1].transform.position,1).SetLoops(-1);
                        NoviceTips.text = ReadTextDate.GetInstance().GetValue("70075", ReadTextDate.Horizontal.Value);
                        NoviceTips.transform.localPosition = Vector3.zero;

                        break;
                    case 3:
                        HandNovice.gameObject.SetActive(true);
                        NoviceTips.gameObject.SetActive(true);
                        NoviceMask.gameObject.SetActive(true);
                        NoviceMask.transform.SetAsLastSibling();
                        BuyBut.transform.SetAsLastSibling();
                        HandNovice.localPosition = BuyBut.transform.localPosition;
                        DragMoveTween = HandNovice.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1).SetLoops(-1);
                        NoviceTips.text = ReadTextDate.GetInstance().GetValue("70074", ReadTextDate.Horizontal.Value);
                        NoviceTips.transform.localPosition = BuyBut.transform.localPosition + new Vector3(0, 150);
                        break;
                    case 4:
                        HandNovice.gameObject.SetActive(true);
                        NoviceTips.gameObject.SetActive(true);
                        NoviceMask.gameObject.SetActive(true);
                        NoviceMask.transform.SetAsLastSibling();
                        // Picks whichever of the first two cells has the lower level (cell 0 on a
                        // tie) and loops the hand from it to the buy button.
                        Transform TargetTransform = dargDate[0].ThisLevel > dargDate[1].ThisLevel ? dargDate[1].transform : dargDate[0].transform;
                        TargetTransform.SetAsLastSibling();
                        BuyBut.transform.SetAsLastSibling();
                        HandNovice.localPosition = TargetTransform.localPosition;
                        DragMoveTween = HandNovice.transform.DOMove(BuyBut.transform.position,1).SetLoops(-1);
                        NoviceTips.text = ReadTextDate.GetInstance().GetValue("70076", ReadTextDate.Horizontal.Value);
                        NoviceTips.transform.localPosition = Vector3.zero;
                        break;
                    // From step 5 on, the finished flag is saved and all tutorial widgets are
                    // hidden, so the check above stops any further steps.
                    default:
                        //完成新手教程
                        UserFileData.GetInstance().SetBoolForKey("IsFinishNoviceTutorice", true);
                        NoviceMask.gameObject.SetActive(false);
                        HandNovice.gameObject.SetActive(false);
                        NoviceTips.gameObject.SetActive(false);
                        break;
                }
                // The index grows after the switch, so the next broadcast shows the following
                // step.
                HandNovice.SetAsLastSibling(); NoviceTutorial++;
                NoviceTips.transform.SetAsLastSibling();
            }
    
        });

        Messenger.AddListener("YanhuaXianshi", () =>
        {
            // The upper bound is exclusive, so the effect name ends in 02 through 05.
            int yanhuanum = UnityEngine.Random.Range(2, 6);
            string ThisName = "fx_yanhua0" + yanhuanum;
            GameObject yanhua= FactoryManager.assetFactory.OtherGame(ThisName);
            // Parented under YanhuaPos and centred on it, so every effect appears at that point.
            yanhua.transform.parent = YanhuaPos;
            yanhua.transform.localPosition = Vector3.zero;


            SoundManager.Instance.PlayAudioOnce(110008, null, 1, false);

        });
        MinRandom = int.Parse(ReadConfigDate.GetInstance().GetValue("40032", ReadConfigDate.Horizontal.Value));
        MaxRandom= int.Parse(ReadConfigDate.GetInstance().GetValue("40033", ReadConfigDate.Horizontal.Value));
        // Random.Range(5, 10) yields a threshold from 5 to 9.
        hechengcishu=UnityEngine.Random.Range(5,10);
        int cishuhecheng = 0;
        // With a threshold of 7, calls one to six play 110003. The seventh plays 110009, resets
        // the count and draws a new threshold.
        Messenger.AddListener("HeChengcishu", () => {
            cishuhecheng++;
            if (cishuhecheng == hechengcishu)
            {
                hechengcishu = UnityEngine.Random.Range(5, 10);
                cishuhecheng = 0;
                SoundManager.Instance.PlayAudioOnce(110009, null, 1, false);
            }
            else
            {
                SoundManager.Instance.PlayAudioOnce(110003, null, 1, false);
            }
           
        });


        // Sets the idle accelerate sprite; ShowCountDown and EndsOfAcceleration swap it
        // afterwards.
        AccelerateBut.image.sprite=FactoryManager.assetFactory.LoadUISprite("shouye_jiasu");
    }

    /// <summary>
    /// Takes the remaining time as text and shows negative values as "0"; a non-numeric string
    /// makes int.Parse throw. The IsJiasuzhong flag limits the sprite load to once per acceleration
    /// instead of every tick.
    /// </summary>
    private void ShowCountDown(string Times)
    {
        AccelerateButText.gameObject.SetActive(true);
        if (int.Parse(Times) < 0)
        {
            Times = 0 + "";
        }
        AccelerateButText.text = Times; 
        if (!IsJiasuzhong)
        {

            IsJiasuzhong = true;
            AccelerateBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("Jisuzhong");
        }
    }
    /// <summary>
    /// Hides the countdown and restores the idle sprite only if a countdown had switched it.
    /// Clearing the flag lets the next acceleration swap it again.
    /// </summary>
    private void EndsOfAcceleration()
    {

        AccelerateButText.gameObject.SetActive(false);
        if (IsJiasuzhong)
        {
            IsJiasuzhong = false;
            AccelerateBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("shouye_jiasu");
        }
        
    }



    /// <summary>
    /// Shows the reward panel before broadcasting "DoubleLoveValue", so the panel is up when the
    /// value is sent.
    /// </summary>
    private void OenDoubleLoveValuePanel(string Value)
    {
        UIManager.GetInstance().ShowUIForms("LoveValueReward", "uilayer_1");
        Messenger.Broadcast<string>("DoubleLoveValue", Value);

    }  //开启双倍领取离线收益的界面

    /// <summary>
    /// While a cat is dragged, the level line shows text 70009. The price line shows the dragged
    /// level's catalogue price between recoveryText[0] and [1]. "EndDrag" restores the offer.
    /// </summary>
    private void DragingLevel(int LevelNum)
    { //拖拽过程中
        LevelText.text = ReadTextDate.GetInstance().GetValue("70009", ReadTextDate.Horizontal.Value);
        PriceText.text = recoveryText[0] + DateManger.Getinstance().TransformationCoin(ReadCatDate.getInstance().GetValue(LevelNum, ReadCatDate.Horizontal.CatPrice), 2) + recoveryText[1];
    }
    /// <summary>
    /// Opens the panel before calling TipsPanelMag.Instance, so the panel is shown before it
    /// receives the text id.
    /// </summary>
    private void OpenTips(string Tips)
    {  //打开提示界面
        UIManager.GetInstance().ShowUIForms("TipsPanel", "uilayer_1");
        TipsPanelMag.Instance.ShowText(Tips);
    }

    private void opentips(string Value)
    {//打开提示界面
        UIManager.GetInstance().ShowUIForms("TipsPanel", "uilayer_1");
        TipsPanelMag.Instance.show( Value);
        
    }

    /// <summary>
    /// The gift box sends "1" and the "ChangeMaxCat" listener sends "2". The else branch therefore
    /// handles new highest-level rewards, with Num as the unlock reward text.
    /// </summary>
    private void OpenDoublePanel(string Num, string DoubleType)
    {
        if (DoubleType == "1")
        {
            //离线收益双倍领取
            UIManager.GetInstance().ShowUIForms("DoubleReceiptPanel", "uilayer_1");
            Messenger.Broadcast<string, string>("DoubleReceiptReward", Num, DoubleType);

        }
        else
        {
            //开启新猫  
            UIManager.GetInstance().ShowUIForms("ChangeMaxCatPanel", "uilayer_1");
            Messenger.Broadcast<string>("NewCatPanelReward", Num);
        }

    }
    bool isCanClickBuy;//防止多次点击购买按钮
    GameObject NoviceMask;
    /// <summary>
    /// Current tutorial step; Display resets it to 0.
    /// </summary>
    int NoviceTutorial = 0;

    int WillBuy;//即将购买的猫咪
    /// <summary>
    /// Loaded from config 40009 and 40010 and subtracted from maxCatLevel in EventWillBuy.
    /// </summary>
    int MinValue;
    int MaxValue;
    /// <summary>
    /// Stored as a numeric string built by DateManger, formatted for display and checked against
    /// the balance in BuyCatEvent.
    /// </summary>
    string PriceThisCat;//购买猫咪的钱

    /// <summary>
    /// Parts of text 70010 placed around the price during a drag.
    /// </summary>
    string[] recoveryText;

    /// <summary>
    /// Refresh order: ShowCat loads the grid and recomputes revenue, the broadcasts refresh the
    /// coin, rate and love labels, and EventWillBuy picks the offer. The tutorial then restarts
    /// from step 0 and buying is enabled.
    /// </summary>
    public override void Display()
    {

        base.Display();
        ShowCat();
        Messenger.Broadcast("UpdateCoin");  //改变金钱最大值
        Messenger.Broadcast("ChangeRevenue");
        Messenger.Broadcast("ChangeExchangeGoldCoins");

        EventWillBuy();
        GiftBox.gameObject.SetActive(false);
        int maxLevel = UserFileData.GetInstance().GetIntForKey("maxCatLevel");

        LevelValue.text = ReadTextDate.GetInstance().GetValue("70007", ReadTextDate.Horizontal.Value) + maxLevel;
        NameText.text = ReadCatDate.getInstance().GetValue(maxLevel, ReadCatDate.Horizontal.CatName);
        NoviceTutorial = 0;
        Messenger.Broadcast("NextNoviceTutorial");
        // isCanClickBuy starts false, so the buy button does nothing until Display has run once.
        isCanClickBuy = true;
        if (UserFileData.GetInstance().GetBoolForKey("SoundMag"))
        {
            CloseAudio.SetActive(false);
        }
        else
        {
            CloseAudio.SetActive(true);
        }
    }

    /// <summary>
    /// The tutorial advances on every tap, whether or not the purchase succeeds.
    /// </summary>
    void BuyCatEvent()
    {
        Messenger.Broadcast("NextNoviceTutorial");
        // Space is checked before money, so a full grid shows tip 70032 even when coins are short
        // too.
        if (DateManger.Getinstance().IsCanBuy())
        {
            string Ytext;
            // SubtractionString takes the price and the balance. When it returns true, the
            // remainder in Ytext becomes the new balance; false shows tip 70011.
            if (DateManger.Getinstance().SubtractionString(PriceThisCat, UserFileData.GetInstance().GetStringForKey("CoinNum"), out Ytext))
            {
                DateManger.Getinstance().SetCoin(Ytext);
                // Increments this level's purchase count, which is the exponent in EventWillBuy,
                // so the next offer of this level costs more.
                UserFileData.GetInstance().SetIntForKey("BuyThisCatTime" + WillBuy, (UserFileData.GetInstance().GetIntForKey("BuyThisCatTime" + WillBuy) + 1));
                // ChangeCat runs synchronously here: it places the cat, redraws the grid and picks
                // a new WillBuy.
                Messenger.Broadcast<bool, int>("SaveCatDateEvent", true, WillBuy);
                SoundManager.Instance.PlayAudioOnce(110007, null, 1, false);
                

            }
            else
            {
                Messenger.Broadcast<string>("OpenTipsPanel", "70011");
                print("金币不足");
            }
        }
        else
        {
            Messenger.Broadcast<string>("OpenTipsPanel", "70032");   
            print("没有位置");
        }
        // Everything above runs synchronously, so the flag only blocks re-entry within this call.
        isCanClickBuy = true;

    }

    /// <summary>
    /// The add path copies "CatDate" entry by entry and replaces only the first "0" with Level, so
    /// "3_0_0" with Level 2 becomes "3_2_0". With no "0", nothing is saved and tip 70032 shows, but
    /// the grid is still redrawn and a new offer drawn. The other path writes the cells back and
    /// updates maxCatLevel. Both paths recompute revenue.
    /// </summary>
    public void ChangeCat(bool IsAddNewCat, int Level)
    {
        if (IsAddNewCat)
        {
            bool IsBuySuccess = false;
            string NewCatDate = "";
            string[] list = UserFileData.GetInstance().GetStringForKey("CatDate").Split('_');
            for (int i = 0; i < list.Length; i++)
            {
                // A separator goes before every entry except the first, so the entry count stays
                // the same.
                if (i > 0)
                    NewCatDate += "_";
                if (list[i] == "0" && !IsBuySuccess)
                {
                    IsBuySuccess = true;
                    NewCatDate += Level;
                }
                else
                {
                    NewCatDate += list[i];
                }
            }
            if (IsBuySuccess)
            {
                UserFileData.GetInstance().SetStringForKey("CatDate", NewCatDate);
            }
            else
            {

                Messenger.Broadcast<string>("OpenTipsPanel", "70032");

            }

            ShowCat();
            EventWillBuy();
            UserFileData.GetInstance().SetMess();
        }
        else
        {
            SaveCatDate();
            ChangeMaxCat();
        }
        //计算收益
        Messenger.Broadcast("CalculatedRevenue");

    }

    /// <summary>
    /// Rebuilds "CatDate" from the cells in array order (levels 3, 0, 5 give "3_0_5"), calls
    /// SetMess, then sets TimeMag's baocunshuju to 0.
    /// </summary>
    void SaveCatDate()
    {
        string NweCat = "";
        for (int i = 0; i < dargDate.Length; i++)
        {
            if (i == 0)
            {
                NweCat += (dargDate[i].ThisLevel);
            }
            else
            {
                NweCat += "_" + (dargDate[i].ThisLevel);
            }
        }
        UserFileData.GetInstance().SetStringForKey("CatDate", NweCat);
        UserFileData.GetInstance().SetMess();
        TimeMag.GetInstance.baocunshuju = 0;
    }

    /// <summary>
    /// Expects no more entries than cells, and each entry must parse as an int or the parse throws.
    /// Revenue is recomputed after the levels are applied.
    /// </summary>
    void ShowCat()
    {
        string[] date = UserFileData.GetInstance().GetStringForKey("CatDate").Split('_');
        for (int i = 0; i < date.Length; i++)
        {
            dargDate[i].SetLevel(int.Parse(date[i]));
        }
        //计算收益
        Messenger.Broadcast("CalculatedRevenue");
    }

    void EventWillBuy()
    {
        //读取ID
        int maxLevel = UserFileData.GetInstance().GetIntForKey("maxCatLevel");
        // Each bound falls back to 1 when the subtraction is not positive. With maxCatLevel 10,
        // MinValue 5 and MaxValue 2, the bounds are 5 and 8, and the exclusive top gives WillBuy
        // 5, 6 or 7. Equal bounds return that value.
        int minCanBuy = maxLevel - MinValue > 0 ? maxLevel - MinValue : 1;
        maxCanBuy = maxLevel - MaxValue > 0 ? maxLevel - MaxValue : 1;
        WillBuy = UnityEngine.Random.Range(minCanBuy, maxCanBuy); //猫咪ID范围

        // The factor is the level's increase rate raised to its purchase count. A rate of 1.1
        // bought twice gives 1.21, passed as "1.210" (three decimals) to multipy along with the
        // base price.
        float PriceAdd = Mathf.Pow(
        float.Parse(ReadCatDate.getInstance().GetValue(WillBuy, ReadCatDate.Horizontal.cat_priceIncrease))
        , UserFileData.GetInstance().GetIntForKey("BuyThisCatTime" + WillBuy));



        //读取钱数
        PriceThisCat = DateManger.Getinstance().multipy(ReadCatDate.getInstance().GetValue(WillBuy, ReadCatDate.Horizontal.CatPrice)
            , PriceAdd.ToString("f3"));//购买猫咪需要的钱
       
        //初始化   爱心领取文本
        Messenger.Broadcast("EndDrag"); //读取购买的数值

    }



    /// <summary>
    /// Finds the highest level in "CatDate". If a previous maximum above 0 is exceeded, it plays
    /// 110004, saves the new value, broadcasts "ChangeMaxCat" and advances the unlock achievement
    /// and upgrade task. Otherwise it stores the computed maximum silently, which also covers a
    /// stored value of 0.
    /// </summary>
    private void ChangeMaxCat()
    {

        string[] list = UserFileData.GetInstance().GetStringForKey("CatDate").Split('_');
        int newvalue = 0;
        foreach (var item in list)
        {
            newvalue = int.Parse(item) > newvalue ? int.Parse(item) : newvalue;
        }
        int OLdvalue = UserFileData.GetInstance().GetIntForKey("maxCatLevel");
        if (OLdvalue > 0)
        {
            if (OLdvalue < newvalue)
            {

                SoundManager.Instance.PlayAudioOnce(110004, null, 1, false);
                UserFileData.GetInstance().SetIntForKey("maxCatLevel", newvalue);
                Messenger.Broadcast("ChangeMaxCat");
                //解锁猫咪任务进度++
                TaskDateSaveMag.GetInstance().SetAchievementSaveDaet(TaskDateSaveMag.AchievementEnum.UnLockLevelOfCat_);
                //第几次合成内任务进度++
                TaskDateSaveMag.GetInstance().SetTaskSaveDate(TaskDateSaveMag.TaskEnun.upgradeCatTimes);


            }
            else
            {
                UserFileData.GetInstance().SetIntForKey("maxCatLevel", newvalue);
            }
        }
        else
        {
            UserFileData.GetInstance().SetIntForKey("maxCatLevel", newvalue);

        }
    }

    /// <summary>
    /// Adds up gain_speed for every non-empty cell with AddString, starting from "", so an empty
    /// grid stores "". The result is saved before "ChangeRevenue" reads it back for display.
    /// </summary>
    private void CalculatedRevenue()
    {
        string[] list = UserFileData.GetInstance().GetStringForKey("CatDate").Split('_');
        string Ytext = "" ;
        foreach (var item in list)
        {
            if (item != "0")
            {
                string text = ReadCatDate.getInstance().GetValue(int.Parse(item), ReadCatDate.Horizontal.gain_speed);

                Ytext = DateManger.Getinstance().AddString(Ytext, text);
            }
        }
        UserFileData.GetInstance().SetStringForKey("EarningsPerSecond", Ytext);
        Messenger.Broadcast("ChangeRevenue");
    }
    int maxCanBuy;//购买猫咪的范围

    Transform YanhuaPos;
    int MinRandom;
    int MaxRandom;
    int hechengcishu;
    bool IsJiasuzhong;
    /// <summary>
    /// Lays the cells out in a four-column grid, with HeightScale mapping the screen to a 1920
    /// reference height. Screens taller than 1920 use 1080 scaled as the grid width; others use the
    /// scaled screen width. On 1080x1920 the scale is 1, the width 1080, and each cell about 270 by
    /// 299.4.
    /// </summary>
    void SetPos()
    {
        float CellAspect = 1.1090225f;
        float HeightScale = 1920f / Screen.height;
        float GridWidth = 0;
        if (HeightScale < 1)
        {
            GridWidth = HeightScale * 1080;
        }
        else
        {
            GridWidth = Screen.width * HeightScale;
        }
        float SizeWidth = GridWidth / 4;
        float SizeHight = SizeWidth * CellAspect;

        for (int i = 0; i < dargDate.Length; i++)
        {
            dargDate[i].GetComponent<RectTransform>().sizeDelta = new Vector2(SizeWidth, SizeHight);
            // Cells are placed row by row. Index 5 is column 1, row 1, centred at x 405 and y
            // about -449.1; y is negated so rows run downward from the anchor.
            int PosX = i % 4;
            int PosY = i / 4;

            float X_ = PosX * SizeWidth + SizeWidth / 2;
            float Y_ = -(PosY * SizeHight + SizeHight / 2);

            dargDate[i].GetComponent<RectTransform>().anchoredPosition = new Vector3(X_, Y_);
        }

    }

    /// <summary>
    /// Polls the request every frame and logs progress as a percentage until it is done. A
    /// non-empty error is logged and ends the coroutine. Otherwise the bytes are written to
    /// update.apk under persistentDataPath, and that path is passed to the current Android
    /// activity's InstallApk. Exceptions from the write or the Java call are logged.
    /// </summary>
    private IEnumerator DownLoadApp()
    {
        WWW www = new WWW("https://updates.example/app/app_0002.apk");
        Messenger.Broadcast<string>("OpenTipsPanelTwo", "开始下载");
        while (true)
        {
           UnityEngine.Debug.Log(www.progress * 100);

            //下载完成
            if (www.isDone)
            {
                break;
            }
            yield return null;
        }

        //判断是否下载出错
        if (!string.IsNullOrEmpty(www.error))//连接外网下载出现错误  网络连接问题
        {
            Debug.Log("error:" + www.error);
            yield break;
        }
        try
        {

            string savePath = Application.persistentDataPath + "/update.apk";
            File.WriteAllBytes(savePath, www.bytes);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.dravabex.xqt.cat.UnityPlayerActivity"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("InstallApk", savePath);
                }
            }
        
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }




    }

}
