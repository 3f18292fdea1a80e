/*
 * Loads the game-finished screen from a prefab and registers its background, continue button and
 * names object by path. It exposes those objects along with a toggle for the continue button's
 * click handler.
 */
using UnityEngine;

//************************** Class View For Game Finish **************************
public class GameFinishedView : CommonView
{
	private const string PREFAB_NAME = "Prefabs/GameFinished/GameFinished";
	private const string PANEL_NAME = "Camera/Anchor/Panel/";
	public GameObject gameFinishedGO;
	private const string GO_BACKGROUND = "Camera/Anchor/Panel/Background";

	private const string BTN_CONTINUE = "Camera/Anchor/Panel/ContinueButton";
	private const string GO_DEVNAMES = "Camera/Anchor/Panel/DevNames";
	
	public override void CreateGUI()
	{
		gameFinishedGO = LoadGUI(PREFAB_NAME);
		InitButtons(gameFinishedGO);
	}
	
	private void InitButtons(GameObject parent)
	{
		AddButton(GO_BACKGROUND,parent);
		AddButton(BTN_CONTINUE,parent);
		AddButton(GO_DEVNAMES,parent);
	}
	
	/// <summary>
	/// The flag chooses between attaching and detaching; to detach later, pass false with the same
	/// handler that was attached.
	/// </summary>
	public void EnableContinueButtonClickHandler(bool flag, UIEventListener.VoidDelegate handler)
	{
		if(flag)
		{
			AddButtonClickHandler(BTN_CONTINUE, handler);
		}
		else
		{
			RemoveButtonClickHandler(BTN_CONTINUE, handler);
		}
	}
	
	public GameObject getBackgroundGO()
	{
		return GetButton(GO_BACKGROUND);
	}
	
	public GameObject getContinuebuttonGO()
	{
		return	GetButton(BTN_CONTINUE);
		
	}
	public GameObject getDevNamesGO()
	{
		return GetButton (GO_DEVNAMES);
	}
	
	
}
