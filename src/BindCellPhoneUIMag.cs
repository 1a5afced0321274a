/*
 * A phone-binding panel that, when it starts, takes the Image on its own object plus the CloseBut
 * and Bind children and gives them sprites. It reuses the speed-up window's "speedbg" and
 * "shipinanniu" sprites, so replacing those assets changes both panels.
 */
using GameFrameWork;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using XLua;

[Hotfix]
public class BindCellPhoneUIMag : MonoBehaviour
{
    private Image BindCellPhonePanel;
    private Image CloseBut;
    private Image Bind;

    [LuaCallCSharp]
    private void Start()
    {
        BindCellPhonePanel = this.GetComponent<Image>();
        CloseBut = GameTool.GetTheChildComponent<Image>(this.gameObject, "CloseBut");
        Bind = GameTool.GetTheChildComponent<Image>(this.gameObject, "Bind");
        this.SetSprite();
    }
    [LuaCallCSharp]
    private void SetSprite()
    {
        BindCellPhonePanel.sprite = FactoryManager.assetFactory.AllUIspriteGet("speedbg");
        CloseBut.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
        Bind.sprite = FactoryManager.assetFactory.AllUIspriteGet("shipinanniu");
    }
    void Update()
    {
    }
}
