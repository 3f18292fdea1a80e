/*
 * Loads the quick-time-event tutorial prefab and registers its Obstacles child with the base
 * view's button lookup, so getObstacleParent can return that child by name.
 */
using UnityEngine;

public class TutorialQTEView : CommonView{
	
	
	private const string PREFAB_NAME = "Prefabs/Tutorial/TutorialQTE";
	private const string GO_OBSTACLE_PARENT = "Obstacles";

	
	public GameObject TutorialQTEGO;
	public TutorialQTEView()
	{
	}
	
	public override void CreateGUI()
	{
		TutorialQTEGO = LoadGUI(PREFAB_NAME);
		InitButtons(TutorialQTEGO);
	}
	
	private void InitButtons(GameObject parent) {
		AddButton(GO_OBSTACLE_PARENT, parent);
	}
	
	
	public GameObject getObstacleParent() {
		return GetButton(GO_OBSTACLE_PARENT);
	}
	

}
