/*
 * Supplies sprites from an inspector array, by index or by name, to an `Image` or `SpriteRenderer`
 * on the same object. Each component is fetched on first use and the name dictionary is built on
 * the first name lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// img和spriterender组件同步
/// </summary>
public class SpriteHelp : MonoBehaviour {

	public Sprite[] AllSprite;

	private Dictionary<string, Sprite> _spriteDic;

	[HideInInspector]
	public Image mImage;

	[HideInInspector]
	public SpriteRenderer mSpriteRenderer;


	public void SetImageSprite(int index)
	{
		if(mImage == null)
		{
			mImage = GetComponent<Image>();
		}
		mImage.sprite = GetSpriteById(index);
	}

	public void SetSpriteRenderer(int index)
	{
		if(mSpriteRenderer == null)
		{
			mSpriteRenderer = GetComponent<SpriteRenderer>();
		}
		mSpriteRenderer.sprite = GetSpriteById(index);
	}



	public void SetImageSprite(string spriteName)
	{
		if(mImage == null)
		{
			mImage = GetComponent<Image>();
		}
		mImage.sprite = GetSpriteByName(spriteName);
	}

	public void SetSpriteRenderer(string spriteName)
	{
		if(mSpriteRenderer == null)
		{
			mSpriteRenderer = GetComponent<SpriteRenderer>();
		}
		mSpriteRenderer.sprite = GetSpriteByName(spriteName);
	}

	public Sprite GetSpriteById(int id)
	{
		// Out-of-range ids fall back to the first sprite. With 3 sprites, id 5 returns
		// `AllSprite[0]`, and an empty array throws.
		if(id < 0 || id >= AllSprite.Length)
		{
			return AllSprite[0];
		}
		else
		{
			return AllSprite[id];
		}
	}

	public Sprite GetSpriteByName(string spriteName)
	{
		if(_spriteDic == null)
		{
			_spriteDic = new Dictionary<string, Sprite>();
			// Built once, so later changes to `AllSprite` are not seen. With duplicate names the
			// last sprite wins.
			foreach(var sprite in AllSprite)
			{
				_spriteDic[sprite.name] = sprite;
			}
		}
		if(_spriteDic.ContainsKey(spriteName))
		{
			return _spriteDic[spriteName];
		}
		// Unknown names give null, which clears the target's sprite.
		return null;
	}

}
