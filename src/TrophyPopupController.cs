/*
 * Drives the trophy popup. Initialize builds a TrophyPopupView and caches its popup transform and
 * four sprites; callers then fill the sprites by name, set the share checkboxes, wire button and
 * checkbox handlers through the view, and animate the panel with the slide or fade helpers.
 * Destroy removes the button handlers before destroying the popup object and this component.
 */
using UnityEngine;

public class TrophyPopupController : BasicController
{
	private TrophyPopupView _trophyPopupView;

	private bool _isTransitioning; // true if the GUI pops in and out
	
	private Transform TrophyPopupGO_Trans;
	private UISprite Trophy_Sprite;
	private UISprite TrophyCondition_Sprite;
	private UISprite TrophyName_Sprite;
	private UISprite TrophyDesc_Sprite;

	public override void Initialize()
	{
		base.Initialize();
		InitializeView();
		InitCacheGUIComponents();
	}
	
	private void InitializeView()
	{
		_trophyPopupView = new TrophyPopupView();
		_trophyPopupView.CreateGUI();
	}

	private void InitCacheGUIComponents()
	{
		TrophyPopupGO_Trans = _trophyPopupView.getTrophyPopupGO().GetComponent<Transform>();		
		Trophy_Sprite = _trophyPopupView.getTrophyRewardSprite();
		TrophyCondition_Sprite = _trophyPopupView.getTrophyConditionSprite();
		TrophyName_Sprite = _trophyPopupView.getTrophyNameSprite();
		TrophyDesc_Sprite = _trophyPopupView.getTrophyDescSprite();

		_isTransitioning = false;
	}
	
	/// <summary>
	/// Sets checked state, the checkbox component and the button together, so a disabled social
	/// option is also unchecked and has both components disabled.
	/// </summary>
	public void setFacebookCheckboxEnabled(bool flag)
	{
		UICheckbox checkbox = _trophyPopupView.getFacebookCheckboxGO().GetComponent<UICheckbox>();
		checkbox.isChecked = flag;
		checkbox.enabled = flag;
		_trophyPopupView.getFacebookCheckboxGO().GetComponent<UIButton>().enabled = flag;
	}
	
	public void setTwitterCheckboxEnabled(bool flag)
	{
		UICheckbox checkbox = _trophyPopupView.getTwitterCheckboxGO().GetComponent<UICheckbox>();
		checkbox.isChecked = flag;
		checkbox.enabled = flag;
		_trophyPopupView.getTwitterCheckboxGO().GetComponent<UIButton>().enabled = flag;
	}

	public void AddContinueButtonClickHandlerHandler(UIEventListener.VoidDelegate handler)
	{
		_trophyPopupView.AddContinueButtonClickHandler(handler);
	}

	public void AddFacebookCheckboxHandler(UICheckbox.OnStateChange facebookHandler)
	{
		_trophyPopupView.AddFacebookCheckboxHandler(facebookHandler);
	}

	public void AddTwitterCheckboxHandler(UICheckbox.OnStateChange twitterHandler)
	{
		_trophyPopupView.AddTwitterCheckboxHandler(twitterHandler);
	}
	
	public void RemoveTwitterAndFacebookCheckboxHandler(UICheckbox.OnStateChange twitterHandler, 
													    UICheckbox.OnStateChange facebookHandler)
	{
		_trophyPopupView.RemoveTwitterAndFacebookCheckboxHandler(twitterHandler, facebookHandler);
	}

	public void AddShareCheckboxHandler(UICheckbox.OnStateChange onStateHandler)
	{
		// Subscribes directly on the view's share checkbox; pass the same delegate to
		// RemoveShareCheckboxHandler to detach it.
		_trophyPopupView.getShareCheckbox().onStateChange += onStateHandler;
	}

	public void RemoveShareCheckboxHandler(UICheckbox.OnStateChange onStateHandler)
	{
		_trophyPopupView.getShareCheckbox().onStateChange -= onStateHandler;
	}

	public void RemoveButtonHandlers()
	{
		_trophyPopupView.RemoveButtonHandlers();
	}
	
	/// <summary>
	/// MakePixelPerfect after each name change resizes the sprite to its new image.
	/// </summary>
	public void setCondition(string spriteName)
	{
		TrophyCondition_Sprite.spriteName = spriteName;
		TrophyCondition_Sprite.MakePixelPerfect();
	}

	public void setBodyPartSprite(string spriteName)
	{
		Trophy_Sprite.spriteName = spriteName;
        // Each call adds another image_aspectratio component with a size ratio of 1.3 to the
        // trophy sprite's object.
        Trophy_Sprite.gameObject.AddComponent<image_aspectratio>().size_ratio = 1.3f;
	}

	public void setNameSpriteName(string spriteName)
	{
		TrophyName_Sprite.spriteName = spriteName;
		TrophyName_Sprite.MakePixelPerfect();
	}

	public void setDescSpriteName(string spriteName)
	{
		TrophyDesc_Sprite.spriteName = spriteName;
		TrophyDesc_Sprite.MakePixelPerfect();
	}
			
	private void updateViewTransition()
	{
		if(_isTransitioning) // trigger only if transitioning
		{
			
		}
	}

	public override void UpdateState()
	{
		updateViewTransition();
	}

	public override void Destroy()
	{
		Debug.Log ("TrophyDestroy Destroy");
		RemoveButtonHandlers();

		// The popup object is destroyed only if it was cached; the component destroys itself last.
		if(TrophyPopupGO_Trans != null)
		{
			GameObject.Destroy(TrophyPopupGO_Trans.gameObject);
		}

		GameObject.Destroy(this);
	}

	/// <summary>
	/// Removes only the view's background object and leaves the rest of the popup in place.
	/// </summary>
	public void DestroyRedBackground()
	{
		if(_trophyPopupView.getBackgroundGO() != null)
		{
			GameObject.Destroy(_trophyPopupView.getBackgroundGO());
		}
	}
	
	public void setSlideAnimation(SlideType type, float time, bool slideIn, 
								  object classPtr, string callbackFcn)
	{
		// Slides the view's panel and passes the callback target and method name through; the
		// overload below passes null for both.
		SlideAnimation.setAnimation(_trophyPopupView.getPanelGO(), type, time, slideIn, 0, classPtr, callbackFcn);
	}

	public void setSlideAnimation(SlideType type, float time, bool slideIn)
	{
		setSlideAnimation(type, time, slideIn, null, null);
	}

	public void setFadeAnimation(FadeType type, float time, Color color, bool startImmediately=false)
	{
		// Unlike the slide helpers this takes no callback; startImmediately goes in as the first
		// argument and defaults to false.
		FadeAnimation.setAnimation(startImmediately, 
								   _trophyPopupView.getPanelGO(), type, time, color);
	}
}
