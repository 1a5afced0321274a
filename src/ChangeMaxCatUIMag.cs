/*
 * Puts sprites on a panel that has a share button, a close button and two video buttons. Start
 * finds each Image by child name, with the buttons searched under Bg and each icon under its own
 * button. SetSprite then loads every sprite by name through FactoryManager.assetFactory, and both
 * video buttons get the same button and icon sprites.
 */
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
        Bg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
        // These lookups run from Bg, so Bg must be found first; a missing child gives null, and
        // SetSprite then throws a NullReferenceException.
        ShareBut = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "ShareBut");
        CloseBut = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "CloseBut");
        VideoButImg = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "VideoBut");
        // Both icons are named "Image"; searching from each button keeps the lookup inside that
        // button.
        VideoButImgIcon = GameTool.GetTheChildComponent<Image>(VideoButImg.gameObject, "Image");
        VideoButiosImg = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "VideoButios");
        VideoButiosImgIcon = GameTool.GetTheChildComponent<Image>(VideoButiosImg.gameObject, "Image");
        SetSprite();
    }


    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("upgradebg");
        ShareBut.sprite= FactoryManager.assetFactory.AllUIspriteGet("Sharebut");
        CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
        VideoButImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixiananniu");
        VideoButiosImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixiananniu");
        VideoButImgIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("bofang");
        VideoButiosImgIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("bofang");
    }
    // Update is called once per frame
    void Update()
    {
    }
}
