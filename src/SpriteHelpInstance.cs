/*
 * Lazily instantiates the GunSpriteHelp prefab from Resources as a child of this object, then
 * looks gun sprites up by name through its `SpriteHelp`.
 */
using UnityEngine;
/// <summary>
/// 枪支图标获取
/// </summary>
public class SpriteHelpInstance : BaseMonoInstance<SpriteHelpInstance> 
{
    public SpriteHelp GunSpriteHelp;
    public Sprite GetGunSprite(string spriteName)
    {
        if (!GunSpriteHelp)
        {
            GunSpriteHelp = UnityEngineExtend.CreateLocalChild(this.gameObject,Resources.Load<GameObject>("Prefabs/GunSpriteHelp")).GetComponent<SpriteHelp>();
            
        }
        return GunSpriteHelp.GetSpriteByName(spriteName);
    }
}
