// Replacement of NGUI (UI library): UIAtlas. The atlases are blank placeholder art, so, like a placeholder
// object that grows the children asked of it, an atlas holds each sprite that is asked of it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
	}

	readonly Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

	public Sprite GetSprite(string name)
	{
		Sprite sprite;
		if (!mSprites.TryGetValue(name, out sprite))
		{
			sprite = new Sprite();
			mSprites[name] = sprite;
		}
		return sprite;
	}
}
