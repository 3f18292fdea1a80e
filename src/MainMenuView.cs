/*
 * Loads the main menu prefab, registers sixteen controls by path and localizes the tap-anywhere
 * sprite. Controllers wire click handlers, or a press handler for the store button, and fetch
 * objects through thin wrappers around the shared path lookup. The Facebook-request blinker is
 * created lazily the first time it is asked for. CreateGUI must run before any handler or getter
 * method, because all of them depend on the registered paths.
 */
using System.Collections.Generic;

using UnityEngine;

public class MainMenuView : CommonView {

    private const string PREFAB_NAME = "Prefabs/GUI/MainMenu";

	private const string PANEL_NAME 			= "Camera/Anchor/Panel/";

	private const string BUTTON_PLAY 			= "Camera/Anchor/Panel/BtnPlay";
	private const string BUTTON_MULTIPLAYER 	= "Camera/Anchor/Panel/BtnMultiplayer";
	private const string BTN_STORE 				= "Camera/Anchor/Panel/StoreButton";
	private const string BTN_TROPHYROOM 		= "Camera/Anchor/Panel/TrophyRoomButton";
	private const string BTN_MISSION 			= "Camera/Anchor/Panel/DailyMissionButton";
	private const string BTN_REWARD 			= "Camera/Anchor/Panel/DailyRewardButton";
	private const string BTN_HOWTOPLAY 			= "Camera/Anchor/Panel/HowToPlayButton";
	
	private const string GO_TAPANYWHERE 		= "Camera/Anchor/Panel/TapAnywhere";
	private const string BTN_OPTIONS 			= "Camera/Anchor/Panel/OptionsButton";
	private const string GO_BACKGROUND			= "Camera/Anchor/Panel/Background";
	private const string BTN_FBREQUEST	 		= "Camera/Anchor/Panel/BtnFacebookRequest";

	private const string BGMSFXCONTAINER_NAME 	= "Camera/Anchor/Panel/BgmSfxContainer/";

	private const string BTN_SFX 		= "Camera/Anchor/Panel/BgmSfxContainer/SfxButton";
	private const string BTN_BGM 		= "Camera/Anchor/Panel/BgmSfxContainer/BgmButton";
	private const string BTN_ADD_BLOODPOINT = "Camera/Anchor/Panel/BgmSfxContainer/AddBloodPoint";
	private const string BTN_SET_TROPHY = "Camera/Anchor/Panel/BgmSfxContainer/SetToEnd"; 
	private const string BTN_VIBE 		= "Camera/Anchor/Panel/BgmSfxContainer/VibeButton"; 

	private GameObject mainMenuPanel;

	public MainMenuView() {

	}

	public override void CreateGUI() {
        // This local variable shadows the field of the same name; the field is filled only when
        // Initialize stores the panel.
        GameObject mainMenuPanel = LoadGUI(PREFAB_NAME);
		Initialize(mainMenuPanel);
	}

	/// <summary>
	/// Buttons must be registered before InitSpriteLocalization runs, because it fetches the
	/// tap-anywhere object with GetButton.
	/// </summary>
	protected override void Initialize(GameObject panel) {
		InitButtons(panel);
		InitSpriteLocalization();

		this.mainMenuPanel = panel;
	}
	
	protected void InitButtons(GameObject panel) {
		AddButton(BUTTON_PLAY, panel);
		AddButton(BUTTON_MULTIPLAYER, panel);
		AddButton(BTN_STORE, panel);
		AddButton(BTN_MISSION, panel);
		AddButton(BTN_REWARD, panel);
		
		AddButton(BTN_TROPHYROOM, panel);
		AddButton(GO_TAPANYWHERE, panel);
		AddButton(BTN_HOWTOPLAY, panel);
		AddButton(BTN_OPTIONS, panel);
		AddButton(GO_BACKGROUND, panel);

		// These five controls sit under BgmSfxContainer. Like every other control here, their
		// constants spell out the full path from the prefab root.
		AddButton(BTN_BGM, panel);
		AddButton(BTN_SFX, panel);
		AddButton(BTN_ADD_BLOODPOINT, panel);
		AddButton(BTN_SET_TROPHY, panel);
		AddButton(BTN_VIBE, panel);

		AddButton(BTN_FBREQUEST, panel);
	}
	
