/*
 * Loads the slot reward popup and registers its continue button, reward image, panel and
 * background by path. A controller can then set the reward sprite and respond to the continue
 * button.
 */
using UnityEngine;

public class SlotPopupView : CommonView {
	
	private const string PREFAB_NAME = "Prefabs/Minigames/SlotMachine/SlotPopup";
	
	private const string GO_PANEL_NAME 		= "Camera/Anchor/Panel";
	
	private const string SLOT_REWARD = "Camera/Anchor/Panel/SlotReward";
	private const string BUTTON_CONTINUE	= "Camera/Anchor/Panel/ContinueButton";

	private const string SPRITE_IMAGE 		= "Camera/Anchor/Panel/SlotReward/BodyImage";
	private const string GO_BACKGROUND		= "Camera/Anchor/Panel/Background/sprite_Background";
	
	public GameObject SlotPopupGO;
	
	public SlotPopupView() {
		
	}
	
	public override void CreateGUI() {
		SlotPopupGO = LoadGUI(PREFAB_NAME);		
		
		InitButtons(SlotPopupGO);
		InitLabels(SlotPopupGO);
	}
	
	private void InitButtons(GameObject parent) {
		AddButton(BUTTON_CONTINUE, parent);
		// The reward image is registered like a button so that GetRewardImage can reach its
		// UISprite through the same path lookup.
		AddButton(SPRITE_IMAGE, parent);
		AddButton(GO_PANEL_NAME, parent);
		AddButton(GO_BACKGROUND, parent);
	}
	
	private void InitLabels(GameObject parent) {		
	}
	
	// EVENTS //
	public void AddContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_CONTINUE, handler);
	}

	/// <summary>
	/// Returns the root stored by CreateGUI, or null until it has run.
	/// </summary>
	public GameObject getSlotPopupGO() {
		return SlotPopupGO;
	}
		
	// GETTERS //
	public UISprite GetRewardImage(){
		// Returns null if the registered object has no UISprite component.
		return GetButton(SPRITE_IMAGE).GetComponent<UISprite>();
	}
	public GameObject GetPanelGO() {
		return GetButton(GO_PANEL_NAME);
	}
	public GameObject GetBackgroundGO() {
		return GetButton(GO_BACKGROUND);
	}
}
