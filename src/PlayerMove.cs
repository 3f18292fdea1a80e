/**
 * Movement of the player. Move Left, Move Right, Move Straight
 */
public enum PlayerMove
{
	moveLeft = 0,
	moveRight,
	moveStraight
}
