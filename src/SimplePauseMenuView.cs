/*
 * A reduced pause menu with only resume and quit buttons. It loads its own prefab, registers the
 * panel, frame and two buttons, localizes the two button backgrounds, and exposes show/hide,
 * click-handler and getter methods. The path strings match those in PauseMenuView, but each is
 * registered against this view's own loaded prefab.
 */
using UnityEngine;

public class SimplePauseMenuView : CommonView {

	private const string PREFAB_NAME 				= "Prefabs/GUI/SimplePauseMenu";

	private const string PANEL_NAME 				= "Camera/Anchor/PausePanel";

	private const string BUTTON_RESUME 				= "Camera/Anchor/PausePanel/ResumeButton";
	private const string BUTTON_QUIT 				= "Camera/Anchor/PausePanel/QuitButton";
	private const string GO_BACKGROUND				= "Camera/Anchor/PausePanel/MenuFrame";
	

	public GameObject SimplePauseGO;

	public SimplePauseMenuView() {

	}

	public override void CreateGUI() {
        GameObject pauseMenuPanel = LoadGUI(PREFAB_NAME);
		Initialize(pauseMenuPanel);
        InitLocalization(pauseMenuPanel);
	}
	
	protected override void Initialize(GameObject panel) {
		InitButtons(panel);	
		SimplePauseGO = panel;
	}
	
	protected void InitButtons(GameObject panel) {
		AddButton(BUTTON_RESUME, panel);
		AddButton(BUTTON_QUIT, panel);
        AddButton(GO_BACKGROUND, panel);
        // The panel is registered after the controls it contains; ShowPausePanel and GetPausePanel
        // both rely on this entry.
        AddButton(PANEL_NAME, panel);
	}

	protected void InitLocalization(GameObject panel) {
		AddSprite("Camera/Anchor/PausePanel/ResumeButton/Background", panel);  
		AddSprite("Camera/Anchor/PausePanel/QuitButton/Background", panel);
		StartLocalizingSprites();
	}
	
	/// <summary>
	/// Hiding deactivates the panel and everything under it, including both buttons.
	/// </summary>
	public void ShowPausePanel(bool show) {
		GetPausePanel().SetActive(show);
	}
	
	public void AddResumeClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_RESUME, handler);
	}	
	
	public void AddQuitClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_QUIT, handler);
	}

	public GameObject GetPausePanel() {
        return GetButton(PANEL_NAME);
	}
		
	public GameObject GetResumeButton() {
		return GetButton(BUTTON_RESUME);
	}		
	
	public GameObject GetQuitButton() {
		return GetButton(BUTTON_QUIT);
	}

    public GameObject GetBackgroundGO() {
        return GetButton(GO_BACKGROUND);
    }
}
