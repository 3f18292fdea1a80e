/*
 * Builds the game-over screen from a prefab and exposes its labels, buttons and panels to a
 * controller. CreateGUI loads the prefab, and Initialize registers every label and object by its
 * hierarchy path before storing the panel root. The show, set and handler methods therefore only
 * work after CreateGUI. Distance and best score are formatted with a fixed English culture, while
 * the five leaderboard rows are written by index through lists that are rebuilt on each call.
 * Whole areas are shown and hidden with SetActive, and the high-score label with alpha.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GameEndView : CommonView
{
	private const string PREFAB_NAME = "Prefabs/GUI/GameOverMenu_v2";
	private const string PANEL_NAME = "Camera/Anchor/GameOverPanel/";
	// ALLLABELS
	private const string All_LABELS = "Camera/Anchor/GameOverPanel/AllLabels/";
	private const string LEADERBOARD_LABELS = "Camera/Anchor/GameOverPanel/ScoreArea/";
	private const string BTN_PLAY = "Camera/Anchor/GameOverPanel/PlayButton";
	private const string BTN_SHARE = "Camera/Anchor/GameOverPanel/ShareButton";
	private const string BTN_APPS = "Camera/Anchor/GameOverPanel/AppsButton";
	private const string BTN_STORE = "Camera/Anchor/GameOverPanel/StoreButton";
	private const string BTN_GAME_CENTER = "Camera/Anchor/GameOverPanel/GameCenterButton";
	private const string BTN_CONNECT = "Camera/Anchor/GameOverPanel/ScoreAreaConnect/ConnectButton";
	private const string LBL_DISTANCE = "Camera/Anchor/GameOverPanel/AllLabels/DistanceLabel";
	private const string LBL_BEST_SCORE = "Camera/Anchor/GameOverPanel/AllLabels/BestScoreLabel";
	private const string LBL_BLOOD_POINT = "Camera/Anchor/GameOverPanel/AllLabels/BloodPointLabel";
	private const string LBL_HIT = "Camera/Anchor/GameOverPanel/AllLabels/HitLabel";
	private const string LBL_HIGH_SCORE = "Camera/Anchor/GameOverPanel/AllLabels/HighScore";
	private const string LBL_TOP_01 = "Camera/Anchor/GameOverPanel/ScoreArea/Top1";
	private const string LBL_TOP_02 = "Camera/Anchor/GameOverPanel/ScoreArea/Top2";
	private const string LBL_TOP_03 = "Camera/Anchor/GameOverPanel/ScoreArea/Top3";
	private const string LBL_TOP_04 = "Camera/Anchor/GameOverPanel/ScoreArea/Top4";
	private const string LBL_TOP_05 = "Camera/Anchor/GameOverPanel/ScoreArea/Top5";
	private const string LBL_SCORE_01 = "Camera/Anchor/GameOverPanel/ScoreArea/Score1";
	private const string LBL_SCORE_02 = "Camera/Anchor/GameOverPanel/ScoreArea/Score2";
	private const string LBL_SCORE_03 = "Camera/Anchor/GameOverPanel/ScoreArea/Score3";
	private const string LBL_SCORE_04 = "Camera/Anchor/GameOverPanel/ScoreArea/Score4";
	private const string LBL_SCORE_05 = "Camera/Anchor/GameOverPanel/ScoreArea/Score5";
	private const string GO_ALL_LABELS = "Camera/Anchor/GameOverPanel/AllLabels";
	private const string GO_GAMEOVER_BG = "Camera/Anchor/GameOverPanel/GameOverBG";
	private const string GO_SCORE_AREA = "Camera/Anchor/GameOverPanel/ScoreArea";
	private const string GO_SCORE_AREA_CONNECT = "Camera/Anchor/GameOverPanel/ScoreAreaConnect";
	private const string GO_LOADING_ICON = "Camera/Anchor/GameOverPanel/LoadingObject";
	/// <summary>
	/// Root object of the loaded prefab, assigned at the end of Initialize. ShowGameOverPanel and
	/// GetGameOverPanel rely on it being set.
	/// </summary>
	private GameObject _gameOverPanel;
	
	/// <summary>
	/// These lists are reused: each getter clears and refills its own list, so a list obtained
	/// earlier is overwritten by the next call instead of a new list being returned.
	/// </summary>
	private List<UILabel> _topLabels = new List<UILabel>();
	private List<UILabel> _topScoreLabels = new List<UILabel>();
	private List<GameObject> _animationGOList = new List<GameObject>();
	
	PlayerInfoDO FinalScoreAccess;
	int finalscorecomputed;
	
    /// <summary>
    /// A fixed culture keeps digit grouping the same on every device, e.g. a comma thousands
    /// separator whatever the phone's locale.
    /// </summary>
    private CultureInfo ci = new CultureInfo("en-us");
	
	public override void CreateGUI()
	{
		GameObject parent = LoadGUI(PREFAB_NAME);
		Initialize(parent);
	}
	
	protected override void Initialize (GameObject panel)
	{
		InitLabels(panel);
		InitButtons(panel);
		GetSetdata();
		// Stored only after the labels and buttons are registered, so calling ShowGameOverPanel
		// before this point would dereference null.
		_gameOverPanel = panel;
	}
	
	protected void InitLabels(GameObject panel)
	{
		AddLabel(LBL_DISTANCE, panel);
		AddLabel(LBL_BEST_SCORE, panel);
		AddLabel(LBL_BLOOD_POINT, panel);
		AddLabel(LBL_HIT, panel);
		AddLabel(LBL_HIGH_SCORE, panel);
		AddLabel(LBL_TOP_01, panel);
		AddLabel(LBL_TOP_02, panel);
		AddLabel(LBL_TOP_03, panel);
		AddLabel(LBL_TOP_04, panel);
		AddLabel(LBL_TOP_05, panel);
		AddLabel(LBL_SCORE_01, panel);
		AddLabel(LBL_SCORE_02, panel);
		AddLabel(LBL_SCORE_03, panel);
		AddLabel(LBL_SCORE_04, panel);
		AddLabel(LBL_SCORE_05, panel);
	}
	
	protected void InitButtons(GameObject panel)
	{
		AddButton(BTN_PLAY, panel);
		AddButton(BTN_SHARE, panel);
		AddButton(BTN_APPS, panel);
		AddButton(BTN_STORE, panel);
		AddButton(BTN_GAME_CENTER, panel);
		AddButton(BTN_CONNECT, panel);
		// Area containers and the loading icon also go through AddButton, so GetButton can return
		// them for showing, hiding and animating.
		AddButton(GO_ALL_LABELS, panel);
		AddButton(GO_GAMEOVER_BG, panel);
		AddButton(GO_SCORE_AREA, panel);
		AddButton(GO_SCORE_AREA_CONNECT, panel);
		AddButton(GO_LOADING_ICON, panel);
	}
	
	public void GetSetdata()
	{
	}
	
	/// <summary>
	/// Returns the five name labels in rank order: index 0 is Top1 and index 4 is Top5.
	/// </summary>
	public List<UILabel> GetTopLabels()
	{
		_topLabels.Clear();
		_topLabels.Add(GetLabel(LBL_TOP_01));
		_topLabels.Add(GetLabel(LBL_TOP_02));
		_topLabels.Add(GetLabel(LBL_TOP_03));
		_topLabels.Add(GetLabel(LBL_TOP_04));
		_topLabels.Add(GetLabel(LBL_TOP_05));
		return _topLabels;
	}
	
	public List<UILabel> GetTopScoreLabels()
	{
		_topScoreLabels.Clear();
		_topScoreLabels.Add(GetLabel(LBL_SCORE_01));
		_topScoreLabels.Add(GetLabel(LBL_SCORE_02));
		_topScoreLabels.Add(GetLabel(LBL_SCORE_03));
		_topScoreLabels.Add(GetLabel(LBL_SCORE_04));
		_topScoreLabels.Add(GetLabel(LBL_SCORE_05));
		return _topScoreLabels;
	}
	
	/// <summary>
	/// Builds a fixed order of eight objects: background, score area, the four buttons, then the
	/// labels group and the loading icon. Callers that step through the list see them in this
	/// order.
	/// </summary>
	public List<GameObject> GetAnimationGOList()
	{
		_animationGOList.Clear();
		_animationGOList.Add(GetButton(GO_GAMEOVER_BG));
		_animationGOList.Add(GetButton(GO_SCORE_AREA));
		_animationGOList.Add(GetButton(BTN_STORE));
		_animationGOList.Add(GetButton(BTN_APPS));
		_animationGOList.Add(GetButton(BTN_SHARE));
		_animationGOList.Add(GetButton(BTN_PLAY));
		_animationGOList.Add(GetButton(GO_ALL_LABELS));
		_animationGOList.Add(GetButton(GO_LOADING_ICON));
		return _animationGOList;
	}
	
	public void ShowGameOverPanel(bool show)
	{
		_gameOverPanel.SetActive(show);	
	}
	
	public void ShowScoreAreaConnect(bool show)
	{
		GetButton(GO_SCORE_AREA_CONNECT).SetActive(show);	
	}
	public void ShowLoadingObject(bool show)
	{
		GetButton(GO_LOADING_ICON).SetActive(show);	
	}
	public void ShowScoreArea(bool show)
	{
		GetButton(GO_SCORE_AREA).SetActive(show);	
	}
	
	/// <summary>
	/// Hiding works through alpha, so the label stays active and keeps its place in the layout
	/// while it is invisible.
	/// </summary>
	public void ShowHighScore(bool show)
	{
		if(show)
		{
			GetLabel(LBL_HIGH_SCORE).alpha = 1;
		}
		else
		{
			GetLabel(LBL_HIGH_SCORE).alpha = 0;
		}
	}
	
	/// <summary>
	/// Index must be 0 to 4; any other value makes the list indexer throw
	/// ArgumentOutOfRangeException. The label is addressed by its object name rather than by a path
	/// constant.
	/// </summary>
	public void SetTopNameLabels(int index, string name)
	{
		SetLabelText(GetTopLabels()[index].name, name);	
	}
	
	public void SetTopScoreLabels(int index, int score)
	{
		// Shares the 0 to 4 index range with the name labels, and the score is written with plain
		// ToString and no digit grouping.
		SetLabelText(GetTopScoreLabels()[index].name, score.ToString());	
	}
	
	public void SetLabelDistace(int distance)
	{
		// "N00" is number format with zero decimals and group separators, so a distance of 12345
		// becomes "12,345 m".
		SetLabelText(LBL_DISTANCE, distance.ToString("N00", ci) + " m");
	}
	
	public void SetLabelBestScore(int bestScore)
	{
		SetLabelText(LBL_BEST_SCORE, bestScore.ToString("N00", ci) + " m");
	}
	
	public void SetLabelBloodPoint(int bloodPoint)
	{
		// Plain ToString uses the current culture and adds no grouping, so 12345 shows as "12345".
		SetLabelText(LBL_BLOOD_POINT, bloodPoint.ToString());
	}
	
	public void SetLabelHit(int hit)
	{
		SetLabelText(LBL_HIT, hit.ToString());
	}
	
	public void AddPlayClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_PLAY, handler);
	}
	
	public void AddShareClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_SHARE, handler);
	}
	
	public void AddAppClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_APPS, handler);
	}
	
	public void AddStoreClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_STORE, handler);
	}
	
	public void AddGameCenterClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_GAME_CENTER, handler);
	}
	
	public void AddConnectClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BTN_CONNECT, handler);
	}
	
	public GameObject GetGameOverPanel()
	{
		return _gameOverPanel;
	}
	
	public GameObject GetLoadingObject()
	{
		return GetButton(GO_LOADING_ICON);
	}
}
