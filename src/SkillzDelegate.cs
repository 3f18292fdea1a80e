/*
 * Parses a received competition message into rule pairs, hides two leftover background objects
 * when present, turns on competition mode with a tournament built from those rules, and restarts
 * the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillzDelegate : MonoBehaviour {      
	public void receiveSkillzMessage(string message){
		startGame (Skillz.stringToDictionary (message));
	}

	private void startGame(Dictionary<string, string> rules){
		if (GameObject.Find ("CommonBackground(Clone)") != null) {
			GameObject.Find ("CommonBackground(Clone)").SetActive (false);
		}
		if (GameObject.Find ("noise") != null) {
			GameObject.Find ("noise").SetActive (false);
		}

		Skillz.Active = true;
		Skillz.Game = new Skillz.Tournament (rules);
		// Requires an active object named GameApplication that carries a GameApplication
		// component.
		GameApplication game = (GameApplication)GameObject.Find ("GameApplication").GetComponent (typeof(GameApplication));
		game.LoadGameState (GAME_STATE.GAMERESTART);
	}
}
