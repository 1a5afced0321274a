/*
 * Shows and hides the UI forms. The first GetInstance creates the canvas from its prefab (the UI
 * camera tagged _TagUICamera and one node per layer) and reads the UI form table. ShowUIForms
 * loads a form the first time, at once (its Awake has run when the call returns), under the
 * canvas node named by the layer, keeps it, and calls its Display on every call; CloseUIForms
 * hides it. Each call brings the form to the front of its layer (last among its siblings), so a
 * form shown over an open one is drawn above it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameFrameWork
{
    public class UIManager
    {
        private const string CANVAS_PATH = "UIPrefabs/Canvas";
        private const string UIFORMS_CONFIG = "UIFormsConfigInfo";

        private static UIManager _Instance;
        //UI根节点
        private Transform _TraCanvas;
        //窗体名称 -> 预设路径
        private Dictionary<string, string> _DicFormsPaths;
        //已加载的窗体
        private Dictionary<string, BaseUIForm> _DicAllUIForms = new Dictionary<string, BaseUIForm>();

        public static UIManager GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new UIManager();
            }
            return _Instance;
        }

        private UIManager()
        {
            GameObject canvas = Object.Instantiate(Resources.Load<GameObject>(CANVAS_PATH));
            canvas.name = "Canvas";
            Object.DontDestroyOnLoad(canvas);
            _TraCanvas = canvas.transform;
            _DicFormsPaths = new ConfigManagerByJson(UIFORMS_CONFIG).dataStr;
        }

        /// <summary>
        /// 显示窗体（第一次时加载）
        /// </summary>
        /// <param name="uiFormName">窗体名称</param>
        /// <param name="layerName">层级节点名称，如 uilayer_1</param>
        public void ShowUIForms(string uiFormName, string layerName)
        {
            if (string.IsNullOrEmpty(uiFormName)) { return; }
            BaseUIForm baseUIForm;
            if (!_DicAllUIForms.TryGetValue(uiFormName, out baseUIForm) || !baseUIForm)
            {
                baseUIForm = LoadUIForm(uiFormName, layerName);
                if (baseUIForm == null) { return; }
            }
            baseUIForm.transform.SetAsLastSibling();
            baseUIForm.Display();
        }

        /// <summary>
        /// 关闭（隐藏）窗体
        /// </summary>
        public void CloseUIForms(string uiFormName)
        {
            BaseUIForm baseUIForm;
            if (!string.IsNullOrEmpty(uiFormName) && _DicAllUIForms.TryGetValue(uiFormName, out baseUIForm) && baseUIForm)
            {
                baseUIForm.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 加载窗体预设到层级节点下
        /// </summary>
        private BaseUIForm LoadUIForm(string uiFormName, string layerName)
        {
            string path;
            if (!_DicFormsPaths.TryGetValue(uiFormName, out path))
            {
                Debug.LogError("UIManager: no path for UI form " + uiFormName + " in " + UIFORMS_CONFIG);
                return null;
            }
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("UIManager: UI form prefab not found: " + path);
                return null;
            }
            Transform layer = _TraCanvas.GetChildByName(layerName);
            GameObject form = layer.gameObject.CreateLocalChild(prefab);
            form.name = uiFormName;
            BaseUIForm baseUIForm = form.GetComponent<BaseUIForm>();
            if (baseUIForm == null)
            {
                Debug.LogError("UIManager: " + path + " has no BaseUIForm");
                return null;
            }
            _DicAllUIForms[uiFormName] = baseUIForm;
            return baseUIForm;
        }
    }
}
