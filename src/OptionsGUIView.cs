/*
 * Loads the options prefab and exposes its controls by hierarchy path. CreateGUI loads the prefab
 * through LoadGUI, registers every path constant with AddButton and starts sprite localization.
 * Each getter and listener method then finds its object through GetButton with the same constant,
 * so the constants must match the prefab hierarchy and CreateGUI must run first. The social
 * buttons swap the sprite name on their Background child, and the UI list used for animations
 * comes from a GameObjectList component on the prefab root.
 */
using UnityEngine;
using System.Collections.Generic;



public class OptionsGUIView : CommonView {

	private const string PREFAB_NAME = "Prefabs/GUI/OptionsGUI";
	private const string OPTIONS_PANEL = "Camera/Anchor/Options";
	private const string BUTTON_FACEBOOK = "Camera/Anchor/Options/FacebookButton";
	private const string BUTTON_TWITTER = "Camera/Anchor/Options/TwitterButton";
	private const string BUTTON_BACK = "Camera/Anchor/Options/BackButton";
	private const string BUTTON_RESET_DATA = "Camera/Anchor/Options/ResetDataButton";
	private const string GO_SLIDER = "Camera/Anchor/Options/TiltControl/TiltSlider";
	private const string GO_TILT_BG = "Camera/Anchor/Options/TiltControl/TiltBG";
	private const string GO_BACKGROUND = "Camera/Anchor/Options/BG";
	/// <summary>
	/// Sprite names used on the social buttons' Background child; setFacebookConnected and
	/// setTwitterConnected each choose between one pair.
	/// </summary>
	private const string FB_SPRITE_CONNECTED = "o_sns_facebook_1";
	private const string FB_SPRITE_DISCONNECTED = "o_sns_facebook_2";
	private const string TWTR_SPRITE_CONNECTED = "o_sns_twitter_2";
	private const string TWTR_SPRITE_DISCONNECTED = "o_sns_twitter_1";

	public GameObject optionsGUI;
	private delegate void OnValueChange(float val);


	public override void CreateGUI()
	{
		optionsGUI = LoadGUI(PREFAB_NAME);
		
		InitButtons(optionsGUI);
		InitLabels(optionsGUI);

		InitSpriteLocalization ();
	}
	                                                                                                          
	/// <summary>
	/// Registers all eight paths, including the slider, panel and background objects that are not
	/// buttons, so GetButton can return any of them later.
	/// </summary>
	void InitButtons(GameObject parent)
	{
		AddButton(GO_SLIDER, 					 parent);
		AddButton(BUTTON_FACEBOOK,  			 parent);
		AddButton(BUTTON_TWITTER,   			 parent);
		AddButton(BUTTON_BACK,	    			 parent);
		AddButton(GO_BACKGROUND,     			 parent);
		AddButton(OPTIONS_PANEL,    			 parent);
		AddButton(GO_TILT_BG, 					 parent);
		AddButton(BUTTON_RESET_DATA, 			 parent);
	}

	protected void InitSpriteLocalization()
	{
		List<UISprite> spritesList = new List<UISprite>();

		// Only the tilt background and the reset button's sprite are localized. The reset button
		// uses GetComponentInChildren, which returns the first UISprite found on the object or
		// below it.
		spritesList.Add (GetButton (GO_TILT_BG).GetComponent<UISprite> ());
		spritesList.Add(GetButton(BUTTON_RESET_DATA).GetComponentInChildren<UISprite>());

		StartLocalizingSprites(spritesList);
	}

	void InitLabels(GameObject parent)
	{
	}

	public GameObject getSliderGO(){
		return GetButton(GO_SLIDER);
	}

	public UISlider getSliderComponent(){
		return GetButton(GO_SLIDER).GetComponent<UISlider>();
	}

	public GameObject getFacebookButton(){
		return GetButton(BUTTON_FACEBOOK);
	}

	public GameObject getTwitterButton(){
		return GetButton(BUTTON_TWITTER);
	}

	public GameObject getResetDataButtonGO()
	{
		return GetButton(BUTTON_RESET_DATA);
	}

	public UISprite getFacebookButtonBackground(){
		GameObject fbButton = getFacebookButton ();
		// FindChild returns null when there is no child named Background, and GetComponent on that
		// null then throws a NullReferenceException.
		return fbButton.transform.FindChild ("Background").GetComponent <UISprite>();
	}

	public UISprite getTwitterButtonBackground(){
		GameObject t = getTwitterButton ();
		return t.transform.FindChild ("Background").GetComponent <UISprite>();
	}

	public void setFacebookConnected(bool connected){
		if(connected){
			getFacebookButtonBackground().spriteName = FB_SPRITE_DISCONNECTED;
		}else{
			getFacebookButtonBackground().spriteName = FB_SPRITE_CONNECTED;
		}
	}

	public void setTwitterConnected(bool connected){
		if(connected){
			getTwitterButtonBackground().spriteName = TWTR_SPRITE_DISCONNECTED;
		}else{
			getTwitterButtonBackground().spriteName = TWTR_SPRITE_CONNECTED;
		}
	}

	public GameObject getBackButton(){
		return GetButton (BUTTON_BACK);
	}

	public GameObject getBackgroundGO(){
		return GetButton (GO_BACKGROUND);
	}

	public void addSliderListener(UISlider.OnValueChange function){
		UISlider slider = GetButton(GO_SLIDER).GetComponent<UISlider>();
		// Uses standard delegate += and -=: adding the same method twice makes it run twice per
		// change, and each removal drops one copy.
		slider.onValueChange += function;
	}

	public void removeSliderListener(UISlider.OnValueChange function){
		UISlider slider = GetButton(GO_SLIDER).GetComponent<UISlider>();
		slider.onValueChange -= function;
	}

	public void addFacebookButtonListener(UIEventListener.VoidDelegate handler){
		// The click handler is registered under the same path constant that InitButtons passed to
		// AddButton.
		AddButtonClickHandler(BUTTON_FACEBOOK, handler);
	}  
	
	public void removeFacebookButtonListener(UIEventListener.VoidDelegate handler){
		RemoveButtonClickHandler(BUTTON_FACEBOOK, handler);
	}

	public void addTwitterButtonListener(UIEventListener.VoidDelegate handler){
		AddButtonClickHandler(BUTTON_TWITTER, handler);
	} 
	
	public void removeTwitterButtonListener(UIEventListener.VoidDelegate handler){
		RemoveButtonClickHandler(BUTTON_TWITTER, handler);
	}

	public void addBackButtonListener(UIEventListener.VoidDelegate handler){
		AddButtonClickHandler(BUTTON_BACK, handler);
	}

	public void removeBackButtonListener(UIEventListener.VoidDelegate handler){
		RemoveButtonClickHandler(BUTTON_BACK, handler);
	}

	public void addResetDataButtonListener(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BUTTON_RESET_DATA, handler);
	}

	public void removeResetDataButtonListener(UIEventListener.VoidDelegate handler)
	{
		RemoveButtonClickHandler(BUTTON_RESET_DATA, handler);
	}

	public GameObject getPanelGO(){
		return GetButton (OPTIONS_PANEL);
	}

	public List<GameObject> getUIList(){
		// Needs a GameObjectList component on the loaded root; the controller caches this list for
		// its staggered slide-in.
		return optionsGUI.GetComponent<GameObjectList>().List;
	}
}
