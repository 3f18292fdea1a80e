/*
 * Hands out one lazily created shared instance whose only service is reporting the device's system
 * language.
 */
using UnityEngine;

public class static_deviceLanguageGetter : MonoBehaviour {

	private bool _isInitialized = false;
	
	//singleton
	
	private static static_deviceLanguageGetter instance = null;
	public static static_deviceLanguageGetter getInstance
	{
		get
		{
			if(instance==null)
			{
				instance = new static_deviceLanguageGetter();
				instance.Initialize();
			}
			return instance;
		}
	}
	
	private void Initialize()
	{
		if (_isInitialized)
			return;
		_isInitialized = true;
	}

	public string GetLanguage()
	{
		// Gives the SystemLanguage enum member's name, such as "English", not a two-letter
		// language code.
		return Application.systemLanguage.ToString();
	}
}
