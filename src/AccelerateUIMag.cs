/*
 * A speed-up window that, when it starts, finds its background, close button, reward icon and two
 * action buttons by child name. It then gives each of them a sprite from the shared UI sprite set.
 * SetSprite uses the fields that Start fills, so it has to run after the lookups.
 */
using GameFrameWork;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using XLua;

[Hotfix]
public class AccelerateUIMag : MonoBehaviour
{
    private Image CloseBut;
    private Image RewardIcon;
    private Image BuyAccelerate;
    private Image VideoAccelerate;
    private Image VideoAccelerateImg;
    private Image BgImg;

    [LuaCallCSharp]
    private void Start()
    {
            GameObject window = this.gameObject;
        BgImg = GameTool.GetTheChildComponent<Image>(window, "Bg");
        CloseBut =GameTool.GetTheChildComponent<Image>(window, "CloseBut");
        RewardIcon = GameTool.GetTheChildComponent<Image>(window, "RewardIcon");
        BuyAccelerate = GameTool.GetTheChildComponent<Image>(window, "BuyAccelerate");
        VideoAccelerate = GameTool.GetTheChildComponent<Image>(window, "VideoAccelerate");
        // This image is searched for under VideoAccelerate rather than under the window, so
        // VideoAccelerate must be found first.
        VideoAccelerateImg = GameTool.GetTheChildComponent<Image>(VideoAccelerate.gameObject, "Image");

        this.SetSprite();
    }
    [LuaCallCSharp]
    private void SetSprite()
    {
        CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedguanbi");
        RewardIcon.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedaixin");
        BuyAccelerate.sprite = FactoryManager.assetFactory.AllUIspriteGet("jiashuanniu");
        VideoAccelerate.sprite = FactoryManager.assetFactory.AllUIspriteGet("shipinanniu");
        VideoAccelerateImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("tuijian");
        BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedbg");
    }
    void Update()
    {
    }
}
