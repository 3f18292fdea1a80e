/**
 * Direction of a touch
 */
public enum DirectionType
{
	Up = 0,
	Down,
	Left,
	Right
}
