/*
 * Gives the user panel its artwork once, in Start: Bg and CloseBut are found under this object,
 * the avatar Icon under Bg's User child, and the divider, withdraw and settings images under Bg's
 * MoneryBg child, then SetSprite assigns each one a sprite by name.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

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
        GameObject goParent = gameObject;
        Bg = GameTool.GetTheChildComponent<Image>(goParent, "Bg");
        CloseImg = GameTool.GetTheChildComponent<Image>(goParent, "CloseBut");
        // User and MoneryBg are needed only as parents for the next lookups, so just their
        // GameObjects are kept.
        GameObject UserObj = GameTool.GetTheChildComponent<RectTransform>(Bg.gameObject, "User").gameObject;
        Icon = GameTool.GetTheChildComponent<Image>(UserObj, "Icon");

        GameObject MoneryObj = GameTool.GetTheChildComponent<Image>(Bg.gameObject, "MoneryBg").gameObject;
        LineImg = GameTool.GetTheChildComponent<Image>(MoneryObj, "LineImage");
        CashWithdrawal = GameTool.GetTheChildComponent<Image>(MoneryObj, "CashWithdrawal");
        SetUp = GameTool.GetTheChildComponent<Image>(MoneryObj, "SetUp");
        // Called last because SetSprite writes to every field found above.
        SetSprite();
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("yonghubg");
        CloseImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("yonghufanhui");
        Icon.sprite = FactoryManager.assetFactory.AllUIspriteGet("MainPaneltouxiang");
        LineImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("fenge");
        CashWithdrawal.sprite = FactoryManager.assetFactory.AllUIspriteGet("tixian");
        SetUp.sprite = FactoryManager.assetFactory.AllUIspriteGet("shezhi");
    }
    // Update is called once per frame
    void Update()
    {
    }


}
