/*
 * View of the popup message window that PopupMessageController drives: a title and a description
 * label, an image whose sprite sits in a child of the image object, a Continue button, and a pair
 * of Yes/No buttons under one parent. The prefab's root is kept in tutorialPopupMessageGO.
 */
using UnityEngine;

/// <summary>
/// Every path is relative to the loaded prefab's root, and each getter passes the same path
/// constant that InitButtons or InitLabels registered it under.
/// </summary>
public class PopupMessageView : CommonView {

	private const string PREFAB_NAME 		= "Prefabs/GUI/PopupMessage";

	private const string GO_PANEL_NAME 		= "Camera/Anchor/MessageWindow";

	private const string LABEL_TITLE 		= "Camera/Anchor/MessageWindow/Title";
	private const string LABEL_DESC 		= "Camera/Anchor/MessageWindow/Description";
	private const string GO_IMAGE 			= "Camera/Anchor/MessageWindow/Image";

	private const string BUTTON_CONTINUE 	= "Camera/Anchor/MessageWindow/ContinueButton";
	private const string GO_YESNO 			= "Camera/Anchor/MessageWindow/YesNo";
	private const string BUTTON_YES 		= "Camera/Anchor/MessageWindow/YesNo/YesButton";
	private const string BUTTON_NO 			= "Camera/Anchor/MessageWindow/YesNo/NoButton";

	public GameObject tutorialPopupMessageGO;

	public PopupMessageView() {

	}

	public override void CreateGUI() {
		// CreateGUI must run before any handler or getter is used, because those look up the
		// elements registered here.
		tutorialPopupMessageGO = LoadGUI(PREFAB_NAME);

		InitButtons(tutorialPopupMessageGO);
		InitLabels(tutorialPopupMessageGO);
	}

	private void InitButtons(GameObject parent) {
		// The panel, the image and the YesNo parent are not clicked but are still registered
		// through AddButton, so GetButton can return them as GameObjects.
		AddButton(GO_PANEL_NAME, parent);
		AddButton(GO_IMAGE, parent);
		AddButton(BUTTON_CONTINUE, parent);
		AddButton(GO_YESNO, parent);
		AddButton(BUTTON_YES, parent);
		AddButton(BUTTON_NO, parent);
	}

	private void InitLabels(GameObject parent) {
		AddLabel(LABEL_TITLE, parent);
		AddLabel(LABEL_DESC, parent);
	}

	// EVENTS //
	public void AddContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {
		// The handler is attached by path. To detach it, RemoveContinueButtonClickHandler must be
		// given the same delegate.
		AddButtonClickHandler(BUTTON_CONTINUE, handler);
	}

	public void RemoveContinueButtonClickHandler(UIEventListener.VoidDelegate handler) {
		RemoveButtonClickHandler(BUTTON_CONTINUE, handler);
	}

	/// <summary>
	/// Yes and No get separate handlers in one call, and removal has to pass the same pair.
	/// </summary>
	public void AddYesNoButtonClickHandler(UIEventListener.VoidDelegate yesHandler, UIEventListener.VoidDelegate noHandler) {
		AddButtonClickHandler(BUTTON_YES, yesHandler);
		AddButtonClickHandler(BUTTON_NO, noHandler);
	}

	public void RemoveYesNoButtonClickHandler(UIEventListener.VoidDelegate yesHandler, UIEventListener.VoidDelegate noHandler) {
		RemoveButtonClickHandler(BUTTON_YES, yesHandler);
		RemoveButtonClickHandler(BUTTON_NO, noHandler);
	}

	// GETTERS //
	public GameObject getPanelGO() {
		return GetButton(GO_PANEL_NAME);
	}

	public UILabel getMessageTitleLabel() {
		return GetLabel(LABEL_TITLE);
	}

	public UILabel getMessageDescLabel() {
		return GetLabel(LABEL_DESC);
	}

	public GameObject getImageGO() {
		return GetButton(GO_IMAGE);
	}

	public UISprite getImageSprite() {
		// Unity's GetComponentInChildren checks the image object itself first, then its active
		// children. It returns the first UISprite it finds, or null if there is none.
		return getImageGO().GetComponentInChildren<UISprite>();
	}

	public GameObject getContinueButton() {
		return GetButton(BUTTON_CONTINUE);
	}

	public GameObject getYesNoGO() {
		// This returns the parent of both buttons, so deactivating it hides Yes and No together.
		return GetButton(GO_YESNO);
	}

	public GameObject getYesButton() {
		return GetButton(BUTTON_YES);
	}

	public GameObject getNoButton() {
		return GetButton(BUTTON_NO);
	}
}
