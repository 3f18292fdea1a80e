/*
 * Builds the blood point purchase menu from its prefab and lets callers hook click handlers onto
 * its option and cancel buttons by path. CreateGUI loads and instantiates the prefab through the
 * base class. Initialize then registers the buttons and caches the root, after which the
 * Add...ClickHandler methods and GetBloodPointPanel can be used.
 */
using UnityEngine;

public class BloodPointSelectionView : CommonView
{

    private const string PREFAB_NAME = "Prefabs/GUI/BuyBloodPointsMenu";

    private const string PANEL_NAME = "Camera/Anchor/Panel/";

    private const string BTN_OPTION_1 = "Camera/Anchor/Panel/Option1Button";

    private const string BTN_OPTION_2 = "Camera/Anchor/Panel/Option2Button";

    private const string BTN_OPTION_3 = "Camera/Anchor/Panel/Option3Button";

    private const string BTN_OPTION_4 = "Camera/Anchor/Panel/Option4Button";

    private const string BTN_OPTION_5 = "Camera/Anchor/Panel/Option5Button";

    private const string BTN_OPTION_6 = "Camera/Anchor/Panel/Option6Button";

    private const string BTN_CANCEL = "Camera/Anchor/Panel/CancelButton";


    private GameObject _bloodPointPanel;

    public BloodPointSelectionView()
    {

    }

    /// <summary>
    /// Must run before any handler is added, since AddButtonClickHandler only finds buttons that
    /// InitButtons has registered.
    /// </summary>
    public override void CreateGUI()
    {

        base.CreateGUI();

        GameObject panel = LoadGUI(PREFAB_NAME);

        Initialize(panel);
    }

    protected override void Initialize(GameObject panel)
    {
        // The base Initialize and InitLabels run first and the root is cached last, so
        // GetBloodPointPanel returns null until this has finished.
        base.Initialize(panel);
        InitLabels(panel);
        InitButtons(panel);
        this._bloodPointPanel = panel;
    }

    protected void InitLabels(GameObject panel)
    {
    }

    /// <summary>
    /// Only options 1 to 3 and Cancel go into the button table. A handler added for option 4, 5 or
    /// 6 finds no entry, so the base class only logs a warning.
    /// </summary>
    protected void InitButtons(GameObject panel)
    {
        AddButton(BTN_OPTION_1, panel);
        AddButton(BTN_OPTION_2, panel);
        AddButton(BTN_OPTION_3, panel);
        AddButton(BTN_CANCEL, panel);
    }

    //---Click Handlers --------------------------------------------------------

    public void AddOption1ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_OPTION_1, handler);
    }

    public void AddOption2ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_OPTION_2, handler);
    }

    public void AddOption3ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_OPTION_3, handler);
    }

    public void AddOption4ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_OPTION_4, handler);
    }

    public void AddOption5ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_OPTION_5, handler);
    }

    public void AddOption6ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_OPTION_6, handler);
    }

    public void AddCancelClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_CANCEL, handler);
    }

    //--- Public -------------------------------------------------------------

    /// <summary>
    /// Get the blood point panel game object.
    /// </summary>
    /// <returns></returns>
    public GameObject GetBloodPointPanel()
    {
        // This is the instantiated prefab root returned by LoadGUI, not the child at PANEL_NAME.
        return _bloodPointPanel;
    }


}
