/*
 * Manages the background behind the intro screens. The first Initialize builds an
 * IntroBackgroundView, caches its loading object, background object and sprite, and sets the view
 * camera's clear mode. Callers then fade the view's panel, recolour or swap the background sprite,
 * or toggle the background and loading objects; Destroy removes the view along with this
 * component.
 */
using UnityEngine;

public class IntroBackgroundController : BasicController 
{
	private IntroBackgroundView m_introBackgroundView;
	
	private bool _isInitialized = false;

	private GameObject _loadingGO;
	private GameObject _backgroundGO;
	private UISprite _backgroundSprite;

    public override void Initialize()
	{
		if(!_isInitialized)
		{
			base.Initialize();
			InitView();
			InitCacheComponents();
			_isInitialized = true;

			// Coming from the intro, the camera at first clears nothing, so the previous image
			// stays on screen; BackgroundEnable switches it to a solid colour and shows the sprite
			// 0.1 seconds later.
			if(static_loading_timing.instance.fromIntro == true)
			{
				m_introBackgroundView.IntroBackgroundGO.GetComponentInChildren<Camera>().clearFlags = CameraClearFlags.Nothing;
			}
			else
			{
				m_introBackgroundView.IntroBackgroundGO.GetComponentInChildren<Camera>().clearFlags = CameraClearFlags.SolidColor;
			}
			
			Invoke("BackgroundEnable",0.1f);
		}
	}

	public void BackgroundEnable()
	{
		m_introBackgroundView.IntroBackgroundGO.GetComponentInChildren<Camera>().clearFlags = CameraClearFlags.SolidColor;
		m_introBackgroundView.getBackgroundGO().GetComponent<UISprite>().enabled = true;
		// Clears the shared flag so later initializations take the solid-colour path.
		static_loading_timing.instance.fromIntro = false;
	}
	
	public GameObject GetBackgroundView()
	{
		return m_introBackgroundView.IntroBackgroundGO;
	}
	
	private void InitView()
	{
		m_introBackgroundView = new IntroBackgroundView();
		m_introBackgroundView.CreateGUI();
	}

	private void InitCacheComponents()
	{
		_loadingGO = m_introBackgroundView.getLoadingGO();
		_backgroundGO = m_introBackgroundView.getBackgroundGO();
		_backgroundSprite = _backgroundGO.GetComponent<UISprite>();
	}

	public UISprite getBackgroundSprite()
	{
		return _backgroundSprite;
	}

	public void setFadeAnimation(FadeType type, float time, object classPtr, string callbackFunction)
	{
		// Reuses the panel's FadeAnimation or adds one, then re-initializes and starts it; the
		// callback is attached only when both target and method name are non-null.
		FadeAnimation fadeAnim = m_introBackgroundView.getPanelGO().GetComponent<FadeAnimation>();
		if(fadeAnim == null)
		{
			fadeAnim = m_introBackgroundView.getPanelGO().AddComponent<FadeAnimation>();
		}
		fadeAnim.Initialize();
		fadeAnim.setValues(type, time);
		fadeAnim.StartAnimation(true, 0);

		if(classPtr!=null&&callbackFunction!=null)
		{
			fadeAnim.addCallBack(classPtr, callbackFunction, null, true);
		}
	}

	public void setFadeAnimation(FadeType type, float time)
	{
		setFadeAnimation(type, time, null, null);
	}

	public void setBackgroundColor(Color color)
	{
		_backgroundSprite.color = color;
	}

	public void setBackgroundSpriteToCommonRed()
	{
		// Activates the background and hides the loading object before swapping the sprite.
		if(!_backgroundGO.activeSelf)	_backgroundGO.SetActive(true);
		if(_loadingGO.activeSelf) _loadingGO.SetActive(false);

		_backgroundSprite.spriteName = "c_BG_red";
	}
	
	public void setBackgroundSpriteToWhite()
	{
		if(!_backgroundGO.activeSelf)	_backgroundGO.SetActive(true);
		if(_loadingGO.activeSelf) _loadingGO.SetActive(false);

		_backgroundSprite.spriteName = "c_BG_white";
	}

	public void setIntroBackgroundActive(bool flag)
	{
		if(_backgroundGO) _backgroundGO.SetActive(flag);
		if(_loadingGO) 	_loadingGO.SetActive(flag);
	}
	
	public override void Destroy()
	{
		GameObject.Destroy(m_introBackgroundView.IntroBackgroundGO);
		GameObject.Destroy(this);
	}
}
