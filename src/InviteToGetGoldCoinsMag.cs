/*
 * Panel with an input field for a redemption code, a confirm button and a close button. Awake
 * marks it as a fixed form, looks up these children by name, and wires the close button to close
 * the "InviteToGetGoldCoins" form. Display adds nothing beyond the base behaviour.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class InviteToGetGoldCoinsMag : BaseUIForm
{
    private InputField InputField;//输入兑换码的区域
    private Text Tittle;//标题
    private Button GetBut;//兑换按钮
    private Text GetButText;//兑换按钮文字
    private Button CloseBut;//关闭按钮
    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;

        InputField = GameTool.GetTheChildComponent<InputField>(gameObject, "InputField");
        Tittle = GameTool.GetTheChildComponent<Text>(gameObject, "Tittle");
        GetBut = GameTool.GetTheChildComponent<Button>(gameObject, "Get");
        GetButText = GameTool.GetTheChildComponent<Text>(GetBut.gameObject, "Text");
        CloseBut = GameTool.GetTheChildComponent<Button>(gameObject, "CloseBut");
        GetBut.onClick.AddListener(delegate () {
            
        });
        CloseBut.onClick.AddListener(delegate () {
            UIManager.GetInstance().CloseUIForms("InviteToGetGoldCoins");
        });
    }
    public override void Display()
    {
        base.Display();
    }
}
