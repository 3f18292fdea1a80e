/*
 * Builds the slot machine screen from its own Initialize method instead of CreateGUI, registering
 * the panel, switch button and background by path. It also gathers the Reel components found under
 * the panel whenever a caller asks for them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotMachineView : CommonView {

	private const string PREFAB_NAME = "Prefabs/Minigames/SlotMachine/SlotMachine";
	
	private const string GO_PANEL_NAME 		= "Camera/Anchor/Panel";
	private const string GO_OTHERS          = "Camera/Anchor/Panel/Others";
	private const string BUTTON_SWITCH      = "Camera/Anchor/Panel/Others/Switch";
	private const string GO_BACKGROUND		= "Camera/Anchor/Panel/Others/Background/sprite_Background";

	public GameObject slotMachineGO;

	public SlotMachineView() {
		
	}
	
	/// <summary>
	/// Must be called before any getter or handler method, since they look objects up by the paths
	/// registered here; until then, getSlotMachineGO returns null.
	/// </summary>
	public void Initialize() {
		Debug.Log("SlotMachineView Initialize");
		slotMachineGO = LoadGUI(PREFAB_NAME);
		InitButtons(slotMachineGO);
		InitLabels(slotMachineGO);
	}
	
	private void InitButtons(GameObject GO) {
		AddButton(GO_PANEL_NAME, GO);

		AddButton(BUTTON_SWITCH, GO);

		AddButton(GO_BACKGROUND, GO);
	}

	private void InitLabels(GameObject GO) {
	}

	/// <summary>
	/// Builds a new list on each call from GetComponentsInChildren, which by default skips inactive
	/// reels. An empty array gives an empty list, not null.
	/// </summary>
	public List<Reel> getReelList(){
		List<Reel> reelList = new List<Reel> ();
		Reel[] reels = GetButton(GO_PANEL_NAME).GetComponentsInChildren<Reel>();
		for(int i = 0; i < reels.Length; i++) {
			reelList.Add(reels [i]);
		}
		return reelList;
	}

    public void AddSwitchButtonHandler(UIEventListener.VoidDelegate handler) {
        AddButtonClickHandler(BUTTON_SWITCH, handler);
    }

	public GameObject GetSwitchButton() {
		return GetButton(BUTTON_SWITCH);
	}

	public GameObject getSlotMachineGO() {
		return slotMachineGO;
	}

	public GameObject getPanelGO() {
		return GetButton(GO_PANEL_NAME);
	}

	public GameObject getBackgroundGO() {
		return GetButton(GO_BACKGROUND);
	}
}
