/*
 * Holds static Signal channels for GUI events, each created once and shared by every sender and
 * listener. Each channel is typed by its payload: floats for distance, score and minimap, a string
 * for acquired items, bools for use, hit and pause, ints for weapon choice and bullet amount, and
 * an ItemType for item changes.
 */
using UnityEngine;

public class GUISignals {
	public static Signal<float> distanceMeterSignal = new Signal<float>();
	public static Signal<float> scoreSignal = new Signal<float>();
	public static Signal<float> miniMapSignal = new Signal<float>();
	public static Signal<string> acquiredItem = new Signal<string>();
	public static Signal<bool> useItem = new Signal<bool>();
	public static Signal<bool> hitWolf = new Signal<bool>();
	public static Signal<bool> hitObstacle = new Signal<bool>();
	public static Signal<bool> pauseButtonSignal	= new Signal<bool>();
	public static Signal<int> weaponSelectSignal = new Signal<int>();
	public static Signal<ItemType> changeItemSignal = new Signal<ItemType>();
	public static Signal<int> bulletAmtSignal = new Signal<int>();
}
