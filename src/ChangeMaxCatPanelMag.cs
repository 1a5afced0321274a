/*
 * Runs the panel for the player's highest cat level: it shows that cat's icon and name, credits a
 * coin reward, and offers a reward-ad bonus and a WeChat share. The reward amount arrives through
 * the NewCatPanelReward message, which credits it at once and keeps it in GetReward for the ad
 * bonus. Display resets isfrestVide and isFirstShare, so the ad bonus and the share reward can
 * each be taken once per showing. Awake writes ShareImg to a PNG under persistentDataPath, and the
 * share call sends that file.
 */
using System;
using System.IO;
using DG.Tweening;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class ChangeMaxCatPanelMag : BaseUIForm
{
    private Button CloseBut;
    private Text CatName;

    private Text RewardText;

    private Image CatSprite;

    private Button ShareBut;

    private string REwardNUm;

    private string GetReward
    {
        get{return REwardNUm;}
        set { REwardNUm = value; }
    }

    /// <summary>
    /// The prefix and suffix of the reward label, split from text 70067 at '*'. The text needs at
    /// least one '*', or indexing [1] throws.
    /// </summary>
    private string[] TittleTwoGet;

    public Texture2D ShareImg;

    private Button VideoBut;
    private Button VodeoButIos;

    /// <summary>
    /// True from Display until either video button is pressed, which limits the ad bonus to one
    /// attempt per showing.
    /// </summary>
    private bool isfrestVide;
    private int MaxReward;
    private int MinReward;
    private bool isFirstShare;

    private string shareResult = "result";

    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        CatName = GameTool.GetTheChildComponent<Text>(gameObject, "CatName");
        RewardText = GameTool.GetTheChildComponent<Text>(gameObject, "RewardText");
        CatSprite = GameTool.GetTheChildComponent<Image>(gameObject, "CatSprite");
        ShareBut = GameTool.GetTheChildComponent<Button>(gameObject, "ShareBut");
        VideoBut = GameTool.GetTheChildComponent<Button>(gameObject, "VideoBut");
        VodeoButIos = GameTool.GetTheChildComponent<Button>(gameObject, "VideoButios");


        // Both bounds are read once here and used as an inclusive range for the random share
        // reward.
        MaxReward = int.Parse(ReadConfigDate.GetInstance().GetValue("40039", ReadConfigDate.Horizontal.Value));
        MinReward = int.Parse(ReadConfigDate.GetInstance().GetValue("40038", ReadConfigDate.Horizontal.Value));


        VodeoButIos.onClick.AddListener(() =>
        {
            // The flag is cleared before ShowRewardAd is called, so the attempt is spent whether
            // or not the callback runs.
            if (!isfrestVide)
                return;
            isfrestVide = false;
            Example.Instance.ShowRewardAd((() =>
                {
                    // Credits the same amount that setRewardOnece already credited once, then
                    // switches VideoBut to the used sprite.
                    DateManger.Getinstance().AddExchangeGoldCoins(int.Parse(GetReward));
                    VideoBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("ShareCanot");
                }));
        });


        VideoBut.onClick.AddListener(() =>
                                    {
                                        if (!isfrestVide)
                                            return;
                                        isfrestVide = false;
                                        Example.Instance.ShowRewardAd((() =>
                                                                          {
                                                                              DateManger.Getinstance().AddExchangeGoldCoins(int.Parse(GetReward));
                                                                              VideoBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("ShareCanot");

                                                                          }));

                                    });

        
        // Writes the share image once in Awake. FileMode.Create overwrites any earlier file at
        // that path.
        var Buffget = ShareImg.EncodeToPNG();
        FileStream Fingure = File.Open(Application.persistentDataPath + "/Sceenshot.png", FileMode.Create);
        BinaryWriter writer = new BinaryWriter(Fingure);
        writer.Write(Buffget);
        Fingure.Close();

        UMSocial.ShareDelegate ShareCallBack = (platform, stCode, errorMsg) =>
                                               {
                                                   // Status 200 counts as success. Any other code
                                                   // stores "fail" plus the error text in shareResult.
                                                   if (stCode == 200)
                                                   {
                                                       Debug.Log("xxxxxx  share success");
                                                       shareResult = "success";
                    
                    
                                                       if (isFirstShare)
                                                       {
                                                           isFirstShare = false;
                                                           // Random.Range with ints excludes its upper bound,
                                                           // hence the +1: Min 10 and Max 20 gives 10 to 20
                                                           // inclusive. The amount is passed to
                                                           // OpenDoubleGetPanel as text.
                                                           var num = UnityEngine.Random.Range(MinReward, MaxReward + 1);
                                                            Messenger.Broadcast("OpenDoubleGetPanel", "" + num,"1");

                                                        }
                                                       Debug.Log("直接分享");

                                                   }
                                                   else
                                                   {
                                                       shareResult = "fail" + errorMsg;
                                                   }
                                               };
        ShareBut.onClick.AddListener(() =>
                                    {
                                        UMSocial.DirectShare(Platform.WEIXIN, "Hello World",
                                                             Application.persistentDataPath + "/Sceenshot.png", "",
                                                             "", ShareCallBack);
                                    });

        // VideoBut and ShareBut are shown and VideoButios is hidden, so VideoBut is the video
        // button the player can press.
        VideoBut.gameObject.SetActive(true);
        ShareBut.gameObject.SetActive(true);
        VodeoButIos.gameObject.SetActive(false);


        CloseBut.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("ChangeMaxCatPanel");
            var MaxCatId = UserFileData.GetInstance().GetIntForKey("maxCatLevel");
        });

        TittleTwoGet = ReadTextDate.GetInstance().GetValue("70067", ReadTextDate.Horizontal.Value).Split('*');

        // Registered once in Awake. Each message credits its amount immediately, apart from
        // anything Display does.
        Messenger.AddListener<string>("NewCatPanelReward", setRewardOnece);


    }

    private void setRewardOnece(string Num)
    {
        GetReward = Num;
        DateManger.Getinstance().AddExchangeGoldCoins(int.Parse(GetReward));
        // For example, parts "A" and "B" with Num "30" show "A30B".
        RewardText.text = TittleTwoGet[0] + GetReward + TittleTwoGet[1];
    }


    public override void Display()
    {
        base.Display();
        isfrestVide = true;
        isFirstShare = true;
        VideoBut.image.sprite = FactoryManager.assetFactory.LoadUISprite("ShareCan");
        int MaxCatId = UserFileData.GetInstance().GetIntForKey("maxCatLevel");
        string CatIcon = ReadCatDate.getInstance().GetValue(MaxCatId, ReadCatDate.Horizontal.cat_icon);
        // When the table has no icon, falls back to the level itself padded to two digits: level 7
        // loads "07" and level 12 loads "12".
        if (String.IsNullOrEmpty(CatIcon))
        {
            CatIcon = MaxCatId + "";
            if (MaxCatId < 10)
                CatIcon = "0" + MaxCatId;
        }

        CatSprite.sprite = FactoryManager.assetFactory.LoadCatSprite(CatIcon);
        CatName.text = ReadCatDate.getInstance().GetValue(MaxCatId, ReadCatDate.Horizontal.CatName);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
