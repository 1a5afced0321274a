using UnityEngine;
using UnityEngine.UI;

namespace GameFrameWork
{
    /// <summary>
    /// UI窗体类型。
    /// </summary>
    public class UIType
    {
        /// <summary>
        /// 是否清空“栈集合”中的数据。
        /// </summary>
        public bool IsClearStack;


        /// <summary>
        /// UI窗体类型。
        /// </summary>
        public UIFormType UIForms_Type;


        /// <summary>
        /// UI窗体显示类型。
        /// </summary>
        public UIFormShowMode UIForms_ShowMode;


        /// <summary>
        /// UI窗体透明度类型。
        /// </summary>
        public UIFormLucenyType UIForm_LucencyType;

        /// <summary>
        /// 是否通过esc返回上一界面
        /// </summary>
        public bool UI_IsCanBack;
    }
}
