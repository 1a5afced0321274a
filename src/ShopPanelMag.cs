/*
 * A shop list on a recycled scroll view. Each Display computes maxNum from the stored highest cat
 * level minus the start level in config 40010. The first Display sizes and initialises the
 * UIWarpContent, and later ones only refresh it. The list then scrolls so the entries near maxNum
 * are in view.
 */
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;


public class ShopPanelMag : BaseUIForm
{
    /// <summary>
    /// False until the first Display, which builds the list. Later displays only refresh it.
    /// </summary>
    private bool IsFirstOpen;//是否开启过
    //滑动列表组件
     private UIWarpContent ShopScoll;
    //滑动列表组件的[RectTransform]
    private RectTransform TransRect;
    //返回按钮
    private Button ReturnBut;

    public static ShopPanelMag Instance;
    //解锁猫时，滑动到的位置
    public int maxNum;

    //list的成员数
    int ItenCount;
    // Use this for initialization
    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UI_IsCanBack = true;
        Instance = this;
        ShopScoll = GameTool.GetTheChildComponent<UIWarpContent>(base.gameObject, "ShopScroll");
        TransRect = ShopScoll.GetComponent<RectTransform>();
        ReturnBut = GameTool.GetTheChildComponent<Button>(base.gameObject, "ReturnBut");
        ReturnBut.onClick.AddListener(delegate ()
        {
            UIManager.GetInstance().CloseUIForms("ShopPanel");
        });
    }

    void Start()
    {
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Display()
    {
        base.Display();
        int maxCatLeve = UserFileData.GetInstance().GetIntForKey("maxCatLevel");
        int startLe = int.Parse(ReadConfigDate.GetInstance().GetValue("40010", ReadConfigDate.Horizontal.Value));
        // For example, maxCatLevel 7 and start level 2 give 5. Any difference of zero or less
        // becomes 1.
        maxNum = maxCatLeve - startLe > 0 ? maxCatLeve - startLe : 1;

        if (!IsFirstOpen)
        {
            IsFirstOpen = true;
            ItenCount = ReadCatDate.getInstance().GetValue();
            ShopScoll.cellWidthSpace = 0;
            ShopScoll.cellWidth = TransRect.rect.width;
            // The row height is a fifth of the view minus 20, plus a 20 gap. That makes each row
            // pitch exactly height/5, so five rows fill the viewport.
            ShopScoll.cellHeight = TransRect.rect.height / 5 - 20;
            ShopScoll.cellHeightSpace = 20;
            ShopScoll.Init(ItenCount, 0);
        }
        else
        {
            ShopScoll.UpdateItem();
        }

        // For example, maxNum 5 gives index 2, and maxNum 2 gives 1. With 10 items the clamp caps
        // the index at 7, so the last three rows fill the view.
        int to = maxNum > 3 ? maxNum - 3 : maxNum-1;
        to = to > ItenCount-3 ? ItenCount - 3 : to;
        ShopScoll.setScrollTo(to);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
