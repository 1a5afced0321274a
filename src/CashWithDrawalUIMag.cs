/*
 * A cash-withdrawal panel that walks its child hierarchy by name when it starts and then assigns
 * every piece its sprite. Everything hangs under the Bg child. BgOne holds an icon. BgTwo holds
 * the type marker, a BindPhone group with its icon and bind button, and a ChoseGam grid whose
 * options "1" and "2" each carry a NewPeople badge. CloseBut and CashPushButton sit directly under
 * Bg. setSprites reads the fields that Start fills, so it must run after the lookups.
 */
using GameFrameWork;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using System;
using XLua;

[Hotfix]
public class CashWithDrawalUIMag : MonoBehaviour
{
    private Image bgimg;

    private Image BgOne;
    private Image BgOne_Icon;

    private Image BgTwo;
    private Image Type;
    private Image BindPhone_img;
    private Image BindImmediately_Img;
    private Image NewPeopleOne;
    private Image NewPeopleTwo;

    private Image CloseBut;
    private Image CashPushButton;

    [LuaCallCSharp]
    private void Start()
    {


        bgimg = GameTool.GetTheChildComponent<Image>(this.gameObject, "Bg");
        // Bg's GameObject is the root for the lookups below, so renaming or moving Bg affects
        // every one of them.
        GameObject bgObj = bgimg.gameObject;

        BgOne = GameTool.GetTheChildComponent<Image>(bgObj, "BgOne");
        BgOne_Icon = GameTool.GetTheChildComponent<Image>(BgOne.gameObject, "Icon");

        BgTwo = GameTool.GetTheChildComponent<Image>(bgObj, "BgTwo");
        Type = GameTool.GetTheChildComponent<Image>(BgTwo.gameObject, "Type");

        // The lookup is typed as RectTransform, which every UI object has, only to get the
        // GameObject that roots the next two searches.
        var bindPhoneobj = GameTool.GetTheChildComponent<RectTransform>(BgTwo.gameObject, "BindPhone").gameObject;
        BindPhone_img = GameTool.GetTheChildComponent<Image>(bindPhoneobj, "weixin");
        
        GameObject BindImmediately = GameTool.GetTheChildComponent<Button>(bindPhoneobj, "BindImmediately").gameObject;
        BindImmediately_Img = GameTool.GetTheChildComponent<Image>(BindImmediately, "Image");

        // The grid is fetched only as a search root. Only the options named "1" and "2" are read,
        // and any other grid children are left as they are.
        var choseGam = GameTool.GetTheChildComponent<GridLayoutGroup>(BgTwo.gameObject, "ChoseGam").gameObject;


        var rateObj1 = GameTool.GetTheChildComponent<Image>(choseGam, "1").gameObject;

        NewPeopleOne = GameTool.GetTheChildComponent<Image>(rateObj1, "NewPeople");

        var rateObj2 = GameTool.GetTheChildComponent<Image>(choseGam, "2").gameObject;
        NewPeopleTwo = GameTool.GetTheChildComponent<Image>(rateObj2, "NewPeople");


        // Transform.Find searches only CloseBut's direct children, so the Image must sit on an
        // immediate child named "Close".
        CloseBut = GameTool.GetTheChildComponent<Image>(bgObj, "CloseBut").transform.Find("Close").GetComponent<Image>();


        CashPushButton = GameTool.GetTheChildComponent<Image>(bgObj, "CashPushButton");
   
        this.setSprites();
    }


    [LuaCallCSharp]
    private void setSprites()
    {
        bgimg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shopbg");

        BgOne.sprite = FactoryManager.assetFactory.AllUIspriteGet("mianbibg");
        BgOne_Icon.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixianjinbi");

        BgTwo.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixianbg");
        Type.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixian_xuanzhong");
        BindPhone_img.sprite = FactoryManager.assetFactory.AllUIspriteGet("weixin");
        BindImmediately_Img.sprite = FactoryManager.assetFactory.AllUIspriteGet("bangding");
        // Both new-player badges share one sprite. CashPushButton below uses the same video-button
        // sprite as the speed-up and phone-binding panels.
        NewPeopleOne.sprite = FactoryManager.assetFactory.AllUIspriteGet("xinrenzhuanxiang");
        NewPeopleTwo.sprite = FactoryManager.assetFactory.AllUIspriteGet("xinrenzhuanxiang");

        CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixianfanhui");
        CashPushButton.sprite = FactoryManager.assetFactory.AllUIspriteGet("shipinanniu");
    }


    void Update()
    {

    }




  
}
