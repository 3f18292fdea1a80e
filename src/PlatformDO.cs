/*
 * Describes one terrain piece: the Resources path of its prefab and its length along z.
 */
using UnityEngine;

public class PlatformDO
{
    public string prefabName = string.Empty;
    public float boundsLength;

    public PlatformDO()
    {
    }
}
