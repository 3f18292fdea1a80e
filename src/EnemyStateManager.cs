/*
 * The wolf's own state stack: its BasicEnemyState objects are changed, pushed and popped on it
 * the same way as the game states are on GameStateManager.
 */
public class EnemyStateManager : StateManager
{
    public EnemyStateManager()
    {

    }
}
