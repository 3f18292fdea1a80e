/*
 * Loads the trophy popup and registers its panel, continue button, reward group, four trophy
 * sprites, background and two sharing checkboxes by path. A controller can then fill in the trophy
 * and react to sharing choices. Checkbox handlers are subscribed directly onto each UICheckbox's
 * onStateChange event, so the same delegates must be passed to the remove method to unsubscribe.
 */
using UnityEngine;

public class TrophyPopupView : CommonView {
	
	private const string PREFAB_NAME 		= "Prefabs/Trophy/TrophyPopup";
	
	private const string GO_PANEL_NAME 		= "Camera/Anchor/Panel";
	private const string BUTTON_CONTINUE	= "Camera/Anchor/Panel/ContinueButton";
	
	private const string GO_TROPHY_REWARD = "Camera/Anchor/Panel/TrophyReward";
	private const string SPRITE_TROPHY_CONDITION	= "Camera/Anchor/Panel/TrophyReward/Condition";
	private const string SPRITE_TROPHY_REWARD 		= "Camera/Anchor/Panel/TrophyReward/BodyPartSprite";
	
	private const string SPRITE_TROPHY_NAME 		= "Camera/Anchor/Panel/TrophyReward/NameSprite";
	private const string SPRITE_TROPHY_DESC			= "Camera/Anchor/Panel/TrophyReward/DescriptionSprite";

	private const string CHECKBOX_SHARE 	= "Camera/Anchor/Panel/ShareCheckbox";
	private const string GO_BACKGROUND		= "Camera/Anchor/Panel/Background/sprite_Background";

	private const string CHECKBOX_SHARE_FB 		= "Camera/Anchor/Panel/FacebookCheckbox";
	private const string CHECKBOX_SHARE_TWITTER	= "Camera/Anchor/Panel/TwitterCheckbox";
	
	public GameObject TrophyPopUpGO;
	public TrophyPopupView() {
		
	}
	
	public override void CreateGUI() {
		TrophyPopUpGO = LoadGUI(PREFAB_NAME);		
		
		InitButtons(TrophyPopUpGO);
		InitLabels(TrophyPopUpGO);
		InitLocalization(TrophyPopUpGO);
	}
	
	private void InitButtons(GameObject parent) {
		AddButton(GO_PANEL_NAME, parent);
		AddButton(BUTTON_CONTINUE, parent);
		
		AddButton(GO_TROPHY_REWARD, parent);
		AddButton(SPRITE_TROPHY_REWARD, parent);
		AddButton(SPRITE_TROPHY_CONDITION, parent);
		AddButton(GO_BACKGROUND, parent);

		AddButton(SPRITE_TROPHY_DESC, parent);
		AddButton(SPRITE_TROPHY_NAME, parent);
		
		AddButton(CHECKBOX_SHARE_FB, parent);
		AddButton(CHECKBOX_SHARE_TWITTER, parent);
	}
	
	private void InitLabels(GameObject parent) {		
	}
	
	private void InitLocalization(GameObject parent) {		
	}
	
	// EVENTS //
	public void AddContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_CONTINUE, handler);
	}
	
	public void AddFacebookCheckboxHandler(UICheckbox.OnStateChange facebookHandler) {
		// This adds to a multicast event, so passing the same delegate twice makes it fire twice
		// on each state change.
		GetButton(CHECKBOX_SHARE_FB).GetComponent<UICheckbox>().onStateChange += facebookHandler;
	}
	
	public void AddTwitterCheckboxHandler(UICheckbox.OnStateChange twitterHandler) {
		GetButton(CHECKBOX_SHARE_TWITTER).GetComponent<UICheckbox>().onStateChange += twitterHandler;
	}

	/// <summary>
	/// Each -= removes only a matching subscription; removing a delegate that was never added
	/// leaves the event unchanged.
	/// </summary>
	public void RemoveTwitterAndFacebookCheckboxHandler(UICheckbox.OnStateChange twitterHandler, UICheckbox.OnStateChange facebookHandler) {
		GetButton(CHECKBOX_SHARE_FB).GetComponent<UICheckbox>().onStateChange -= facebookHandler;
		GetButton(CHECKBOX_SHARE_TWITTER).GetComponent<UICheckbox>().onStateChange -= twitterHandler;
	}

	public GameObject getTrophyPopupGO() {
		return TrophyPopUpGO;
	}

	// GETTERS //
	public UISprite getTrophyNameSprite() {
		// Each sprite getter calls GetComponent on every call without caching, and returns null if
		// the registered object has no UISprite.
		return GetButton(SPRITE_TROPHY_NAME).GetComponent<UISprite>();	
	}

	public UISprite getTrophyDescSprite() {
		return GetButton(SPRITE_TROPHY_DESC).GetComponent<UISprite>();	
	}

	private GameObject getTrophyRewardGO() {
		return GetButton(GO_TROPHY_REWARD);
	}

	public UISprite getTrophyConditionSprite() {
		return GetButton(SPRITE_TROPHY_CONDITION).GetComponent<UISprite>();
	}

	public UISprite getTrophyRewardSprite() {
		return GetButton(SPRITE_TROPHY_REWARD).GetComponent<UISprite>();
	}

	public UICheckbox getShareCheckbox() {
		// Unlike the getters around it, this looks up the checkbox with GetChildComponent relative
		// to GUIObject, because CHECKBOX_SHARE is never passed to AddButton.
		return this.GetChildComponent<UICheckbox>(CHECKBOX_SHARE, GUIObject);
	}

	public GameObject getFacebookCheckboxGO() {
		return GetButton(CHECKBOX_SHARE_FB);
	}

	public GameObject getTwitterCheckboxGO() {
		return GetButton(CHECKBOX_SHARE_TWITTER);
	}

	public GameObject getPanelGO() {
		return GetButton(GO_PANEL_NAME);
	}

	public GameObject getBackgroundGO() {
		return GetButton(GO_BACKGROUND);
	}
}
