/*
 * Child lookups: GetTheChildComponent finds the descendant with the given name at any depth
 * (UnityEngineExtend.GetChildByName) and returns its component T, or null when either is missing.
 * Callable as GameTool.GetTheChildComponent<T>(obj, name) or obj.GetTheChildComponent<T>(name).
 */
using UnityEngine;

public static class GameTool
{
    public static T GetTheChildComponent<T>(this GameObject goParent, string childName) where T : Component
    {
        Transform searchTrans = UnityEngineExtend.GetChildByName(goParent.transform, childName);
        return searchTrans == null ? null : searchTrans.GetComponent<T>();
    }
}
