/*
 * Loads the pause menu prefab, registers its panel, frame and six buttons by path, keeps the root
 * in pauseGO, and registers the background sprites of five buttons for localization. Controllers
 * attach click handlers to each button and toggle the panel with ShowPausePanel. Every getter and
 * handler method depends on the paths that Initialize registers, so CreateGUI must come first.
 */
using UnityEngine;

public class PauseMenuView : CommonView {

	private const string PREFAB_NAME 				= "Prefabs/GUI/PauseMenu";

	private const string PANEL_NAME 				= "Camera/Anchor/PausePanel";
	private const string BUTTON_CHANGE_WEAPON 		= "Camera/Anchor/PausePanel/ChangeWeaponButton";

	private const string BUTTON_RESUME 				= "Camera/Anchor/PausePanel/ResumeButton";
	private const string BUTTON_OPTIONS 			= "Camera/Anchor/PausePanel/OptionsButton";
	private const string BUTTON_QUIT 				= "Camera/Anchor/PausePanel/QuitButton";
	private const string GO_BACKGROUND				= "Camera/Anchor/PausePanel/MenuFrame";
	
	private const string BUTTON_STORE 				= "Camera/Anchor/PausePanel/StoreButton";
	private const string BUTTON_CREDIT	 			= "Camera/Anchor/PausePanel/CreditButton";

	public GameObject pauseGO;

	public PauseMenuView() {

	}
	
	public override void CreateGUI() {
        GameObject pauseMenuPanel = LoadGUI(PREFAB_NAME);
		Initialize(pauseMenuPanel);
        InitLocalization(pauseMenuPanel);
	}
	
	protected override void Initialize(GameObject panel) {
		InitButtons(panel);	
		pauseGO = panel;
	}
	
	protected void InitButtons(GameObject panel) {
		AddButton(BUTTON_CHANGE_WEAPON, panel);
		AddButton(BUTTON_RESUME, panel);
		AddButton(BUTTON_OPTIONS, panel);
		AddButton(BUTTON_QUIT, panel);
        AddButton(GO_BACKGROUND, panel);
        // The panel is registered like a button so that GetPausePanel can look it up and
        // ShowPausePanel can toggle it. This is separate from pauseGO, which holds the prefab
        // root.
        AddButton(PANEL_NAME, panel);
		AddButton(BUTTON_STORE, panel);
		AddButton(BUTTON_CREDIT, panel);
	}

	protected void InitLocalization(GameObject panel) {
		// Each path targets the Background child of a button, not the button itself; the
		// change-weapon button gets no entry.
		AddSprite("Camera/Anchor/PausePanel/ResumeButton/Background", panel);  
		AddSprite("Camera/Anchor/PausePanel/OptionsButton/Background" , panel);
		AddSprite("Camera/Anchor/PausePanel/QuitButton/Background", panel);
		AddSprite("Camera/Anchor/PausePanel/StoreButton/Background", panel);
		AddSprite("Camera/Anchor/PausePanel/CreditButton/Background", panel);
		// Runs after all five AddSprite calls and uses the parameterless overload instead of a
		// passed list.
		StartLocalizingSprites();
	}
	// PUBLIC METHODS /
	public void ShowPausePanel(bool show) {
		GetPausePanel().SetActive(show);
	}
	
	// EVENT HANDLERS //
	public void AddChangeWeaponClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_CHANGE_WEAPON, handler);
	}
	
	public void AddResumeClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_RESUME, handler);
	}
	
	public void AddOptionsClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_OPTIONS, handler);
	}
	
	public void AddQuitClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_QUIT, handler);
	}

	public void AddStoreButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_STORE, handler);
	}

	/// <summary>
	/// The credit button has a handler method but no getter, unlike the other buttons.
	/// </summary>
	public void AddCreditButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_CREDIT, handler);
	}
	
	// GETTERS //	
	public GameObject GetPausePanel() {
        return GetButton(PANEL_NAME);
	}
	
	public GameObject GetChangeWeaponButton() {
		return GetButton(BUTTON_CHANGE_WEAPON);
	}
	
	public GameObject GetResumeButton() {
		return GetButton(BUTTON_RESUME);
	}
	
	public GameObject GetOptionsButton() {
		return GetButton(BUTTON_OPTIONS);
	}
	
	public GameObject GetQuitButton() {
		return GetButton(BUTTON_QUIT);
	}

	public GameObject GetStoreButton() {
		return GetButton(BUTTON_STORE);
	}

    public GameObject GetBackgroundGO() {
        return GetButton(GO_BACKGROUND);
    }
}
