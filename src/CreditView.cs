/*
 * Loads the credits screen, registers its panel and back button by path, and lets a caller attach
 * the back click handler. GetCreditPanel returns the registered panel child, while creditGO holds
 * the prefab root.
 */
using UnityEngine;

public class CreditView : CommonView {

    private const string PREFAB_NAME = "Prefabs/GUI/Credit";

    private const string PANEL_NAME = "Camera/Anchor/Panel";
    private const string BTN_BACK = "Camera/Anchor/Panel/BackButton";

    public GameObject creditGO;

    public CreditView()
    {

    }

    public override void CreateGUI()
    {
        GameObject panel = LoadGUI(PREFAB_NAME);
        Initialize(panel);
    }

    protected override void Initialize(GameObject panel)
    {
        // The base Initialize is not called; its body in CommonView is empty.
        InitButtons(panel);
        this.creditGO = panel;
    }

    protected void InitButtons(GameObject panel)
    {
        AddButton(PANEL_NAME, panel);
        AddButton(BTN_BACK, panel);
    }

    public void AddBackClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BTN_BACK, handler);
    }

    public GameObject GetCreditPanel()
    {
        return GetButton(PANEL_NAME);
    }
}
