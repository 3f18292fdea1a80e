/// <summary>
/// Resource paths for one level's background layers; any path not set stays an empty string.
/// </summary>
public class BackgroundObject
{
    public string horizonPath = string.Empty;
    public string terrainPath = string.Empty;
    public string skyPath = string.Empty;
    public string fogPath = string.Empty;
    public string moonPath = string.Empty;
}
