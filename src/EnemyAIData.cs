/// <summary>
/// Numbers seven enemy actions from zero and three enemy animation states.
/// </summary>
public enum EnemyActionType
{
	NORMAL = 0,
	TURN_LEFT,
	TURN_RIGHT,
	OVERTAKE,
	HIT,
	HIT_ANIMATION,
    JUMP,
}

public enum EnemyAnimationType
{
	IDLE = 0,
	RUNNING,
	HIT
}
