/*
 * Puts sprites on the check-in panel's frame: Start finds Bg on this object and CloseBut and Line
 * under it, then SetSprite loads their sprites by name through FactoryManager.assetFactory.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

[XLua.Hotfix]
public class CheckInUIMag: MonoBehaviour
{
    private Image Bg;
    private Image CloseBut;
    private Image Line;

    // Start is called before the first frame update
    void Start()
    {
        Bg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");
        // Both of these are searched from Bg, so Bg must be found first.
        CloseBut= GameTool.GetTheChildComponent<Image>(Bg.gameObject, "CloseBut");
        Line= GameTool.GetTheChildComponent<Image>(Bg.gameObject, "Line");
        SetSprite();
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        Bg.sprite = FactoryManager.assetFactory.AllUIspriteGet("checkinbg");
        CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("checkinguanbi");
        Line.sprite = FactoryManager.assetFactory.AllUIspriteGet("lianjiexian");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
