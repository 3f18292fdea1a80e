/*
 * Loads the instructions GUI prefab, registers its confirm button, checkbox, panel and image under
 * their hierarchy paths, and starts localizing two of the sprites. Controllers then attach a click
 * handler to the confirm button and read the checkbox or panel through getters. Every getter looks
 * objects up by the same path strings, so CreateGUI must run first.
 */
using UnityEngine;

public class InstructionView : CommonView {

	private const string PREFAB_NAME = "Prefabs/GUI/InstructionsGUI";

	private const string PANEL_NAME				= "Camera/Anchor/Panel";

	private const string BUTTON_I_UNDERSTAND 	= "Camera/Anchor/Panel/IUnderstandButton";
	private const string CHECKBOX_NEVER_SHOW 	= "Camera/Anchor/Panel/NeverShowCheckbox";
	private const string SPRITE_INSTRUCTIONS	= "Camera/Anchor/Panel/InstructionsSprite";

	public GameObject InstructionsGO;

	public InstructionView() {
	}

	public override void CreateGUI() {
		InstructionsGO = LoadGUI(PREFAB_NAME);
		InitComponents(InstructionsGO);
		InitLocalization(InstructionsGO);
	}

	private void InitComponents(GameObject parent) {
		AddButton(BUTTON_I_UNDERSTAND, parent);
		AddButton(CHECKBOX_NEVER_SHOW, parent);
		AddButton(PANEL_NAME, parent);
		AddButton(SPRITE_INSTRUCTIONS, parent);
	}

	private void InitLocalization(GameObject parent) {
		// The button's sprite sits on a child, so it is found with GetComponentInChildren, while
		// the instructions image carries its UISprite directly.
		startLocalizingSprite(GetButton(BUTTON_I_UNDERSTAND).GetComponentInChildren<UISprite>());
		startLocalizingSprite(GetButton(SPRITE_INSTRUCTIONS).GetComponent<UISprite>());
	}

	// EVENT HANDLERS //
	public void AddIUnderstandButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_I_UNDERSTAND, handler);
	}

	// GETTERS //
	public UICheckbox getNeverShowCheckbox() {
		return GetButton(CHECKBOX_NEVER_SHOW).GetComponent<UICheckbox>();
	}

	public GameObject getPanelGO() {
		return GetButton(PANEL_NAME);
	}
}
