/*
 * Instantiates the shared background prefab and registers its panel and background children in the
 * button table, so they can be fetched by path. Both getters return null with a warning if a path
 * was not found.
 */
using UnityEngine;

public class CommonBackgroundView : CommonView {

    private const string PREFAB_NAME = "Prefabs/GUI/CommonBackground";
    private const string PANEL_NAME = "Camera/Anchor/Panel";
    private const string GO_BACKGROUND = "Camera/Anchor/Panel/Background";

    public GameObject CommonBackgroundGO;
    public bool hasCommonBG = true;

    public CommonBackgroundView()
    {

    }

    public override void CreateGUI()
    {
        CommonBackgroundGO = LoadGUI(PREFAB_NAME);

        InitButtons(CommonBackgroundGO);
    }

    private void InitButtons(GameObject parent)
    {
        AddButton(PANEL_NAME, parent);
        AddButton(GO_BACKGROUND, parent);
    }

    public GameObject getBackgroundGO()
    {
        return GetButton(GO_BACKGROUND);
    }

    public GameObject getPanelGO()
    {
        return GetButton(PANEL_NAME);
    }
}
