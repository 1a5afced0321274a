/*
 * Groups static helpers and extension methods for Unity scenes and UI. They cover timing with one
 * shared stopwatch, creating children reset to their parent's local origin, finding descendants by
 * name with typed component getters built on that search, showing, hiding and destroying children
 * in bulk, and removing listeners from UI controls. Most getters that take a name go through
 * GetChildByName and return null when no descendant matches or the match lacks the component.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

/// <summary>
/// Unity引擎扩展
/// </summary>
public static class UnityEngineExtend
{ 
    /// <summary>
    /// StartWatch and StopWatch share this field, so only one measurement can run at a time; a new
    /// StartWatch replaces any running one.
    /// </summary>
    private static Stopwatch sw;
    /// <summary>
    /// 开始一个性能监控
    /// </summary>
    public static void StartWatch(string msg)
    {
        sw = new Stopwatch();
        sw.Start();
    }
    /// <summary>
    /// 结束性能监控
    /// </summary>
    public static string StopWatch()
    {
        // Must follow StartWatch: the field is cleared below, so a second StopWatch without a new
        // start has no stopwatch to stop.
        sw.Stop();
        // Whole milliseconds as text; 1234.7 ms elapsed reads "1234".
        string ms = sw.ElapsedMilliseconds.ToString();
        sw = null;
        return ms;
    }
    public static GameObject CreateLocalChild(this GameObject o, GameObject prefab)
    {
        GameObject created = null;
        if (prefab != null)
        {
            created = GameObject.Instantiate(prefab);
            // Instantiate appends "(Clone)" to the name; copying the prefab's name keeps later
            // lookups by name working.
            created.name = prefab.name;
            _SetDefaultTransform(created, o.transform);
        }
        return created;
    }

    public static GameObject CreateLocalEmptyChild(this GameObject o, string name)
    {
        GameObject obj = new GameObject(name);
        // Under a UI parent, the child gets its own RectTransform, placed at the anchor with zero
        // size, so layout code can treat it as UI.
        if (o.GetComponent<RectTransform>() != null)
        {
            RectTransform rectTrans = obj.AddComponent<RectTransform>();
            rectTrans.anchoredPosition3D = Vector3.zero;
            rectTrans.sizeDelta = new Vector2(0, 0);
        }
        _SetDefaultTransform(obj, o.transform);
        return obj;
    }

    public static GameObject CreateLocalChildLoad(this GameObject o, string childPath)
    {
        var prefab = Resources.Load<GameObject>(childPath);
        GameObject child = null;
        if (prefab == null)
        {
            // When no prefab exists at that path, an empty child is created and named after the
            // last path segment: "UI/Panels/Shop" becomes "Shop".
            var pathParts = childPath.Split(Convert.ToChar("/"));
            child = CreateLocalEmptyChild(o, pathParts[pathParts.Length - 1]);
        }
        else
        {
            child = CreateLocalChild(o, prefab);
        }

        return child;
    }
    public static RectTransform GetRectTransform(this GameObject obj)
    {
        return obj.GetComponent<RectTransform>();
    }

    public static Transform[] GetTransforms(this GameObject obj)
    {
        return obj.GetComponents<Transform>();
    }
    
    /// <summary>
    /// isLocal picks the parent-relative position over the world one.
    /// </summary>
    public static float GetPosX(this Transform tran, bool isLocal)
    {
        if (isLocal)
        {
            return tran.localPosition.x;
        }
        else
        {
            return tran.position.x;
        }
    }
    public static float GetPosY(this Transform tran,bool isLocal)
    {
        if (isLocal)
        {
            return tran.localPosition.y;
        }
        else
        {
            return tran.position.y;
        }
    }
    public static float GetPosZ(this Transform tran, bool isLocal)
    {
        if (isLocal)
        {
            return tran.localPosition.z;
        }
        else
        {
            return tran.position.z;
        }
    }
    private static void _SetDefaultTransform(GameObject obj, Transform parent)
    {
        // SetParent keeps the world pose by default, so the local values are reset afterwards to
        // put the child at the parent's origin with no rotation and unit scale.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
    }

    public static void ClearAllChild(this GameObject o)
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed and every index
        // stays valid during the loop; deactivating first hides the children immediately.
        for (int i = 0; i < o.transform.childCount; i++)
        {
            Transform childTransform = o.transform.GetChild(i);
            if (childTransform == null) continue;

            childTransform.gameObject.SetActive(false);
            GameObject.Destroy(childTransform.gameObject);
        }
    }

    public static void HideAllChild(this GameObject o)
    {
        HideAllChild(o.transform);
    }

    public static void HideAllChild(this Transform o)
    {
        // Covers direct children only; grandchildren keep their own active state, though they stop
        // showing while their parent is hidden.
        for (int i = 0; i < o.childCount; i++)
        {
            o.GetChild(i).gameObject.SetActive(false);
        }
    }

    public static void ShowAllChild(this GameObject o)
    {
        ShowAllChild(o.transform);
    }

    public static void ShowAllChild(this Transform o)
    {
        for (int i = 0; i < o.childCount; i++)
        {
            o.GetChild(i).gameObject.SetActive(true);
        }
    }
    public static void SetChildActive(this Transform o, string childName, bool active)
    {
         // Requires a descendant with that name to exist.
         GetChildByName(o.transform,childName).gameObject.SetActive(active);
    }

    public static Text GetText(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<Text>();
        }
        return null;
    }

    public static Transform GetTransform(this GameObject o, string name)
    {
        return GetChildByName(o.transform,name);
    }

    public static GameObject GetGameObject(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.gameObject;
        }
        return null;
    }


    public static Image GetImage(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<Image>();
        }
        return null;
    }

    public static SpriteRenderer GetSpriteRender(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<SpriteRenderer>();
        }
        return null;
    }

    public static RawImage GetRawImage(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<RawImage>();
        }
        return null;
    }

    public static Button GetButton(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<Button>();
        }
        return null;
    }

    public static CanvasGroup GetCanvasGroup(this GameObject o)
    {
        return o.GetComponent<CanvasGroup>();
    }

    public static LayoutElement GetLayoutElement(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<LayoutElement>();
        }
        return null;
    }

    public static ScrollRect GetScrollRect(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform,name);
        // A named descendant takes priority, and the object's own ScrollRect is used only when no
        // descendant matches; a match without a ScrollRect returns null rather than falling back.
        var self = o.gameObject.GetComponent<ScrollRect>();
        if (result != null)
        {
            return result.GetComponent<ScrollRect>();
        }
        if (self != null)
        {
            return self;
        }
        return null;
    }
    public static void RemoveToggleClick(this GameObject go)
    {
        var tog = go.transform.GetComponent<Toggle>();
        if (tog == null) return;
        // RemoveAllListeners clears only listeners added from script; listeners assigned in the
        // Inspector stay.
        tog.onValueChanged.RemoveAllListeners();
    }

    public static Slider GetSlider(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<Slider>();
        }
        return null;
    }

    public static Toggle GetToggle(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<Toggle>();
        }
        return null;
    }


    public static InputField GetInputField(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<InputField>();
        }
        return null;
    }

    public static void RemoveInputFieldEvent(this GameObject o)
    {
        // A null object, or one without an InputField, is ignored; both value-change and end-edit
        // listeners are removed.
        if (o != null)
        {
            var Input = o.transform.GetComponent<InputField>();
            if (Input != null)
            {
                Input.onValueChanged.RemoveAllListeners();
                Input.onEndEdit.RemoveAllListeners();
            }
        }
    }
    public static float GetPreferredWidth(this GameObject go)
    {
        var txt = go.transform.GetComponent<Text>();
        if (txt == null)
        {
            // With no Text component, the width reported is zero rather than an error.
            return 0f;
        }
        return txt.preferredWidth;
    }
    public static float GetPreferredHeight(this GameObject go)
    {
        var txt = go.transform.GetComponent<Text>();
        if (txt == null)
        {
            return 0f;
        }
        return txt.preferredHeight;
    }

    public static Animator GetAnimator(this GameObject go)
    {
        // Searches depth-first over the object and its descendants; components on inactive objects
        // are skipped.
        return go.GetComponentInChildren<Animator>();
    }

    public static Dropdown GetDropdown(this GameObject o, string name)
    {
        var result = GetChildByName(o.transform, name);
        if (result != null)
        {
            return result.GetComponent<Dropdown>();
        }
        return null;
    }

    public static void RemoveDropdownEvent(this GameObject o)
    {
        if (o != null)
        {
            var dropdown = o.transform.GetComponent<Dropdown>();
            if (dropdown != null)
            {
                dropdown.onValueChanged.RemoveAllListeners();
            }
        }
    }

    public static Transform GetChildByName(this Transform transform, string boneName)
    {
        // Find checks direct children, or a slash-separated path, before recursing; the starting
        // transform itself is never matched.
        Transform bone = transform.Find(boneName);
        if (bone == null)
        {
            // Searches depth-first in child order, trying each level's direct children before
            // going deeper in that subtree. If child A has X three levels down and child B has X
            // directly under it, the deeper X under A is returned.
            foreach (Transform child in transform)
            {
                bone = GetChildByName(child, boneName);
                if (bone != null)
                {
                    return bone;
                }
            }
        }
        return bone;
    }
    public static List<Transform> GetAllChild(Transform transform)
    {
        List<Transform> childTransforList = new List<Transform>();
        // GetComponentsInChildren includes the starting transform and, by default, only active
        // objects.
        childTransforList.AddRange(transform.GetComponentsInChildren<Transform>());
        return childTransforList;
    }
}
