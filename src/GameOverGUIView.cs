/*
 * Builds the single-player game-over screen from the GameOverGUI prefab and exposes its three
 * panels, navigation buttons and four score rows. CreateGUI loads the prefab, registers button and
 * label paths with the CommonView base, and then localizes the sprite on each score row's
 * background. That last step depends on those backgrounds having been registered as buttons first.
 * Callers add and remove click handlers by path, and fetch the score rows either one at a time or
 * as two lists whose entries match index by index.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameOverGUIView : CommonView
{
    // Location and name of prefab file 
    public const string PREFAB_NAME = "Prefabs/GUI/GameOverGUI";

    // top node name of hud anchors

    public const string GO_PANEL_NAME = ""; // an example, dont remove
    /// <summary>
    /// The three panel roots are registered as buttons only so that getPanelGO_One, getPanelGO_Two
    /// and getPanelGO_Three can return them.
    /// </summary>
    public const string GO_PANEL_NAME_1 = "Camera/Anchor/Panel_1";
    public const string GO_PANEL_NAME_2 = "Camera/Anchor/Panel_2";
    public const string GO_PANEL_NAME_3 = "Camera/Anchor/Panel_3";

    public const string CONT_BUTTONS_1 = "Camera/Anchor/Panel_1/ButtonsContainer/";
    public const string CONT_BUTTONS_2 = "Camera/Anchor/Panel_2/ButtonsContainer/";
    public const string CENTER = "Camera/Anchor/Panel_3/CenterPart/";

    // Panels from game score stats
    public const string GO_BODY_PARTS = "Camera/Anchor/Panel_3/CenterPart/ScoreArea/Body Parts/ItemBackground";
    public const string GO_BLOODPOINTS_ACQUIRED = "Camera/Anchor/Panel_3/CenterPart/ScoreArea/Bloodpoints Acquired/ItemBackground";
    public const string GO_TIME_REMAINING = "Camera/Anchor/Panel_3/CenterPart/ScoreArea/Time Remaining/ItemBackground";
    public const string GO_TOTAL_BLOODPOINTS = "Camera/Anchor/Panel_3/CenterPart/ScoreArea/Total Bloodpoints/ItemBackground";
    public const string GO_BACKGROUND = "Camera/Anchor/Panel_3/CenterPart/Background";

    /// <summary>
    /// The Home button sits in Panel_1's container, while the rest sit under Panel_2. For example,
    /// BUTTON_PLAY_AGAIN becomes "Camera/Anchor/Panel_2/ButtonsContainer/Buttons/PlayAgainButton".
    /// </summary>
    public const string BUTTON_HOME = CONT_BUTTONS_1 + "HomeButton";
    public const string BUTTONS_CONTAINER = CONT_BUTTONS_2 + "Buttons/";
    public const string BUTTON_PLAY_AGAIN = BUTTONS_CONTAINER + "PlayAgainButton";
    public const string BUTTON_SHOP = BUTTONS_CONTAINER + "ShopButton";
    public const string BUTTON_TROPHY = BUTTONS_CONTAINER + "TrophyButton";
    public const string BUTTON_APPS = BUTTONS_CONTAINER + "AppsButton";
    public const string BUTTON_OPTIONS = BUTTONS_CONTAINER + "OptionsButton";

    public const string LABEL_BODY_PARTS_VALUE = CENTER + "ScoreArea/Body Parts/Value";
    public const string LABEL_BLOODPOINT_ACQUIRED_VALUE = CENTER + "ScoreArea/Bloodpoints Acquired/Value";
    public const string LABEL_TOTAL_BLOODPOINT_VALUE = CENTER + "ScoreArea/Total Bloodpoints/Value";
    public const string LABEL_TIME_REMAINING_VALUE = CENTER + "ScoreArea/Time Remaining/Value";

    /// <summary>
    /// The instantiated prefab root, set in CreateGUI. GetUIList reads its GameObjectList
    /// component.
    /// </summary>
    public GameObject GameOverGuiGO;

    /// <summary>
    /// These lists are reused by get_allPanel and get_LabelList.
    /// </summary>
    List<GameObject> Panel_List = new List<GameObject>();
    List<UILabel> label_list = new List<UILabel>();

    // Create a prefab of the GUI (called only once)
    public override void CreateGUI()
    {
        GameOverGuiGO = LoadGUI(PREFAB_NAME);

        // Buttons are registered before InitLocalization, which fetches the score backgrounds
        // through GetButton.
        InitButtons(GameOverGuiGO);
        InitLabels(GameOverGuiGO);

        InitLocalization(GameOverGuiGO);
    }

    // component with resides on the prefab. (set sprite)
    private void InitButtons(GameObject parent)
    {
        AddButton(BUTTON_PLAY_AGAIN, parent);
        AddButton(BUTTON_APPS, parent);
        AddButton(BUTTON_TROPHY, parent);
        AddButton(BUTTON_HOME, parent);
        AddButton(BUTTON_SHOP, parent);
        AddButton(GO_PANEL_NAME_1, parent);
        AddButton(GO_PANEL_NAME_2, parent);
        AddButton(GO_PANEL_NAME_3, parent);
        AddButton(GO_BACKGROUND, parent);
        AddButton(BUTTON_OPTIONS, parent);

        // these could be buttons?
        AddButton(GO_BODY_PARTS, parent);
        AddButton(GO_TIME_REMAINING, parent);
        AddButton(GO_BLOODPOINTS_ACQUIRED, parent);
        AddButton(GO_TOTAL_BLOODPOINTS, parent);
    }

    private void InitLabels(GameObject parent)
    {
        AddLabel(LABEL_BODY_PARTS_VALUE, parent);
        AddLabel(LABEL_BLOODPOINT_ACQUIRED_VALUE, parent);
        AddLabel(LABEL_TIME_REMAINING_VALUE, parent);
        AddLabel(LABEL_TOTAL_BLOODPOINT_VALUE, parent);
    }

    // localize the sprites of each score panel
    private void InitLocalization(GameObject parent) 
    {
        List<UISprite> spritesToTranslate = new List<UISprite>();

        // Each score background must carry a UISprite. The four sprites are handed to the base
        // class together for localization.
        spritesToTranslate.Add(GetButton(GO_BODY_PARTS).GetComponent<UISprite>());
        spritesToTranslate.Add(GetButton(GO_BLOODPOINTS_ACQUIRED).GetComponent<UISprite>());
        spritesToTranslate.Add(GetButton(GO_TIME_REMAINING).GetComponent<UISprite>());
        spritesToTranslate.Add(GetButton(GO_TOTAL_BLOODPOINTS).GetComponent<UISprite>());

        StartLocalizingSprites(spritesToTranslate);
    }

    public void addPlayAgainButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_PLAY_AGAIN, handler);
    }
    /// <summary>
    /// Removal only detaches the handler if it is the same delegate that was passed to the matching
    /// add call.
    /// </summary>
    public void removePlayAgainButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        RemoveButtonClickHandler(BUTTON_PLAY_AGAIN, handler);
    }

    public void addShopButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_SHOP, handler);
    }

    public void removeShopButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        RemoveButtonClickHandler(BUTTON_SHOP, handler);
    }

    public void addTrophyButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_TROPHY, handler);
    }
    public void removeTrophyButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        RemoveButtonClickHandler(BUTTON_TROPHY, handler);
    }

    public void addAppsButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_APPS, handler);
    }
    public void removeAppsButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        RemoveButtonClickHandler(BUTTON_APPS, handler);
    }

    public void addHomeButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_HOME, handler);
    }

    public void removeHomeButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        RemoveButtonClickHandler(BUTTON_HOME, handler);
    }
    public void addOptionsButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_OPTIONS, handler);
    }

    public void removeOptionsButtonClickHandler(UIEventListener.VoidDelegate handler)
    {
        RemoveButtonClickHandler(BUTTON_OPTIONS, handler);
    }

    public GameObject getBackgroundGO()
    {
        return GetButton(GO_BACKGROUND);
    }

    public UILabel getBodyPartsValue()
    {
        return GetLabel(LABEL_BODY_PARTS_VALUE);
    }

    public UILabel getBloodpointsAcquiredValue()
    {
        return GetLabel(LABEL_BLOODPOINT_ACQUIRED_VALUE);
    }

    public UILabel getTotalBloodpointsValue()
    {
        return GetLabel(LABEL_TOTAL_BLOODPOINT_VALUE);
    }

    public UILabel getTimeRemainingValue()
    {
        return GetLabel(LABEL_TIME_REMAINING_VALUE);
    }

    public GameObject getPanelGO_One()
    {
        return GetButton(GO_PANEL_NAME_1);
    }
    public GameObject getPanelGO_Two()
    {
        return GetButton(GO_PANEL_NAME_2);
    }

    public GameObject getPanelGO_Three()
    {
        return GetButton(GO_PANEL_NAME_3);
    }

    public List<GameObject> GetUIList()
    {
        // Returns the list held by the GameObjectList component on the prefab root, so it is only
        // usable after CreateGUI.
        return GameOverGuiGO.GetComponent<GameObjectList>().List;
    }

    public List<GameObject> get_allPanel()
    {
        // The same list object is cleared and refilled on each call, so a list returned earlier
        // changes its contents when this is called again.
        Panel_List.Clear();
        Panel_List.Add(GetButton(GO_BODY_PARTS));
        Panel_List.Add(GetButton(GO_TIME_REMAINING));
        Panel_List.Add(GetButton(GO_BLOODPOINTS_ACQUIRED));
        Panel_List.Add(GetButton(GO_TOTAL_BLOODPOINTS));

        return Panel_List;

    }
    public List<UILabel> get_LabelList()
    {
        // The labels are added in the same order as the panels in get_allPanel: body parts, time
        // remaining, bloodpoints acquired, then total. Index i in one list therefore matches index
        // i in the other.
        label_list.Clear();
        label_list.Add(GetLabel(LABEL_BODY_PARTS_VALUE));
        label_list.Add(GetLabel(LABEL_TIME_REMAINING_VALUE));
        label_list.Add(GetLabel(LABEL_BLOODPOINT_ACQUIRED_VALUE));
        label_list.Add(GetLabel(LABEL_TOTAL_BLOODPOINT_VALUE));

        return label_list;
    }
    
}
