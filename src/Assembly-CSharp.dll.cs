using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

[XLua.Hotfix]
public class ChangeMaxCatUIMag : MonoBehaviour
{
    private Image Bg;
    private Image ShareBut;
    private Image CloseBut;
    private Image VideoButImg;
    private Image VideoButImgIcon;
    private Image VideoButiosImg;
    private Image VideoButiosImgIcon;

    // Start is called before the first frame update
    void Start()
    {
        {
            Bg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
            ShareBut = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "ShareBut");
            CloseBut = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "CloseBut");
            VideoButImg = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "VideoBut");
            VideoButImgIcon = GameTool.GetTheChildComponent<Image>(VideoButImg.gameObject, "Image");
            VideoButiosImg = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "VideoButios");
            VideoButiosImgIcon = GameTool.GetTheChildComponent<Image>(VideoButiosImg.gameObject, "Image");
            SetSprite();
        }
    }


    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("upgradebg");
            ShareBut.sprite= FactoryManager.assetFactory.AllUIspriteGet("Sharebut");
            CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
            VideoButImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixiananniu");
            VideoButiosImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixiananniu");
            VideoButImgIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("bofang");
            VideoButiosImgIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("bofang");
        }
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
[XLua.Hotfix]
public class CheckInUIMag: MonoBehaviour
{
    private Image Bg;
    private Image CloseBut;
    private Image Line;

    // Start is called before the first frame update
    void Start()
    {

        {
            Bg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
            CloseBut= GameTool.GetTheChildComponent<Image>(Bg.gameObject, "CloseBut");
            Line= GameTool.GetTheChildComponent<Image>(Bg.gameObject, "Line");
            SetSprite();
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("checkinbg");
            CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("checkinguanbi");
            Line.sprite = FactoryManager.assetFactory.AllUIspriteGet("lianjiexian");
        }
    }

    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
[XLua.Hotfix]
public class DoubleReceiptUIMag : MonoBehaviour
{
    private Image Bg;
    private Image VideoDoubling;
    private Image ExchangeIcon;
    private Image Close;
    private Image CloseImg;
    private Image GuangImage;
    private Image xingxingImage;
    private Image coinImage;

    // Start is called before the first frame update
    void Start()
    {
        {
            Bg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
            VideoDoubling = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "VideoDoubling");
            ExchangeIcon = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "ExchangeIcon");
            Close= GameTool.GetTheChildComponent<Image>(Bg.gameObject, "Close");
            CloseImg = GameTool.GetTheChildComponent<Image>(Close.gameObject, "Image");
            GuangImage = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "GuangImage");
            xingxingImage = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "xingxingImage");
            coinImage = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "coinImage");
            SetSprite();
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardbg");
            VideoDoubling.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardanniu");
            ExchangeIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardjinbi");
            Close.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
            CloseImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_touxiangkuang");
            GuangImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("guang");
            xingxingImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("xingxing");
            coinImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardjinbi");
        }
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
[XLua.Hotfix]
public class MainPanelUIMag : MonoBehaviour
{

    private Image shouye_bg;
    private Image IconBg;
    private Image Icon_Coin;
    private Image Icon_Head;
    private Image Detailed_Bg;
    private Image Detailed_Heart;
    private Image LuckDrawBut;
    private Image GiftBox;
    private Image CheckIn;
    private Image AudioMag;
    private Image AudioMagClose;
    private Image WorkingPartTime;
    private Image TaskBut;
    private Image ShopBut;
    private Image HowToPlay;
    private Image BuyBut;
    private Image Hand;

