/*
 * Gives the double-love-value reward panel its artwork once, in Start: Images are found by child
 * name down the chain of this object, Bg and guangImage, then SetSprite sets each one from the
 * asset factory by sprite name.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

/// <summary>
/// xLua's Hotfix attribute lets this class's methods be replaced by Lua code at run time.
/// </summary>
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
        BgImg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
        VideoDoubling = GameTool.GetTheChildComponent<Image>(BgImg.gameObject, "VideoDoubling");
        Close = GameTool.GetTheChildComponent<Image>(BgImg.gameObject, "Close");
        guangImage = GameTool.GetTheChildComponent<Image>(BgImg.gameObject, "guangImage");
        // Both the star and the paw image sit under guangImage, so it must be found before these
        // two lookups.
        xingxingImage = GameTool.GetTheChildComponent<Image>(guangImage.gameObject, "xingxingImage");
        maozhuaxin = GameTool.GetTheChildComponent<Image>(guangImage.gameObject, "maozhuaxinImage");
        SetSprite();
    }

    /// <summary>
    /// GenFlag.No tells xLua not to generate wrapper code for this method.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardbg");
        VideoDoubling.sprite = FactoryManager.assetFactory.AllUIspriteGet("rewardanniu");
        Close.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
        guangImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("guang");
        xingxingImage.sprite = FactoryManager.assetFactory.AllUIspriteGet("xingxing");
        maozhuaxin.sprite = FactoryManager.assetFactory.AllUIspriteGet("maozhuaaixin");
    }
    // Update is called once per frame
    void Update()
    {
    }
}
