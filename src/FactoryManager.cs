/*
 * Asset factories. FactoryManager.assetFactory loads UI sprites (UISprite/<name>), cat sprites
 * (CatSprite/<name>) from Resources, and instantiates effect prefabs (Effects/<name>).
 */
using UnityEngine;

public static class FactoryManager
{
    public static readonly AssetFactory assetFactory = new AssetFactory();
}

public class AssetFactory
{
    /// <summary>
    /// 获取UI精灵
    /// </summary>
    public Sprite AllUIspriteGet(string name)
    {
        return LoadUISprite(name);
    }

    public Sprite LoadUISprite(string name)
    {
        return Resources.Load<Sprite>("UISprite/" + name);
    }

    /// <summary>
    /// 获取猫的精灵
    /// </summary>
    public Sprite LoadCatSprite(string name)
    {
        return Resources.Load<Sprite>("CatSprite/" + name);
    }

    /// <summary>
    /// 生成特效
    /// </summary>
    public GameObject OtherGame(string name)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("Effects/" + name));
        go.name = name;
        return go;
    }
}
