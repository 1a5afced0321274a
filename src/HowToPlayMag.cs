/*
 * Static help panel. Awake marks it as a fixed, normal-mode form that can go back, sets the
 * background and close-button sprites, and wires the close button to close the "HowToPlayPanel"
 * form.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayMag : BaseUIForm
{
    private Button CloseBut;//关闭按钮
    private Image BgImg;//背景
    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        BgImg = GameTool.GetTheChildComponent<Image>(gameObject, "Image");
        CloseBut.onClick.AddListener(delegate () {
            UIManager.GetInstance().CloseUIForms("HowToPlayPanel");
        });

        BgImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("wanfabg");
        CloseBut.image.sprite = FactoryManager.assetFactory.AllUIspriteGet("taskguanbi");
    }
}
