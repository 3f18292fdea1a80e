/*
 * Groups static Signal channels for player data events, each created once so every sender and
 * subscriber shares one instance; only infoUpdateSignal carries no payload.
 */
using UnityEngine;

/// <summary>
/// Player data signals.
/// </summary>
public class PlayerDataSignals {
	public static Signal<ItemType> itemUnlockedSignal = new Signal<ItemType>();
	public static Signal<int> pointsScoreAcquiredSignal = new Signal<int>();
	public static Signal<int> levelScore = new Signal<int>();
	public static Signal<ItemType> itemAcquired = new Signal<ItemType>();
	public static Signal<ObstacleType> obstacleHit = new Signal<ObstacleType>();
	public static Signal<UpdateType> accountUpdateSignal	= new Signal<UpdateType>();
	public static Signal infoUpdateSignal = new Signal();
}
