/*
 * Puts sprites on the main screen. Start collects its Images by child name, searching the coin
 * block, attribute block, audio button and synthesis block from their own roots, then SetSprite
 * loads each sprite by name through FactoryManager.assetFactory. Lookups must come before
 * SetSprite. A child missing from the prefab leaves a null field, and SetSprite then throws a
 * NullReferenceException. Update is empty.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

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
        // goParent is this GameObject itself; lookups from it search the whole panel at any depth.
        GameObject goParent= gameObject;
        shouye_bg = GameTool.GetTheChildComponent<Image>(goParent, "Bg");
        // GetCoin is found by its Button, so it needs one. Its Bg, Image and Icon are searched
        // inside it, which keeps its Bg apart from the panel's own Bg found above.
        GameObject getCoinObj = GameTool.GetTheChildComponent<Button>(gameObject,"GetCoin").gameObject;
        IconBg = GameTool.GetTheChildComponent<Image>(getCoinObj, "Bg");
        Icon_Coin = GameTool.GetTheChildComponent<Image>(getCoinObj, "Image");
        Icon_Head = GameTool.GetTheChildComponent<Image>(getCoinObj, "Icon");

        Detailed_Bg = GameTool.GetTheChildComponent<Image>(goParent, "Attribute");
        // BlessingIcon is searched under Attribute, so Attribute must be found first.
        Detailed_Heart = GameTool.GetTheChildComponent<Image>(Detailed_Bg.gameObject, "BlessingIcon");
        LuckDrawBut = GameTool.GetTheChildComponent<Image>(goParent, "LuckDrawBut");
        GiftBox = GameTool.GetTheChildComponent<Image>(goParent, "GiftBox");

        CheckIn = GameTool.GetTheChildComponent<Image>(goParent, "CheckIn");
        AudioMag = GameTool.GetTheChildComponent<Image>(goParent, "AudioMag");
        // The child named "Image" under AudioMag gets its own sprite in SetSprite, separate from
        // AudioMag's sprite.
        AudioMagClose = GameTool.GetTheChildComponent<Image>(AudioMag.gameObject, "Image");
        WorkingPartTime = GameTool.GetTheChildComponent<Image>(goParent, "WorkingPartTime");

        // RectTransform is used only to find the SynthesisPanel GameObject, since every UI object
        // has one; the next five lookups are scoped to it.
        GameObject synthesisObj= GameTool.GetTheChildComponent<RectTransform>(gameObject, "SynthesisPanel").gameObject;
        TaskBut = GameTool.GetTheChildComponent<Image>(synthesisObj, "TaskBut");
        ShopBut = GameTool.GetTheChildComponent<Image>(synthesisObj, "ShopBut");
        HowToPlay = GameTool.GetTheChildComponent<Image>(synthesisObj, "HowToPlay");
        BuyBut = GameTool.GetTheChildComponent<Image>(synthesisObj, "BuyBut");

        Hand= GameTool.GetTheChildComponent<Image>(synthesisObj, "Hand");
        SetSprite();
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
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
        // The name includes "(1)" and must match the sprite's file name under Resources/UISprite
        // exactly.
        BuyBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("zhuazi2(1)");
        Hand.sprite = FactoryManager.assetFactory.AllUIspriteGet("Hand");
    }
    void Update()
    {
    }
}
