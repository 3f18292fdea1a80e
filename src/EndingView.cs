/*
 * Builds the ending screen from its prefab. Two container objects, the message group and the
 * moving-text group, go into the button table, and four sprites inside them go into the sprite
 * table. The getters look these up by path and return null with a warning if CreateGUI has not
 * registered them.
 */
using UnityEngine;

public class EndingView : CommonView
{
    private const string PREFAB_NAME = "Prefabs/GUI/EndingGUI";

    private const string PANEL_NAME = "Camera/Anchor/Panel";
    private const string GO_MOVINGTEXTS = "Camera/Anchor/Panel/MovingTextsGO";
    private const string SPRITE_MOVINGTEXTS = "Camera/Anchor/Panel/MovingTextsGO/Sprite";
    private const string SPRITE_RENBETEC = "Camera/Anchor/Panel/MovingTextsGO/RenbeTecSprite";
    private const string GO_MESSAGE = "Camera/Anchor/Panel/MessageGO";
    private const string SPRITE_TITLE_MESSAGE = "Camera/Anchor/Panel/MessageGO/CongratsSprite";
    private const string SPRITE_DESC_MESSAGE = "Camera/Anchor/Panel/MessageGO/DescSprite";

    public GameObject EndingGO;

    public EndingView()
    {

    }

    public override void CreateGUI()
    {
        EndingGO = LoadGUI(PREFAB_NAME);

        // The two registrations are independent, and each resolves its paths from the prefab root,
        // so their order does not matter.
        InitGameObjects(EndingGO);
        InitSprites(EndingGO);
    }

    private void InitGameObjects(GameObject parent)
    {
        AddButton(GO_MESSAGE, parent);
        AddButton(GO_MOVINGTEXTS, parent);
    }

    private void InitSprites(GameObject parent)
    {
        // Registering these in the sprite table also makes them the set that the base
        // StartLocalizingSprites() would localize.
        AddSprite(SPRITE_TITLE_MESSAGE, parent);
        AddSprite(SPRITE_DESC_MESSAGE, parent);
        AddSprite(SPRITE_MOVINGTEXTS, parent);
        AddSprite(SPRITE_RENBETEC,parent);
    }

    public GameObject getMessageGO()
    {
        return GetButton(GO_MESSAGE);
    }

    public GameObject getMovingTextGO()
    {
        return GetButton(GO_MOVINGTEXTS);
    }

    public UISprite getMessageTitleSprite()
    {
        return GetSprite(SPRITE_TITLE_MESSAGE);
    }

    public UISprite getMessageDescSprite()
    {
        return GetSprite(SPRITE_DESC_MESSAGE);
    }

    public UISprite getRenbeTecSprite()
    {
        return GetSprite(SPRITE_RENBETEC);
    }
    public UISprite getMovingTextSprite()
    {
        return GetSprite(SPRITE_MOVINGTEXTS);
    }
}
