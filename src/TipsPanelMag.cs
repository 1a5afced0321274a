/*
 * A toast popup. Display kills any running tween and puts the background back at the origin.
 * ShowText looks its caption up by text id, while show takes literal text. Both then play a
 * rise-and-return tween that closes the form when it finishes.
 */
using DG.Tweening;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示界面
/// </summary>
public class TipsPanelMag : BaseUIForm
{
    public static TipsPanelMag Instance;
    private Transform Bg;
    private Text TipsText;
    private Tween TweenBg;

    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        Instance = this;
        Bg = GameTool.GetTheChildComponent<Image>(base.gameObject, "Bg").transform;
        TipsText = Bg.GetComponentInChildren<Text>();
    }

    public override void Display()
    {
        base.Display();
        // Killing with false skips the OnComplete close of the old tween, so an earlier toast
        // cannot close the new one.
        if (TweenBg != null) { TweenBg.Kill(false); }
        // Resets the world position, while the tween below moves local Y.
        Bg.position = new Vector3(0, 0, 0);

    }


    public void ShowText(string TextStr)
    {
        TipsText.text = ReadTextDate.GetInstance().GetValue(TextStr, ReadTextDate.Horizontal.Value);
        // Rises to local Y 100 over 1 second and returns to 0 over 1 second, then closes TipsPanel
        // about 2 seconds after the call.
        TweenBg = DOTween.Sequence()
            .Append(Bg.DOLocalMoveY(100, 1))
            .Append(Bg.DOLocalMoveY(0, 1))
            .OnComplete(delegate ()
            {
                UIManager.GetInstance().CloseUIForms("TipsPanel");
            });
    }

    public void show(string text)
    {
        TipsText.text = text;
        // Same animation and close as ShowText, but with the given text shown as is.
        TweenBg = DOTween.Sequence()
            .Append(Bg.DOLocalMoveY(100, 1))
            .Append(Bg.DOLocalMoveY(0, 1))
            .OnComplete(delegate ()
            {
                UIManager.GetInstance().CloseUIForms("TipsPanel");
            });
    }
}
