/*
 * Loads the intro background prefab and registers its panel, loading indicator and background. The
 * last two are also registered as sprites before StartLocalizingSprites is called, and the getters
 * return these objects by path once CreateGUI has run.
 */
using UnityEngine;

public class IntroBackgroundView : CommonView {

	private const string PREFAB_NAME 	= "Prefabs/GUI/IntroBackground";

	private const string GO_PANEL_NAME 	= "Camera/Anchor/Panel";
	private const string GO_LOADING 	= "Camera/Anchor/Panel/Loading";
	private const string GO_BACKGROUND	= "Camera/Anchor/Panel/Background";

	public GameObject IntroBackgroundGO;

	public IntroBackgroundView() {
	
	}

	public override void CreateGUI() {
        string sceneName = PREFAB_NAME;
        IntroBackgroundGO = LoadGUI(sceneName);

		InitButtons(IntroBackgroundGO);

        StartLocalizingSprites();
	}

	private void InitButtons(GameObject parent) {
		AddButton(GO_PANEL_NAME, parent);
        AddButton(GO_LOADING, parent);
        AddButton(GO_BACKGROUND, parent);

		// These two paths were already registered as buttons above; they are registered a second
		// time as sprites so that localizing, started afterwards, covers them.
		AddSprite(GO_BACKGROUND, parent);
		AddSprite(GO_LOADING, parent);
	}

	public GameObject getPanelGO() {
		return GetButton(GO_PANEL_NAME);
	}

	public GameObject getBackgroundGO() {
		return GetButton(GO_BACKGROUND);
	}

	public GameObject getLoadingGO() {
		return GetButton(GO_LOADING);
	}
}
