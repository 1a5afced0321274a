using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

[XLua.Hotfix]
public class OpenScreenUIMag : MonoBehaviour
{
    private Image DownBg;
    private Image CloseButton;


    // Start is called before the first frame update
    void Start()
    {
        DownBg = GetComponent<Image>();
        CloseButton = GameTool.GetTheChildComponent<Image>(gameObject, "CloseButton");
        SetSprite();
    }
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    private void SetSprite()
    {
        DownBg.sprite = FactoryManager.assetFactory.AllUIspriteGet("Down");
        CloseButton.sprite = FactoryManager.assetFactory.AllUIspriteGet("kuang_bg");
    }
    // Update is called once per frame
    void Update()
    {
    }
}