    void Start()
    {
        {
            GameObject goParent= gameObject;
            shouye_bg = GameTool.GetTheChildComponent<Image>(goParent, "Bg");
            GameObject obj = GameTool.GetTheChildComponent<Button>(gameObject,"GetCoin").gameObject;
            IconBg = GameTool.GetTheChildComponent<Image>(obj, "Bg");
            Icon_Coin = GameTool.GetTheChildComponent<Image>(obj, "Image");
            Icon_Head = GameTool.GetTheChildComponent<Image>(obj, "Icon");

            Detailed_Bg = GameTool.GetTheChildComponent<Image>(goParent, "Attribute");
            Detailed_Heart = GameTool.GetTheChildComponent<Image>(Detailed_Bg.gameObject, "BlessingIcon");
            LuckDrawBut = GameTool.GetTheChildComponent<Image>(goParent, "LuckDrawBut");
            GiftBox = GameTool.GetTheChildComponent<Image>(goParent, "GiftBox");

            CheckIn = GameTool.GetTheChildComponent<Image>(goParent, "CheckIn");
            AudioMag = GameTool.GetTheChildComponent<Image>(goParent, "AudioMag");
            AudioMagClose = GameTool.GetTheChildComponent<Image>(AudioMag.gameObject, "Image");
            WorkingPartTime = GameTool.GetTheChildComponent<Image>(goParent, "WorkingPartTime");

            GameObject synthesisObj= GameTool.GetTheChildComponent<RectTransform>(gameObject, "SynthesisPanel").gameObject;
            TaskBut = GameTool.GetTheChildComponent<Image>(synthesisObj, "TaskBut");
            ShopBut = GameTool.GetTheChildComponent<Image>(synthesisObj, "ShopBut");
            HowToPlay = GameTool.GetTheChildComponent<Image>(synthesisObj, "HowToPlay");
            BuyBut = GameTool.GetTheChildComponent<Image>(synthesisObj, "BuyBut");

            Hand= GameTool.GetTheChildComponent<Image>(synthesisObj, "Hand");
            SetSprite();
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            shouye_bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_bg");
            IconBg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_touxiangbeijing");
            Icon_Coin.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_jinbi");
            Icon_Head.sprite = FactoryManager.assetFactory.AllUIspriteGet("MainPaneltouxiang");
            Detailed_Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("baikuang");
            Detailed_Heart.sprite = FactoryManager.assetFactory.AllUIspriteGet("maozhuaaixin");
            LuckDrawBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_hongbao");
            GiftBox.sprite = FactoryManager.assetFactory.AllUIspriteGet("lihe");
            CheckIn.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_qiandao");
            AudioMag.sprite = FactoryManager.assetFactory.AllUIspriteGet("dagong2");
            AudioMagClose.sprite = FactoryManager.assetFactory.AllUIspriteGet("dagong");
            WorkingPartTime.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_dagong");
            TaskBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_renwu");
            ShopBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_shangchang");
            HowToPlay.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_wanfa");
            BuyBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("zhuazi2(1)");
            Hand.sprite = FactoryManager.assetFactory.AllUIspriteGet("Hand");
        }
    }
    void Update()
    {
        {
        }
    }
}
/// <summary>
/// 离线收益UI管理
/// </summary>
[XLua.Hotfix]
public class OfflineRevenueUIMag : MonoBehaviour
{
    private Image Bgimg;
    private Image CloseBut;
    private Image RewardIcon;
    private Image VideoGetTwo;
    private Image VideoIcon;

    // Start is called before the first frame update
    void Start()
    {
        {
            Bgimg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");        
            CloseBut = GameTool.GetTheChildComponent<Image>(Bgimg.gameObject, "CloseBut");
            RewardIcon = GameTool.GetTheChildComponent<Image>(Bgimg.gameObject, "RewardIcon");
            VideoGetTwo = GameTool.GetTheChildComponent<Image>(Bgimg.gameObject, "VideoGetTwo");
            VideoIcon = GameTool.GetTheChildComponent<Image>(VideoGetTwo.gameObject, "Image");
            SetSprite();
        }
    }
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        Bgimg.sprite = FactoryManager.assetFactory.AllUIspriteGet("lixianbg");
        CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedguanbi");
        RewardIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("lixianaixin");
        VideoGetTwo.sprite = FactoryManager.assetFactory.AllUIspriteGet("lixiananniu");
        VideoIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("lixianbofang");
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
[XLua.Hotfix]
public class OpenDoubleLoveValueUIMag : MonoBehaviour
{
    private Image BgImg;
    private Image VideoDoubling;
    private Image Close;
    private Image guangImage;
    private Image xingxingImage;
    private Image maozhuaxin;

