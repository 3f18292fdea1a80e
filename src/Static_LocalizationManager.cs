/*
 * Keeps the game's locale and gives the Japanese versions of sprites. The locale is the device
 * language (Application.systemLanguage's name, as PlayerDataController.setLocale stores it) until
 * Initialize sets it. In Japanese a sprite's Japanese version is the sprite of the same name with
 * "_JP" added, the rule the game's own code uses (EndingState, loading_controller,
 * PopupMessageController); in any other language the sprites are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class Static_LocalizationManager
{
	private const string JP_POSTFIX = "_JP";

	private static Static_LocalizationManager _instance = null;
	public static Static_LocalizationManager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Static_LocalizationManager();
			}
			return _instance;
		}
	}

	private string _locale;

	public void Initialize(string locale)
	{
		_locale = locale;
	}

	public bool isJapaneseLanguage()
	{
		string locale = (_locale != null) ? _locale : Application.systemLanguage.ToString();
		return locale == LocaleType.Japanese.ToString();
	}

	public void setSpriteNameToJPVersion(UISprite sprite)
	{
		// A sprite without a name, or already switched, keeps its name, so localizing a view twice
		// does no harm.
		if (isJapaneseLanguage() && sprite != null && !string.IsNullOrEmpty(sprite.spriteName)
		    && !sprite.spriteName.EndsWith(JP_POSTFIX))
		{
			sprite.spriteName = sprite.spriteName + JP_POSTFIX;
		}
	}

	public void setListSpritesNameToJPVersion(List<UISprite> sprites)
	{
		foreach (UISprite sprite in sprites)
		{
			setSpriteNameToJPVersion(sprite);
		}
	}

	public void setDictionarySpritesNameToJPVersion(Dictionary<string, UISprite> sprites)
	{
		foreach (UISprite sprite in sprites.Values)
		{
			setSpriteNameToJPVersion(sprite);
		}
	}
}
