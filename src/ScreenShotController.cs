using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class ScreenShotController : BasicController
{
	#region Variables

	private const float THRESHOLD = 0.80f;								//player needs to be 80% away from enemy 
	private const float REQUIRED_ENEMY_HITS = 10;						//10 hits on enemies

	private ScreenShot 		_screenshot;
	private GameObject		_player;
	private GameObject		_enemy;

	private float			_maxDist;
	private bool			_isDone;
	private ScreenShotType	_scType;

	private bool 			_isEnemyHitsDone;

	#endregion

	#region Properties

	public int 				enemyHits { get; set; }						//acummulate all the hits from enemies

	#endregion

	#region Initialize

	/// <summary>
	/// Initialize th eScreenshotController
	/// </summary>
	/// <param name="player">Player.</param>
	/// <param name="enemy">Enemy.</param>
	/// <param name="maxDist">Max dist.</param>
	public void Initialize(GameObject player, GameObject enemy, float maxDist) {
		if(isInitialized)
			return;

		base.Initialize();

		this.initScreenshot();
		this._player			= player;
		this._enemy				= enemy;
		this._maxDist			= maxDist * THRESHOLD;
		this.enemyHits 			= 0;
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Initialize() {
		if(isInitialized)
			return;

		base.Initialize();

		this.initScreenshot();
	}

	/// <summary>
	/// Initializes the screenshot.
	/// </summary>
	private void initScreenshot() {
		_screenshot = new ScreenShot();
	}

	/// <summary>
	/// Sets the path to the screenshot files.
	/// </summary>
	/// <param name="scrnDict">Scrn dict.</param>
	public void setPath(Dictionary<string, string> scrnDict) {
		_screenshot.imagePath = scrnDict["screenshotLoc"];
		
		if(!Directory.Exists(scrnDict["screenshotDir"])){
			Directory.CreateDirectory(scrnDict["screenshotDir"]);
		}
	}

	#endregion

	#region Class Methods

	/// <summary>
	/// Updates the state.
	/// </summary>
	public override void UpdateState()
	{
		if (!_isEnemyHitsDone) {
			this.enemyHitsCheck();

			if(!_isDone) {
				this.distanceCheck();
			}
		}
	}

	/// <summary>
	/// Starts the screen shot.
	/// </summary>
	/// <param name="isPersistent">If set to <c>true</c> is persistent.</param>
	public void startScreenShot(bool isPersistent) {
		//persistent is TRUE -> enemy hits do count
		//persistent is FALSE -> enemy hits don't count; only once per run

		//ie: only 1 ss of enemy hits will be taken maximum
		if(!_isDone || isPersistent) {
			StartCoroutine(_screenshot.screenShotEncode());
			this._isDone = true;
			
			Debug.Log("DidtakeScreenshot");
		}
	}

	/// <summary>
	/// Returns the screen shot message info
	/// </summary>
	/// <returns>The screenshot message.</returns>
	/// <param name="score">Score.</param>
	public string getScreenShotMessage(int score) {
		string message = string.Empty;

		switch(_scType) {
			case ScreenShotType.Distance:
				message = "Distance " + score.ToString();
				break;
			case ScreenShotType.EnemyHits:
				message = "EnemyHits " + score.ToString();
				break;
			case ScreenShotType.GameOver:
				message = "GameOver " + score.ToString();
				break;
			default:
				break;
		}

		return message;
	}

	#endregion

	#region Screenshot Conditions

	/// <summary>
	/// Distances the check.
	/// </summary>
	private void distanceCheck() {
		if(Vector3.Distance(_enemy.transform.position, _player.transform.position) >= _maxDist) {
			startScreenShot(false);
			this._scType	= ScreenShotType.Distance;
		}
	}

	/// <summary>
	/// Enemies the hits check.
	/// </summary>
	private void enemyHitsCheck() {
		if (this.enemyHits >= REQUIRED_ENEMY_HITS) {
			this._isEnemyHitsDone	= true;
			startScreenShot(true);
			this._scType 			= ScreenShotType.EnemyHits;
		}
	}

	/// <summary>
	/// Shows that the game is over
	/// </summary>
	public void gameOverCheck() {
		if(!_isDone && !_isEnemyHitsDone) {
			startScreenShot(false);
			this._scType					= ScreenShotType.GameOver;
		}
	}

	#endregion
}
