/*
 * Seven wolf animation states; Walk is 0 and the rest follow in order up to GameOver at 6.
 */
using UnityEngine;

public enum WolfAnimType{
	
	Walk = 0,
	Run,
	JumpDown,
	JumpUp,
	Hit,
	Dead,
	GameOver
};
