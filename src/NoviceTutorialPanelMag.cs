/*
 * Shows a guide overlay made of a background mask, a pointing hand and a caption. Awake caches
 * those three parts and sets the static Instance. Each of the three setup methods first kills any
 * running hand tween, then places the caption and fills it from a text id. Two of them cut a
 * rectangle around a target in the mask, while SetRect_ hides the mask. Two of them loop the hand
 * between two points. CloseThis kills the tween and closes the form by name.
 */
using DG.Tweening;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导界面
/// </summary>
public class NoviceTutorialPanelMag : BaseUIForm
{
    /// <summary>
    /// 实例
    /// </summary>
    public static NoviceTutorialPanelMag Instance;
    /// <summary>
    /// The background object that holds the GuideMask. SetRect_ deactivates it, and no method here
    /// turns it back on.
    /// </summary>
    private GameObject MaskGam;
    /// <summary>
    /// 获取遮罩
    /// </summary>
    private GuideMask MaskShader;
    /// <summary>
    /// 详细信息
    /// </summary>
    private Text detailed;
    private Transform Hand;
    /// <summary>
    /// The looping hand tween. Each setup kills it first so only one loop drives the hand at a
    /// time.
    /// </summary>
    private Tween HandMove;

    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Display()
    {
        base.Display();
    }

    // Use this for initialization
    void Awake () {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        Instance = this;
        MaskGam = GameTool.GetTheChildComponent<RawImage>(gameObject,"Bg").gameObject;

        MaskShader = MaskGam.transform.GetComponent<GuideMask>();
        Image handImg = GameTool.GetTheChildComponent<Image>(gameObject, "Hand");
        Hand = handImg.transform;
        detailed = GameTool.GetTheChildComponent<Text>(gameObject, "detailed");
        handImg.sprite = FactoryManager.assetFactory.AllUIspriteGet("Hand");

    }

    /// <summary>
    /// 创建一个矩形遮罩
    /// </summary>
    public void CreateRectangleMask(GameObject target,Vector2 HandStartPos,Vector2 HandEndPos,string textId)
    {
        if (HandMove != null) { HandMove.Kill(); }
        // Adding Vector3(0, 0) leaves the offset at zero, so the caption sits exactly at the
        // target's local position.
        detailed.transform.localPosition = target.transform.localPosition + new Vector3(0, 0);
        detailed.text = ReadTextDate.GetInstance().GetValue(textId,ReadTextDate.Horizontal.Value);
        MaskShader.CreateRectangleMask(target);
        Hand.position = HandStartPos;
        // SetLoops(-1) repeats forever. With DOTween's default restart looping, the hand jumps
        // back to HandStartPos and moves to HandEndPos again every 2 seconds.
        HandMove = DOTween.Sequence().Append(Hand.DOMove(HandEndPos, 2)).SetLoops(-1);
    }

    /// <summary>
    /// A static variant: no tween is started. The caption sits 150 units above the target, and the
    /// hand rests on the target's world position.
    /// </summary>
    public void CreateRectangleMask(GameObject target,string textId)
    {
        if (HandMove != null) { HandMove.Kill(); }
        detailed.transform.localPosition = target.transform.localPosition + new Vector3(0, 150);
        detailed.text = ReadTextDate.GetInstance().GetValue(textId, ReadTextDate.Horizontal.Value);
        MaskShader.CreateRectangleMask(target);
        Hand.position = target.transform.position;
    }

    public void SetRect_(Vector2 HandStartPos, Vector2 HandEndPos, string textId)
    {
        if (HandMove != null) { HandMove.Kill(); }
        // Places the caption 30 units above HandStartPos as a local position, while the hand uses
        // the same vector as a world position.
        detailed.transform.localPosition = HandStartPos + new Vector2(0,30);
        detailed.text = ReadTextDate.GetInstance().GetValue(textId, ReadTextDate.Horizontal.Value);
        // Hiding the mask object removes the overlay and its cutout entirely, rather than cutting
        // a new rectangle.
        MaskGam.SetActive(false);
        Hand.position = HandStartPos;
        HandMove = DOTween.Sequence().Append(Hand.DOMove(HandEndPos, 2)).SetLoops(-1);
    }

    public void CloseThis()
    {
        if (HandMove != null) { HandMove.Kill(); }
        UIManager.GetInstance().CloseUIForms("NoviceTutorialPanel");
    }
}
