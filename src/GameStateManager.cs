/*
 * Lets callers forward GUI drawing and scene-load notices to the current state when it is a
 * BasicGameState, and logs any exception thrown while changing state instead of passing it on.
 */
using UnityEngine;

public class GameStateManager : StateManager
{
    public GameStateManager()
    {
        
    }
	
	public void DrawStateGUI ()
	{
		BasicGameState state = GetCurrentState() as BasicGameState;
		if ( state != null ) {
			state.OnDrawGUI();	
		}
	}
	
    public void ChangeState(BasicGameState gameState)
    {
        try
        {
            base.ChangeState(gameState);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }



    public void LoadLevel(int level)
    {
        BasicGameState state = GetCurrentState() as BasicGameState;
        if ( state != null ) {
            state.OnSceneLoad();
        }
    }
}
