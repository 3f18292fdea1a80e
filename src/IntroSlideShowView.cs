/*
 * Loads the intro slideshow prefab and registers its skip button, image container and two slide
 * sprites. It also loads two atlases from Resources into a list that callers read back with
 * getAtlasList. The list is filled only inside CreateGUI, so getAtlasList returns null before
 * then.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroSlideShowView : CommonView {

	/// <summary>
	/// After InitAtlases, this holds Atlas1 and then Atlas2, in that order.
	/// </summary>
	private List<UIAtlas> _atlasList;

	private const string ATLAS_DIR = "Prefabs/Atlas/Revised/Intro Atlas/";
	private const string ATLAS_NAME_1 = "Prefabs/Atlas/Revised/Intro Atlas/Intro SlideShow Atlas";
	private const string ATLAS_NAME_2 = "Prefabs/Atlas/Revised/Intro Atlas/Intro SlideShow 2 Atlas";

	private const string PREFAB_NAME 	= "Prefabs/IntroSlideShows/IntroSlideShow";
	private const string PANEL_NAME = "Camera/Anchor/Panel/";

	private const string GO_SLIDESHOW_IMAGES 	= "Camera/Anchor/Panel/SlideShowImages";
	private const string GO_FADEINSPRITE 		= "Camera/Anchor/Panel/SlideShowImages/Sprite1";
	private const string GO_FADEOUTSPRITE 		= "Camera/Anchor/Panel/SlideShowImages/Sprite2";
	private const string BTN_SKIP 				= "Camera/Anchor/Panel/SkipButton";
	
	public UIAtlas Atlas1;
	public UIAtlas Atlas2;

	public GameObject IntroSlideShowGO;

	public IntroSlideShowView() {
	
	}

	public override void CreateGUI() {

		IntroSlideShowGO = LoadGUI(PREFAB_NAME);

		InitButtons(IntroSlideShowGO);
		InitAtlases();

	}

	private void InitButtons(GameObject parent) {
        AddButton(BTN_SKIP, parent);
        AddButton(GO_SLIDESHOW_IMAGES, parent);
		AddButton(GO_FADEINSPRITE, parent);
		AddButton(GO_FADEOUTSPRITE, parent);
	}

	private void InitAtlases() {
		// A new list is made on each call, so running CreateGUI again replaces the list instead of
		// appending duplicates.
		_atlasList 	= new List<UIAtlas>();

		// If a path has no resource, Resources.Load returns null, the as-cast stays null, and
		// GetComponent throws a NullReferenceException.
		Atlas1 = (Resources.Load(ATLAS_NAME_1) as GameObject).GetComponent<UIAtlas>();
		Atlas2 = (Resources.Load(ATLAS_NAME_2) as GameObject).GetComponent<UIAtlas>();

		_atlasList.Add(Atlas1);
		_atlasList.Add(Atlas2);
	}

	public void AddSkipButtonClickHandler(UIEventListener.VoidDelegate handler) {
		AddButtonClickHandler(BTN_SKIP, handler);
	}

	public GameObject getSlideShowImagesGO() {
		return GetButton(GO_SLIDESHOW_IMAGES);
	}

	public List<UIAtlas> getAtlasList() {
		return _atlasList;
	}
}
