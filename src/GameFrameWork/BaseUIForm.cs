/*
 * Base of every UI form (panel). Awake of each panel fills CurrentUIType; UIManager calls Display
 * each time the form is shown, and Display shows the form by activating its GameObject.
 */
using UnityEngine;

namespace GameFrameWork
{
    public class BaseUIForm : MonoBehaviour
    {
        private UIType _CurrentUIType = new UIType();

        /// <summary>
        /// 当前UI窗体类型
        /// </summary>
        public UIType CurrentUIType
        {
            get { return _CurrentUIType; }
            set { _CurrentUIType = value; }
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public virtual void Display()
        {
            this.gameObject.SetActive(true);
        }
    }
}
