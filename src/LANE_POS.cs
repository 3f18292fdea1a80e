/**
 * World consists of 3 Lanes (Left, Center, Right) that player can traverse
 */
public enum LANE_POS
{
	LEFT = 0,
	CENTER,
	RIGHT
}
