/*
 * Component that tags a spawned child with its ObstacleType and ObstaclePattern.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public ObstacleType type;
	public ObstaclePattern obsPattern;
}
