/*
 * The kinds held by UIType: where a form sits (fixed or pop-up), how it is shown, and how
 * transparent it is.
 */
namespace GameFrameWork
{
    /// <summary>
    /// UI窗体位置类型
    /// </summary>
    public enum UIFormType
    {
        Fixed,  //固定窗体
        PopUp   //弹出窗体
    }

    /// <summary>
    /// UI窗体显示类型
    /// </summary>
    public enum UIFormShowMode
    {
        Normal  //普通
    }

    /// <summary>
    /// UI窗体透明度类型
    /// </summary>
    public enum UIFormLucenyType
    {
        Lucency //完全透明，不能穿透
    }
}
