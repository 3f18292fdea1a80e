/*
 * Loads the intro video prefab, registers its continue button and keeps the loaded root so that
 * destroy can tear the whole thing down.
 */
using UnityEngine;

public class IntroView : CommonView {

    private const string PREFAB_NAME = "Prefabs/GUI/Intro";
	private const string PANEL_NAME = "Camera/Anchor/VideoPanel/";
	private const string VIDEO_TEXTURE = "Camera/Anchor/VideoPanel/IntroVideo";
	
    private const string VIDEO_INTRO = "Video/RRIntro";
	private const string BUTTON_CONTINUE = "Camera/Anchor/VideoPanel/ContinueButton";

	private UITexture 		_introVideoTexture;
	
	private GameObject 		_introPanel;

	public IntroView() {
	
	}

	public override void CreateGUI() {
		GameObject introPanel = LoadGUI(PREFAB_NAME);
		Initialize(introPanel);		
	}

	protected override void Initialize(GameObject panel) {
		InitButtons(panel);
		
		// Set only after the buttons are registered; destroy relies on this field to know what to
		// remove.
		_introPanel = panel;
	}

    protected void InitButtons(GameObject panel) {
		AddButton(BUTTON_CONTINUE, panel);
	}

	// EVENT HANDLERS //
	public void AddContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BUTTON_CONTINUE, handler);
	}

	public void RemoveContinueButtonClickHandler (UIEventListener.VoidDelegate handler) {
		RemoveButtonClickHandler(BUTTON_CONTINUE, handler);
	}
	
	private void removePanel() {
		GameObject.DestroyImmediate(_introPanel);
	}
	
	// PUBLIC METHODS //	
	public void destroy() {
		RemoveButtonHandlers();
		removePanel();
	}
}
