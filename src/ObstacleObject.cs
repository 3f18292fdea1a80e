/// <summary>
/// One obstacle prefab path paired with the level type it belongs to.
/// </summary>
public class ObstacleObject
{
    public LevelType type;
    public string obstaclePath = string.Empty;
}