    // Start is called before the first frame update
    void Start()
    {
        {
            BgImg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
            VideoDoubling = GameTool.GetTheChildComponent<Image>(BgImg.gameObject, "VideoDoubling");
            Close = GameTool.GetTheChildComponent<Image>(BgImg.gameObject, "Close");
            guangImage = GameTool.GetTheChildComponent<Image>(BgImg.gameObject, "guangImage");
            xingxingImage = GameTool.GetTheChildComponent<Image>(guangImage.gameObject, "xingxingImage");
            maozhuaxin = GameTool.GetTheChildComponent<Image>(guangImage.gameObject, "maozhuaxinImage");
            SetSprite();
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardbg");
            VideoDoubling.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardanniu");
            Close.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
            guangImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("guang");
            xingxingImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("xingxing");
            maozhuaxin.sprite = FactoryManager.assetFactory.AllUIspriteGet("maozhuaaixin");
        }
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
[XLua.Hotfix]
public class OpenScreenUIMag : MonoBehaviour
{
    private Image DownBg;
    private Image CloseButton;


    // Start is called before the first frame update
    void Start()
    {
        {
            DownBg = GetComponent<Image>();
            CloseButton = GameTool.GetTheChildComponent<Image>(gameObject, "CloseButton");
            SetSprite();
        }
    }
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            DownBg.sprite = FactoryManager.assetFactory.AllUIspriteGet("Down");
            CloseButton.sprite = FactoryManager.assetFactory.AllUIspriteGet("kuang_bg");
         }
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
/// <summary>
/// 商场UI管理
/// </summary>
[XLua.Hotfix]
public class ShopUiMag : MonoBehaviour
{
    private Image TittleImg;
    private Image BgImg;
    private Image ReturnBut;

    // Start is called before the first frame update
    void Start()
    {
        {
            TittleImg = GameTool.GetTheChildComponent<Image>(gameObject, "tittle");        
            BgImg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
            ReturnBut = GameTool.GetTheChildComponent<Image>(gameObject, "ReturnBut");
            SetSprite();
        }
    }
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            TittleImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shangchangbiaoti");
            BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("lixianbg");
            ReturnBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedguanbi");
        }
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }
}
/// <summary>
/// 用户界面UI管理
/// </summary>
[XLua.Hotfix]
public class UserInterfaceUIMag : MonoBehaviour
{
    private Image Bg;
    private Image CloseImg;
    private Image Icon;
    private Image LineImg;
    private Image CashWithdrawal;
    private Image SetUp;

    // Start is called before the first frame update
    void Start()
    {
        {
            GameObject goParent = gameObject;
            Bg = GameTool.GetTheChildComponent<Image>(goParent, "Bg");
            CloseImg = GameTool.GetTheChildComponent<Image>(goParent, "CloseBut");
            GameObject UserObj = GameTool.GetTheChildComponent<RectTransform>(Bg.gameObject, "User").gameObject;
            Icon = GameTool.GetTheChildComponent<Image>(UserObj, "Icon");

            GameObject MoneryObj = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "MoneryBg").gameObject;
            LineImg = GameTool.GetTheChildComponent<Image>(MoneryObj, "LineImage");
            CashWithdrawal = GameTool.GetTheChildComponent<Image>(MoneryObj, "CashWithdrawal");
            SetUp = GameTool.GetTheChildComponent<Image>(MoneryObj, "SetUp");
            SetSprite();
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        {
            Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("yonghubg");
            CloseImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("yonghufanhui");
            Icon.sprite = FactoryManager.assetFactory.AllUIspriteGet("MainPaneltouxiang");
            LineImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("fenge");
            CashWithdrawal.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixian");
            SetUp.sprite = FactoryManager.assetFactory.AllUIspriteGet("shezhi");
        }
    }
    // Update is called once per frame
    void Update()
    {
        {
        }
    }


}
