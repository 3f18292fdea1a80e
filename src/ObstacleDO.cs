/*
 * Plain data: one obstacle's Resources prefab path and its declared type.
 */
using UnityEngine;


public class ObstacleDO 
{
	public ObstacleType OBType;
	public string prefabName = string.Empty;


}
