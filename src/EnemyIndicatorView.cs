/*
 * Holds the enemy indicator GameObject, which CreateGUI loads from a fixed prefab path through the
 * base LoadGUI.
 */
using UnityEngine;

public class EnemyIndicatorView : CommonView
{
    private const string PREFAB_NAME = "Prefabs/EnemyIndicator/EnemyIndicator";


    public GameObject enemyIndicatorGO;
   
    public override void CreateGUI()
    {
        enemyIndicatorGO = LoadGUI(PREFAB_NAME);
    }

    public EnemyIndicatorView()
    {
    }
}