	protected void InitSpriteLocalization() { 
		// The one sprite is passed in a list to the list overload of StartLocalizingSprites,
		// instead of being registered with AddSprite.
		List<UISprite> spriteList = new List<UISprite>();
		
		spriteList.Add(GetButton(GO_TAPANYWHERE).GetComponent<UISprite>());

		StartLocalizingSprites(spriteList);
	}

	/// <summary>
	/// true activates the whole store button object and false deactivates it.
	/// </summary>
	public void SetStoreButtonActive(bool enable){
		GetStoreButton().SetActive(enable);
	}
	
	public void ShowStoreTapped(bool show) {
	}

	
	// EVENT HANDLERS //
	public void AddVibeBClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_VIBE, handler);
	}
	
	public void AddBGMClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_BGM, handler);
	}
	
	public void AddSFXClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_SFX, handler);
	}
	
	public void AddPlayClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_PLAY, handler);
	}
	
	public void AddMultiplayerClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_MULTIPLAYER, handler);
	}
	
	/// <summary>
	/// Unlike the other buttons, the store button takes a press delegate, which receives a bool for
	/// press and release instead of a single click callback.
	/// </summary>
	public void AddStorePressHandler(UIEventListener.BoolDelegate handler) {
        AddButtonPressHandler(BTN_STORE, handler);
	}

	public void AddRewardClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_REWARD, handler);
	}
	
	public void AddTrophyRoomButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_TROPHYROOM, handler);
	}
	
	public void AddOptionsButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_OPTIONS, handler);
	}
	
	public void AddHowToPlayButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_HOWTOPLAY, handler);
	}

	public void AddSetTrophytButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_SET_TROPHY, handler);
	}
	
	public void AddBloodPointButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_ADD_BLOODPOINT, handler);
	}
	
	public void AddFBRequestClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_FBREQUEST, handler);
	}
		
	public GameObject GetFBRequestButton() {
		return GetButton(BTN_FBREQUEST);
	}
	public GameObject GetVibeButton() {
		return GetButton(BTN_VIBE);
	}

	public GameObject GetStoreButton() {
		return GetButton(BTN_STORE);
	}
	
	public GameObject GetTrophyRoomButton() {
		return GetButton(BTN_TROPHYROOM);
	}
	
	/// <summary>
	/// Returns the root stored by Initialize, or null if CreateGUI has not run.
	/// </summary>
	public GameObject GetMainMenuPanel() {
		return this.mainMenuPanel;
	}

	public GameObject GetOptionsButton() {
		return GetButton(BTN_OPTIONS);
	}
	
	public GameObject GetTapAnywhereGO() {
		return GetButton(GO_TAPANYWHERE);
	}
	
	public GameObject GetBackgroundGO() {
		return GetButton(GO_BACKGROUND);
	}
	
	public GameObject GetBgmButtonGO() {
		return GetButton(BTN_BGM);
	}
	
	public GameObject GetSfxButtonGO() {
		return GetButton(BTN_SFX);
	}
	
	public GameObject GetAddBloodPoint() {
		return GetButton(BTN_ADD_BLOODPOINT);
	}
	public GameObject GetTrophyEnd() {
		return GetButton(BTN_SET_TROPHY);
	}

	/// <summary>
	/// Finds the SpriteMessage child of the Facebook request button and returns its
	/// BlinkingAnimation, adding and initializing one on the first call. Later calls find the added
	/// component and skip Initialize. If no child with that name exists, FindChild returns null and
	/// the call throws.
	/// </summary>
	public BlinkingAnimation GetFBAppRequestBlinkingAnimation() {
		BlinkingAnimation blinker = GetButton(BTN_FBREQUEST).transform.FindChild("SpriteMessage").GetComponent<BlinkingAnimation>();
		
		if(blinker == null) {
			blinker = GetButton(BTN_FBREQUEST).transform.FindChild("SpriteMessage").gameObject.AddComponent<BlinkingAnimation>() as BlinkingAnimation;
			blinker.Initialize();
		}		
		return blinker;
	}
}
