/// <summary>
/// View of the injured wolf on the old game-over screen; GameOverScreenState only declares a field of it.
/// </summary>
public class EnemyInjuredView
{
}
