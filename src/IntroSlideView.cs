/*
 * Loads a slideshow prefab that has a single skip button and lets a controller attach a click
 * handler to it. AddSkipButtonClickHandler finds the button by the path registered in CreateGUI,
 * so it must be called afterwards.
 */
using UnityEngine;

public class IntroSlideView : CommonView {
	
	private const string PREFAB_NAME 	= "Prefabs/GUI/IntroSlideShow";
	private const string PANEL_NAME = "Camera/Anchor/Panel/";
	
	private const string BTN_SKIP 		= "Camera/Anchor/Panel/SlideShowSkipButton";
	
	public GameObject introSlideShowGO;
	
	public IntroSlideView() {
		
	}
	
	public override void CreateGUI() {
		
		introSlideShowGO = LoadGUI(PREFAB_NAME);
		
		InitButtons(introSlideShowGO);			
	}
	
	private void InitButtons(GameObject parent) {
		AddButton(BTN_SKIP, parent);
	}
	
	public void AddSkipButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_SKIP, handler);
	}
}
