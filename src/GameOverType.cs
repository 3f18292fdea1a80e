/// <summary>
/// Four game-over causes, WolfKilled at 0 through DistanceGap at 3.
/// </summary>
public enum GameOverType
{
	WolfKilled = 0,
	TimeOver ,
	Collision,
	DistanceGap
}
