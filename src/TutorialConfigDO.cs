/// <summary>
/// Tutorial pacing values, retry counts, boundaries and the scripted lines shown during the
/// tutorial. tutorialMessageSpeedRate, tutorialDelay, powerupDuration and initialTimer set the
/// timing. QTERedo and ObstacleRedo hold the retry counts for the QTE and obstacle lessons.
/// redBoundaries is the player's distance limit and wolfBoundaries is the wolf's offset distance.
/// The message fields follow the lesson order: controls, obstacles, QTE, crosshair and blood
/// points, booster, timer, the kill and the trophy. Some lessons have separate try-again and
/// failure lines.
/// </summary>
public class TutorialConfigDO {

	//delay for start of text
	public float tutorialMessageSpeedRate = 20;
	public float tutorialDelay = 2;
	public float powerupDuration = 5;
	public float initialTimer = 120; 
	public int QTERedo = 2;
	public int ObstacleRedo = 2;
	public float redBoundaries = 200; 			//distance limit
	public float wolfBoundaries = 50;            //offset distance of wolf


	//tutor texts
	public string tutorialMessage1 = "I, your grandma, am now explaining why you're chasing wolf";
	public string tutorialMessage2 = "Firstly I will teach you the controls. You can move by tilting the phone (If you're using UnityEditor press either A or D";
	public string tutorialMessage2_1 = "Begin by tilting/going  Right, child ";
	public string tutorialMessage2_2 = "Now try tilting/going left ";

	public string tutorialMessage3 = "Good job but Look, there's an obstacle, avoid them by using the controls you learned";
	public string tutorialMessage3_1 = "You've dodged the first set of obstacles but now You are now going into a deeperforest, and there's a narrow path down the road. you must go there";
	public string tutorialMessage3_1Failed = "You failed to succeed on Obstacle Tutorial but we can move on, Next time you must try harder";
	public string tutorialMessage3_1_1 = "You collided with a Quick Time Event (QTE) obstacle. Complete it by clicking the QTE hud (Located at the left and right corner)";
	public string tutorialMessage1_1_1TryAgain = "You've got to do better than that, try again child";
	public string tutorialMessage1_1_1Failed = "You failed to succeed on QTE Tutorial but we can move on, Next time you must try harder";

	//crosshair
	public string tutorialMessage4 = "The Crosshair will now be shown, target wolf for the you to fire your weapon at wolf";							//show crosshair

	public string tutorialMessage4_1 = "Look what you just picked up (red glow/item), that is the bloodpoints, it is the CURRENCY for the game. Now continue firing to get more bloodpoints";

	//powerup description
	public string tutorialMessage5 = "I will now give you a booster, it's easy to use booster child, just <insert Command here>";

	//timer destription
	public string tutorialMessage6 = "Now that the basics have been taught, the timer wil now be enabled, Kill wolf before the timer expires";

	public string tutorialMessage7 = "Good job, you killed wolf. Now you will be given a Trophy";

	//trophy description
	public string tutorialMessage8 = "For everytime you kill wolf, you have a chance to retrieve a body part, but take note that it is not certain that it's mine. The <insert trophy here> is now included in the Trophy Room, collect all my parts per episode to unlock achievements";

}
