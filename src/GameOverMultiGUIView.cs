/*
 * Builds the multiplayer game-over screen from the GameOverMultiGUI prefab with two panels and
 * four score rows: hits, time remaining, total score and bonus bloodpoints. CreateGUI loads the
 * prefab, registers the row backgrounds as buttons and the value labels as labels, and then
 * localizes the background sprites. That is why registration must come first. Getters return
 * single rows, or paired lists whose entries line up by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameOverMultiGUIVIew : CommonView
{
	// Location and name of prefab file 
	public const string PREFAB_NAME				= "Prefabs/GUI/GameOverMultiGUI";
	
	// top node name of hud anchors

    public const string GO_PANEL_NAME = ""; // an example, dont remove
    public const string GO_PANEL_NAME_1 = "Camera/Anchor/Panel_1";
    public const string GO_PANEL_NAME_2 = "Camera/Anchor/Panel_2";
    public const string CENTER = "Camera/Anchor/Panel_2/CenterPart/";

    // Panels from game score stats
    public const string GO_HITS = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Hits/ItemBackground";
    public const string GO_TIME_REMAINING = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Time Remaining/ItemBackground";
    public const string GO_BONUS_BLOODPOINTS = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Bonus Bloodpoints/ItemBackground";
    public const string GO_TOTAL_SCORE = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Total Score/ItemBackground";
    public const string GO_BACKGROUND = "Camera/Anchor/Panel_2/CenterPart/Background";

    /// <summary>
    /// Each value label sits beside its row's ItemBackground under the same ScoreArea child. For
    /// example, "…/Hits/Value" pairs with "…/Hits/ItemBackground".
    /// </summary>
    public const string LABEL_HITS_VALUE = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Hits/Value";
    public const string LABEL_TIME_REMAINING_VALUE = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Time Remaining/Value";
    public const string LABEL_BONUS_BLOODPOINTS_VALUE = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Bonus Bloodpoints/Value";
    public const string LABEL_TOTAL_SCORE_VALUE = "Camera/Anchor/Panel_2/CenterPart/ScoreArea/Total Score/Value";

    public GameObject GameOverMultiGuiGO;
    
	/// <summary>
	/// These lists are reused by GetAllPanels and GetAllLabels, so each call replaces the contents
	/// of any list returned earlier.
	/// </summary>
	private List<GameObject> _panelList = new List<GameObject>();
	private List<UILabel> _labelList = new List<UILabel>();

    // Create a prefab of the GUI (called only once)
    public override void CreateGUI()
	{
		GameOverMultiGuiGO = LoadGUI(PREFAB_NAME);

        // Registration comes before InitLocalization because the localizer fetches the backgrounds
        // through GetButton.
        InitButtons(GameOverMultiGuiGO);
        InitLabels(GameOverMultiGuiGO);

        InitLocalization(GameOverMultiGuiGO);
	}

    // component with resides on the prefab. (set sprite)
    private void InitButtons(GameObject parent)
    {
        AddButton(GO_PANEL_NAME_1, parent);
        AddButton(GO_PANEL_NAME_2, parent);
        AddButton(GO_BACKGROUND, parent);
        // these could be buttons? it will contain Hits/Time Remaining etc.
        AddButton(GO_HITS, parent);
        AddButton(GO_TIME_REMAINING, parent);
        AddButton(GO_TOTAL_SCORE, parent);
        AddButton(GO_BONUS_BLOODPOINTS, parent);

    }

    private void InitLabels(GameObject parent)
    {
        AddLabel(LABEL_HITS_VALUE, parent);
        AddLabel(LABEL_TIME_REMAINING_VALUE, parent);
        AddLabel(LABEL_TOTAL_SCORE_VALUE, parent);
        AddLabel(LABEL_BONUS_BLOODPOINTS_VALUE, parent);
    }

    // localize the sprites of each score panel
    private void InitLocalization(GameObject parent)
    {
        List<UISprite> spritesToTranslate = new List<UISprite>();

        // Every row background must carry a UISprite; all four are passed to the base class for
        // localization in one call.
        spritesToTranslate.Add(GetButton(GO_HITS).GetComponent<UISprite>());
        spritesToTranslate.Add(GetButton(GO_TIME_REMAINING).GetComponent<UISprite>());
        spritesToTranslate.Add(GetButton(GO_TOTAL_SCORE).GetComponent<UISprite>());
        spritesToTranslate.Add(GetButton(GO_BONUS_BLOODPOINTS).GetComponent<UISprite>());

        StartLocalizingSprites(spritesToTranslate);
    }

    public GameObject getBackgroundGO()
    {
        return GetButton(GO_BACKGROUND);
    }


    public UILabel getHitsValue()
    {
        return GetLabel(LABEL_HITS_VALUE);
    }

    public UILabel getTimeRemainingValue()
    {
        return GetLabel(LABEL_TIME_REMAINING_VALUE);
    }

    public UILabel getBonusBloodpointsValue()
    {
        return GetLabel(LABEL_BONUS_BLOODPOINTS_VALUE);
    }

    public UILabel getTotalScoreValue()
    {
        return GetLabel(LABEL_TOTAL_SCORE_VALUE);
    }


    public GameObject GetPanelGO1()
    {
        return GetButton(GO_PANEL_NAME_1);
    }

    public GameObject GetPanelGO2()
    {
        return GetButton(GO_PANEL_NAME_2);
    }

    public List<GameObject> GetUIList()
    {
        // Reads the GameObjectList component on the prefab root, so it requires CreateGUI to have
        // run.
        return GameOverMultiGuiGO.GetComponent<GameObjectList>().List;
    }

    public List<GameObject> GetAllPanels()
    {
        // The order is hits, time remaining, total score, then bonus, the same order GetAllLabels
        // uses, so index i refers to the same row in both lists.
        _panelList.Clear();
        _panelList.Add(GetButton(GO_HITS));
        _panelList.Add(GetButton(GO_TIME_REMAINING));
        _panelList.Add(GetButton(GO_TOTAL_SCORE));
        _panelList.Add(GetButton(GO_BONUS_BLOODPOINTS));

        return _panelList;
    }

    public List<UILabel> GetAllLabels()
    {
        _labelList.Clear();
        _labelList.Add(GetLabel(LABEL_HITS_VALUE));
        _labelList.Add(GetLabel(LABEL_TIME_REMAINING_VALUE));
        _labelList.Add(GetLabel(LABEL_TOTAL_SCORE_VALUE));
        _labelList.Add(GetLabel(LABEL_BONUS_BLOODPOINTS_VALUE));

        return _labelList;
    }


}
