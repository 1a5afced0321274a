/*
 * Gives the offline-reward panel its artwork once, when Unity calls Start: each Image is found by
 * child name, Bg under this object, the close button, reward icon and video button under Bg, and
 * the video icon under that button, then SetSprite assigns each one a sprite fetched by name from
 * the asset factory.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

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
        Bgimg = GameTool.GetTheChildComponent<Image>(gameObject, "Bg");        
        CloseBut = GameTool.GetTheChildComponent<Image>(Bgimg.gameObject, "CloseBut");
        RewardIcon = GameTool.GetTheChildComponent<Image>(Bgimg.gameObject, "RewardIcon");
        VideoGetTwo = GameTool.GetTheChildComponent<Image>(Bgimg.gameObject, "VideoGetTwo");
        // Searched under VideoGetTwo, so that field has to be filled first.
        VideoIcon = GameTool.GetTheChildComponent<Image>(VideoGetTwo.gameObject, "Image");
        SetSprite();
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
    }
}
