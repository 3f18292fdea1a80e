/*
 * Holds the end-of-game messages and gathers them into a list.
 */
using System.Collections.Generic;

public class GameFinishedConfigDO  {

	public string gfMessage1 = "Well Done, Red";
	public string gfMessage2 = "You've collected all my missing body parts";
	public string gfMessage3 = "Thank you!";

	public List<string> messageList = new List<string>();




	/// <summary>
	/// The strings are copied in field order once, so reassigning a field later leaves the list
	/// unchanged.
	/// </summary>
	public GameFinishedConfigDO ( ) { 
		messageList.Add(gfMessage1);
		messageList.Add(gfMessage2);
		messageList.Add(gfMessage3);	
	}



}
