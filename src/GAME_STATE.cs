/**
 * We maintain state across the application using this enum
 */
public enum GAME_STATE
{
	INTRO = 0,
	MAINMENU,
	TUTORIAL,
	GAME,
	GAMERESTART,
	TROPHYPOPUP,
	TROPHYROOM,	
	OPTIONS,
	SLOTMACHINE,
	GAMEEND
}
