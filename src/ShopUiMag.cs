/*
 * Sets the shop panel's title, background and return-button sprites once in Start; all three
 * images are direct children of this object, found by name.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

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
        TittleImg = GameTool.GetTheChildComponent<Image>(gameObject, "tittle");        
        BgImg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
        ReturnBut = GameTool.GetTheChildComponent<Image>(gameObject, "ReturnBut");
        SetSprite();
    }
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        TittleImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("shangchangbiaoti");
        // Asks for the same sprite names as the offline-reward panel's background and close
        // button.
        BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("lixianbg");
        ReturnBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedguanbi");
    }
    // Update is called once per frame
    void Update()
    {
    }
}
