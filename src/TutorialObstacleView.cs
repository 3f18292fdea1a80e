/*
 * Loads the tutorial obstacle prefab and exposes the created object to its controller.
 */
using UnityEngine;

public class TutorialObstacleView : CommonView{
	
	
	private const string PREFAB_NAME = "Prefabs/Tutorial/TutorialObstacle";

	public GameObject tutorialObstacleGO;
	
	
	public TutorialObstacleView()
	{
	}

	
	public override void CreateGUI()
	{
		tutorialObstacleGO = LoadGUI(PREFAB_NAME);
	}


}
