/// <summary>
/// Resource path for one level's terrain, empty until it is assigned.
/// </summary>
public class TerrainObject
{
    public string terrainPath = string.Empty;
}
