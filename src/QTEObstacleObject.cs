/// <summary>
/// Resource path of the prefab used as a level's QTE obstacle.
/// </summary>
public class QTEObstacleObject
{
    public string QTEPath = string.Empty;
}
