/*
 * Loads the trophy room prefab and registers its child objects with the CommonView base under
 * fixed hierarchy paths, then hands out those objects and their NGUI components to callers.
 * CreateGUI has to run before any other member, because it fills trophyRoomGO and does the
 * registration that the path-based getters depend on. Each of the five trophy types has one grid
 * slot holding an episode container and a lock object. The name-based getters go one level
 * further, finding a child named after the trophy with its spaces removed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TrophyRoomView : CommonView {
	
	/// <summary>
	/// Resource path handed to LoadGUI.
	/// </summary>
	private const string PREFAB_NAME				= "Prefabs/Trophy/TrophyRoom";

	/// <summary>
	/// Paths are relative to the loaded prefab root; CENTER_ANCHOR and TOP_ANCHOR end with a slash
	/// so names append directly, while GO_PANEL_NAME does not, so its users add "/" themselves.
	/// </summary>
	private const string GO_PANEL_NAME              = "Camera/Anchor/Panel";
    private const string CENTER_ANCHOR = "Camera/Anchor/Panel/CenterAnchor/";
    private const string TOP_ANCHOR = "Camera/Anchor/Panel/TopAnchor/";

	// Buttons
	private const string BUTTON_CLOSE               = GO_PANEL_NAME + "/TopAnchor/CloseButton";	
	/// <summary>
	/// The item list object carries the UIDraggablePanel returned by getItemListDraggablePanel, and
	/// the grid sits inside it.
	/// </summary>
	private const string GO_ITEM_LIST               = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList";
    private const string GO_ITEM_GRID               = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid";

    private const string HEAD_CONTAINER             = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item0/";
    private const string ARM_CONTAINER				= GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item1/";
    private const string BODY_CONTAINER				= GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item2/";
    private const string LEG_CONTAINER				= GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item3/";
    private const string SOUL_CONTAINER				= GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item4/";

    /// <summary>
    /// Slot order is fixed: Item0 Head, Item1 Arm, Item2 Body, Item3 Leg, Item4 Soul, so Body comes
    /// before Leg.
    /// </summary>
    private const string GO_HEAD_EPISODE = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item0/HeadEpisode";
    private const string GO_ARM_EPISODE = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item1/ArmEpisode";
    private const string GO_BODY_EPISODE = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item2/BodyEpisode";
    private const string GO_LEG_EPISODE = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item3/LegEpisode";
    private const string GO_SOUL_EPISODE = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item4/SoulEpisode";
    
    /// <summary>
    /// Lock objects follow the same slot order as the episode paths.
    /// </summary>
    private const string GO_LOCKED_HEAD = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item0/Lock";
    private const string GO_LOCKED_ARM = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item1/Lock";
    private const string GO_LOCKED_BODY = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item2/Lock";
    private const string GO_LOCKED_LEG = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item3/Lock";
    private const string GO_LOCKED_SOUL = GO_PANEL_NAME + "/CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item4/Lock";

    private const string GO_BACKGROUND = GO_PANEL_NAME + "/CenterAnchor/Background";

    /// <summary>
    /// Resolves to the same path as GO_PANEL_NAME + "/CenterAnchor/NextButton".
    /// </summary>
    private const string BUTTON_NEXT = CENTER_ANCHOR + "NextButton";
    private const string BUTTON_PREVIOUS = CENTER_ANCHOR + "PreviousButton";
    
	/// <summary>
	/// Root of the loaded prefab; it stays null until CreateGUI runs.
	/// </summary>
	public GameObject	 	trophyRoomGO;


	public TrophyRoomView() {
	}

	
    /// <summary>
    /// Loading has to come first, because InitButtons resolves every path under the object LoadGUI
    /// returns.
    /// </summary>
    public override void CreateGUI()
    {
        trophyRoomGO = LoadGUI(PREFAB_NAME);       
		
        InitButtons(trophyRoomGO);
    }
    
	// Gets the gameobject and prepares it for listen buttons' events
	private void InitButtons(GameObject parent)
	{

		// Registers the panel, background, list and grid along with the real buttons, so the
		// getters below can fetch them by the same paths through GetButton.
		AddButton(GO_ARM_EPISODE,				parent);
        AddButton(GO_HEAD_EPISODE, parent);
        AddButton(GO_BODY_EPISODE, parent);
        AddButton(GO_LEG_EPISODE, parent);
        AddButton(GO_SOUL_EPISODE, parent);
        AddButton(GO_LOCKED_ARM, parent);
        AddButton(GO_LOCKED_HEAD, parent);
        AddButton(GO_LOCKED_BODY, parent);
        AddButton(GO_LOCKED_LEG, parent);
        AddButton(GO_LOCKED_SOUL, parent);
        AddButton(BUTTON_CLOSE, parent);
        AddButton(GO_BACKGROUND, parent);
        AddButton(GO_PANEL_NAME, parent);
        AddButton(GO_ITEM_LIST, parent);
        AddButton(GO_ITEM_GRID, parent);

        AddButton(BUTTON_NEXT, parent);
        AddButton(BUTTON_PREVIOUS, parent);
	}

	/// <summary>
	/// Attaches the handler by path, so it only works after CreateGUI has registered BUTTON_CLOSE.
	/// </summary>
	public void AddCloseButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
		AddButtonClickHandler(BUTTON_CLOSE, handler);
	}

	public void AddNextButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
	    AddButtonClickHandler(BUTTON_NEXT, handler);
	}

	public void AddPreviousButtonClickHandler(UIEventListener.VoidDelegate handler)
	{
        AddButtonClickHandler(BUTTON_PREVIOUS, handler);
	}
    
    public GameObject getTrophyRoomGO() {
	    return trophyRoomGO;
	}
    
    public GameObject getItemGridGO() {
	    return GetButton(GO_ITEM_GRID);
	}
    
    /// <summary>
    /// Unity's GetComponent returns null if the item list object has no UIDraggablePanel.
    /// </summary>
    public UIDraggablePanel getItemListDraggablePanel() {
	    return GetButton(GO_ITEM_LIST).GetComponent<UIDraggablePanel>();
	}
	
	public GameObject getNextButtonGO() {
	    return GetButton(BUTTON_NEXT);
	}
	
	public GameObject getPreviousButtonGO() {
        return GetButton(BUTTON_PREVIOUS);
    }

    /// <summary>
    /// Maps each of the five trophy types to its slot's lock object; any other value falls to
    /// default and returns null, so callers must pass one of the five.
    /// </summary>
    private GameObject getLockGO(TrophyType type) {
        GameObject lockGO = null;
        switch (type) {
            case TrophyType.Head:
                lockGO = GetButton(GO_LOCKED_HEAD);
                break;
            case TrophyType.Arm:
                lockGO = GetButton(GO_LOCKED_ARM);
                break;
            case TrophyType.Body:
                lockGO = GetButton(GO_LOCKED_BODY);
                break;
            case TrophyType.Leg:
                lockGO = GetButton(GO_LOCKED_LEG);
                break;
            case TrophyType.Soul:
                lockGO = GetButton(GO_LOCKED_SOUL);
                break;
            default:
                break;
        }
        return lockGO;
    }

    /// <summary>
    /// GetComponentInChildren returns the first UISprite found on the lock object or beneath it;
    /// getLockLabel does the same for UILabel.
    /// </summary>
    public UISprite getLockSprite(TrophyType type){
        return getLockGO(type).GetComponentInChildren<UISprite>();
     }

    public UILabel getLockLabel(TrophyType type){
        return getLockGO(type).GetComponentInChildren<UILabel>();
    }
    
    /// <summary>
    /// Mirrors getLockGO but returns the episode container, and returns null for any type outside
    /// the five cases.
    /// </summary>
    public GameObject getPartGO(TrophyType type) {
        GameObject episodeGO = null;
        switch (type) {                        
            case TrophyType.Head:
                episodeGO = GetButton(GO_HEAD_EPISODE);
                break;
            case TrophyType.Arm:
                episodeGO = GetButton(GO_ARM_EPISODE);
                break;                          
            case TrophyType.Body:
                episodeGO = GetButton(GO_BODY_EPISODE);
                break;                          
            case TrophyType.Leg:
                episodeGO = GetButton(GO_LEG_EPISODE);
                break;                          
            case TrophyType.Soul:
                episodeGO = GetButton(GO_SOUL_EPISODE);
                break;
            default:
                break;
        }        
        return episodeGO;
	}            

    /// <summary>
    /// The trophy name with spaces stripped must match a child of the episode container, e.g. "Iron
    /// Arm" looks up "IronArm"; only spaces are removed, and a missing child or a null name throws.
    /// </summary>
    public UISprite getTrophySprite(TrophyType type, string name) {   
        string trophyName = name.Replace(" ", string.Empty);
        return getPartGO(type).transform.FindChild(trophyName).transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();              
 	}
    
    /// <summary>
    /// Same lookup as getTrophySprite, but it reads the "Label" child's UILabel.
    /// </summary>
    public UILabel getTrophyLabel(TrophyType type, string name)
    {
        string trophyName = name.Replace(" ", string.Empty);
        return getPartGO(type).transform.FindChild(trophyName).transform.FindChild("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Same lookup, reading the "AcquiredLabel" child.
    /// </summary>
    public UILabel getTrophyAcquiredLabel(TrophyType type, string name)
    {
        string trophyName = name.Replace(" ", string.Empty);
        return getPartGO(type).transform.FindChild(trophyName).transform.FindChild("AcquiredLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// Unlike the type-only overload, which reads the slot-wide lock object, this reads a
    /// per-trophy "LockSprite" child.
    /// </summary>
    public UISprite getLockSprite(TrophyType type, string name) {
        string trophyName = name.Replace(" ", string.Empty);
        return getPartGO(type).transform.FindChild(trophyName).transform.FindChild("LockSprite").GetComponent<UISprite>();
    }

    public GameObject getBackgroundGO() {
        return GetButton(GO_BACKGROUND);
    }

    public GameObject getPanelGO() {
        return GetButton(GO_PANEL_NAME);
    }

    /// <summary>
    /// Reads the GameObjectList component on the root, so trophyRoomGO must already be loaded.
    /// </summary>
    public System.Collections.Generic.List<GameObject> getUIList() {
        return this.trophyRoomGO.GetComponent<GameObjectList>().List;
	}
}
