/*
 * Puts sprites on a panel: Start finds Bg on this object, then the video button, exchange icon,
 * close button, glow, star and coin images under it. SetSprite then loads each sprite by name
 * through FactoryManager.assetFactory.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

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
        Bg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
        VideoDoubling = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "VideoDoubling");
        ExchangeIcon = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "ExchangeIcon");
        Close= GameTool.GetTheChildComponent<Image>(Bg.gameObject, "Close");
        // Close's own child named "Image" is searched from Close, so Close must be found first.
        CloseImg = GameTool.GetTheChildComponent<Image>(Close.gameObject, "Image");
        GuangImage = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "GuangImage");
        xingxingImage = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "xingxingImage");
        coinImage = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "coinImage");
        SetSprite();
    }

    /// <summary>
    /// Runs once from Start; each sprite is loaded from Resources under UISprite/.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardbg");
        VideoDoubling.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardanniu");
        // ExchangeIcon and coinImage get the same rewardjinbi sprite that AchievmentItemMag and
        // CheckInItem use for their reward icons.
        ExchangeIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardjinbi");
        Close.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
        CloseImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shouye_touxiangkuang");
        GuangImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("guang");
        xingxingImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("xingxing");
        coinImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardjinbi");
    }
    // Update is called once per frame
    void Update()
    {
    }
}
