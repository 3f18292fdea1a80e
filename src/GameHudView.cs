/*
 * Builds the in-game HUD from the NewGameHud prefab and gives game code typed access to its
 * labels, buttons and anchor panels. CreateGUI loads the prefab, and Initialize registers each
 * label and button path with the CommonView base so later calls can look them up by path. It then
 * caches the alpha controllers of the left and right anchors and keeps the root object. The
 * setters write formatted numbers or swap sprites and active children. The Add*Handler methods
 * attach caller delegates to the Jump, Fire, Pause, Sound and weapon controls, so they only work
 * once CreateGUI has run.
 */
using UnityEngine;

using System.Globalization;
using System.Collections.Generic;


public class GameHudView : CommonView
{
    // Location and name of prefab file 
    private const string PREFAB_NAME = "Prefabs/GUI/NewGameHud";

    // top node name of hud anchors
    private const string LEFT_ANCHOR = "LeftAnchor/";
    private const string RIGHT_ANCHOR = "RightAnchor/";
    private const string TOP_ANCHOR = "TopAnchor/";

    /// <summary>
    /// Cached in Init from the RightAnchor and LeftAnchor nodes. SetRightAlpha and SetLeftAlpha use
    /// them to fade each whole side of the HUD at once.
    /// </summary>
    private UIPanelAlpha rightPanel;
    private UIPanelAlpha leftPanel;

    // note: UIButtons are not buttons, but rather they are objects that can have 
    // event handlers attached and can be used like buttons

    // Jump Buttons
    private const string BUTTON_JUMP = LEFT_ANCHOR + "Jump";

    /// <summary>
    /// Paths are relative to the prefab root and built by joining strings, so LEFT_ANCHOR +
    /// "BoosterButton" becomes "LeftAnchor/BoosterButton". Renaming a node in the prefab means
    /// changing the matching string here.
    /// </summary>
    private const string BUTTON_BOOSTER = LEFT_ANCHOR + "BoosterButton";
    private const string BUTTON_SHEILD = LEFT_ANCHOR + "ShieldButton";
    private const string LABEL_BOOSTER_COUNT = LEFT_ANCHOR + "BoosterCountLabel";
    private const string LABEL_SHIELD_COUNT = LEFT_ANCHOR + "ShieldCountLabel";

    /// <summary>
    /// Unlike the other paths, this one has no anchor prefix, so it is looked up directly under the
    /// prefab root.
    /// </summary>
    private const string SLIDER_WEAPON_HEAT = "WeaponHeatBar";
    // Fire Button
    private const string BUTTON_FIRE = RIGHT_ANCHOR + "Fire";

    // Weapons
    private const string BUTTON_WEAPON1 = RIGHT_ANCHOR + "WeaponSelect1";
    private const string BUTTON_WEAPON2 = RIGHT_ANCHOR + "WeaponSelect2";
    private const string BUTTON_WEAPON3 = RIGHT_ANCHOR + "WeaponSelect3";

    private const string BUTTON_INFINITY = TOP_ANCHOR + "Infinity";

    // Pause Button
    private const string BUTTON_PAUSE = TOP_ANCHOR + "Pause";

    // Sound Button
    private const string BUTTON_SOUND = TOP_ANCHOR + "SoundSetting";

    // Sound FX
    private const string BUTTON_SOUNDFX = TOP_ANCHOR + "FXSetting";

    // Top anchor Labels and sliders
    private const string LABEL_BULLET = TOP_ANCHOR + "BulletLabel";

    private const string LABEL_BEST_LABEL = TOP_ANCHOR + "BestLabel";
    private const string LABEL_BEST_SCORE = TOP_ANCHOR + "BestScore";
    private const string LABEL_CURRENT_SCORE = TOP_ANCHOR + "Current Score";
    private const string LABEL_HIT_COUNT = TOP_ANCHOR + "HitCount";
    private const string LABEL_BLOOD_COUNT = TOP_ANCHOR + "BloodCount";

    private const string LABEL_BULLET_LEFT = TOP_ANCHOR + "BulletLabel";
    private const string LABEL_BULLET_MAX = TOP_ANCHOR + "BulletMax";
    private const string LABEL_BULLET_REMAININGBP = TOP_ANCHOR + "RemainingBP";

    private const string SLIDER_BULLET = TOP_ANCHOR + "BulletBar";

    // Node of the right and left anchors
    private const string LEFT_ANCHOR_GO = "LeftAnchor";
    /// <summary>
    /// These have no trailing slash, so they name the anchor nodes themselves rather than serving
    /// as prefixes. InitButtons registers them so Init can read their UIPanelAlpha components.
    /// </summary>
    private const string RIGHT_ANCHOR_GO = "RightAnchor";

    private const string BG_CAMERA = "Camera/CameraBG";

    private GameObject _gamHUDPanel;

    // Used for formatting strings
    CultureInfo ci = new CultureInfo("en-us");

    public GameHudView()
    {

    }

    // Create a prefab of the GUI (called only once)
    public override void CreateGUI()
    {
        // LoadGUI instantiates the prefab. Initialize then registers its parts; every getter and
        // setter below depends on this having run first.
        GameObject panel = LoadGUI(PREFAB_NAME);
        Initialize(panel);
    }

    protected override void Initialize(GameObject panel)
    {
        // Labels and buttons are registered before Init runs, because Init fetches the anchor
        // nodes through GetButton.
        InitLabels(panel);
        InitButtons(panel);

        Init();

        // _gamHUDPanel is stored last. ShowGameHUDPanel and GetGameHUDPanel read it.
        _gamHUDPanel = panel;
    }

    protected void InitLabels(GameObject panel)
    {
        AddLabel(LABEL_BULLET, panel);
        AddLabel(LABEL_BEST_LABEL, panel);
        AddLabel(LABEL_BEST_SCORE, panel);
        AddLabel(LABEL_CURRENT_SCORE, panel);
        AddLabel(LABEL_HIT_COUNT, panel);
        AddLabel(LABEL_BLOOD_COUNT, panel);
        AddLabel(LABEL_BULLET_LEFT, panel);
        AddLabel(LABEL_BULLET_MAX, panel);
        AddLabel(LABEL_BOOSTER_COUNT, panel);
        AddLabel(LABEL_BULLET_REMAININGBP, panel);
    }

    protected void InitButtons(GameObject panel)
    {
        AddButton(BUTTON_PAUSE, panel);
        AddButton(BUTTON_SOUND, panel);
        AddButton(BUTTON_SOUNDFX, panel);
        AddButton(SLIDER_BULLET, panel);
        AddButton(BUTTON_INFINITY, panel);
        AddButton(BUTTON_BOOSTER, panel);
        AddButton(LEFT_ANCHOR_GO, panel);
        AddButton(RIGHT_ANCHOR_GO, panel);
        AddButton(BG_CAMERA, panel);
    }

    private void Init()
    {
        // The right and left anchors must already be registered by InitButtons. They must also
        // carry a UIPanelAlpha component, or the fade setters will have nothing to act on.
        rightPanel = GetButton(RIGHT_ANCHOR_GO).GetComponent<UIPanelAlpha>();
        leftPanel = GetButton(LEFT_ANCHOR_GO).GetComponent<UIPanelAlpha>();
    }

    public void SetRightAlpha(float minAlpha, float maxAlpha, float duration)
    {
        // Mathf.Lerp clamps its third argument to 0..1, so "duration" acts as the blend factor.
        // For example, min 0.2, max 1 and duration 0.5 give 0.6, and any duration of 1 or more
        // gives maxAlpha.
        rightPanel.alpha = Mathf.Lerp(minAlpha, maxAlpha, duration);
    }

    public void SetLeftAlpha(float minAlpha, float maxAlpha, float duration)
    {
        leftPanel.alpha = Mathf.Lerp(minAlpha, maxAlpha, duration);
    }

    public void SetBullets(int numBullets)
    {
        SetLabelText(LABEL_BULLET, numBullets.ToString());
    }

    // The remaining Blood Point
    public void SetRemainingBP(int bloodPoint)
    {
        // "N00" with the en-us culture in ci inserts comma group separators and shows no decimals,
        // so 12345 is shown as "12,345" whatever the device's language.
        SetLabelText(LABEL_BULLET_REMAININGBP, bloodPoint.ToString("N00", ci));
    }

    public void SetBoosterCount(int boosterCount)
    {
        SetLabelText(LABEL_BOOSTER_COUNT, boosterCount.ToString());
    }

    public void SetShieldCount(int shieldCount)
    {
        SetLabelText(LABEL_SHIELD_COUNT, shieldCount.ToString());
    }

    public void setBoosterUsedEnabled(bool enabled)
    {
        // Only the sprite on the "Background" child changes here; the BoxCollider is left alone.
        // EnableButtonBooster is the method that also blocks or allows input.
        string sp = string.Empty;

        if (enabled)
        {
            sp = "items_booster_normal";
        }
        else
        {
            sp = "items_booster_disabled";
        }

        GetButtonBooster().transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = sp;
    }

    public void setShieldUsedEnabled(bool enabled)
    {
        string sp = string.Empty;
        if (enabled)
        {
            sp = "items_shield_normal";
        }
        else
        {
            sp = "items_shield_disabled";
        }

        GetButtonShield().transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = sp;
    }

    public void SetBulletLeft(int numBulletsLeft)
    {
        SetLabelText(LABEL_BULLET, numBulletsLeft.ToString());
    }

    public void SetBestLabel(int bestLabel)
    {
        SetLabelText(LABEL_BEST_LABEL, bestLabel.ToString());
    }

    public void SetBestScore(int bestScore)
    {
        // The best score uses en-us grouping, giving "12,345 m". The current score in
        // SetCurrentScore uses plain ToString, giving "12345 m".
        SetLabelText(LABEL_BEST_SCORE, bestScore.ToString("N00", ci) + " m");
    }

    public void SetCurrentScore(int currentScore)
    {
        SetLabelText(LABEL_CURRENT_SCORE, currentScore.ToString() + " m");
    }

    public void SetHitCount(int hitCount)
    {
        SetLabelText(LABEL_HIT_COUNT, hitCount.ToString());
    }

    public void SetBloodCount(long bloodCount)
    {
        SetLabelText(LABEL_BLOOD_COUNT, bloodCount.ToString());
    }

    public void SetBulletMax(int maxBullets)
    {
        SetLabelText(LABEL_BULLET_MAX, maxBullets.ToString());
    }

    public void SetSoundOnOff(bool isOn)
    {
        // Background2 is the "on" image and Background1 the "off" image. Each branch turns one on
        // and the other off, so exactly one shows after the call.
        if (isOn)
        {
            GetButton(BUTTON_SOUND).transform.FindChild("Background2").transform.gameObject.SetActive(true);
            GetButton(BUTTON_SOUND).transform.FindChild("Background1").transform.gameObject.SetActive(false);
        }
        else
        {
            GetButton(BUTTON_SOUND).transform.FindChild("Background1").transform.gameObject.SetActive(true);
            GetButton(BUTTON_SOUND).transform.FindChild("Background2").transform.gameObject.SetActive(false);
        }
    }

    public void SetSoundFX(bool isOn)
    {
        if (isOn)
        {
            GetButton(BUTTON_SOUNDFX).transform.FindChild("Background2").transform.gameObject.SetActive(true);
            GetButton(BUTTON_SOUNDFX).transform.FindChild("Background1").transform.gameObject.SetActive(false);
        }
        else
        {
            GetButton(BUTTON_SOUNDFX).transform.FindChild("Background1").transform.gameObject.SetActive(true);
            GetButton(BUTTON_SOUNDFX).transform.FindChild("Background2").transform.gameObject.SetActive(false);
        }
    }

    public void EnableButtonBooster(bool enable)
    {
        // Enabling restores the normal sprite and turns the collider back on so the button takes
        // touches again. Disabling shows the "runningout" sprite, turns off the collider so taps
        // are ignored, and resets the booster count label to 0.
        if (enable)
        {
            GetButtonBooster().transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "items_booster_normal";
            GetButtonBooster().GetComponent<UnityEngine.BoxCollider>().enabled = true;
        }
        else
        {
            GetButtonBooster().transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "items_booster_runningout";
            GetButtonBooster().GetComponent<UnityEngine.BoxCollider>().enabled = false;
            SetBoosterCount(0);
        }
    }

    // Adds a Jump button event handler to the Jump UIButton
    public void AddJumpClickHandler(UIEventListener.VoidDelegate handler)
    {
        // Click handlers take a VoidDelegate and fire once per completed tap on the named node.
        AddButtonClickHandler(BUTTON_JUMP, handler);
    }

    public void AddJumpPressHandler(UIEventListener.BoolDelegate handler)
    {
        // A BoolDelegate press handler is called with true when the Jump node is pressed and false
        // when it is released. This lets callers act while the button is held, which a click
        // handler does not allow.
        AddButtonPressHandler(BUTTON_JUMP, handler);
    }

    public void AddBoosterClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_BOOSTER, handler);
    }

    // Adds a Pause button event handler to the Pause UIButton
    public void AddPauseClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_PAUSE, handler);
    }

    // Adds a Sound button event handler to the Sound UIButton
    public void AddSoundClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_SOUND, handler);
    }

    // Adds a SoundFX button event handler to the SoundFX UIButton
    public void AddSoundFXClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_SOUNDFX, handler);
    }

    public void AddFirePressHandler(UIEventListener.BoolDelegate handler)
    {
        AddButtonPressHandler(BUTTON_FIRE, handler);
    }

    // Adds a Weapon 1 button event handler to the Weapon1 UIButton
    public void AddWeapon1ClickHandler(UIEventListener.VoidDelegate handler)
    {
        AddButtonClickHandler(BUTTON_WEAPON1, handler);
    }

    public void ShowGameHUDPanel(bool show)
    {
        // Shows or hides the whole HUD root. It must follow CreateGUI, because _gamHUDPanel is
        // unset until then.
        _gamHUDPanel.SetActive(show);   
    }

    // Shows the Weapon1 UIButton
    public void ShowWeaponButtonOne(bool show)
    {
        GetButton(BUTTON_WEAPON1).SetActive(show);
       
    }

    public void ShowWeaponButtonTwo(bool show)
    {
        GetButton(BUTTON_WEAPON2).SetActive(show);
       
    }
    // Shows the Pause UIButton
    public void ShowPauseButton(bool show)
    {
        GetButton(BUTTON_PAUSE).SetActive(show);
        
    }

    public void ShowInfinity(bool show)
    {
        GetButton(BUTTON_INFINITY).SetActive(show);
        // Both branches pass !show, so the bullet count and max labels always take the opposite
        // visibility to the infinity node. For example, ShowInfinity(true) shows the infinity node
        // and fades both labels to alpha 0.
        if (show)
        {
            ShowLabelBulletMax(!show);
            ShowLabelBulletLeft(!show);
        }
        else
        {
            ShowLabelBulletMax(!show);
            ShowLabelBulletLeft(!show);
        }
    }

    // Gets the Weapon1 UIButton
    public GameObject GetWeaponButton1()
    {
        return GetButton(BUTTON_WEAPON1);
    }

    public GameObject GetWeaponButton2()
    {
        return GetButton(BUTTON_WEAPON2);
    }

    public GameObject GetWeaponButton3()
    {
        return GetButton(BUTTON_WEAPON3);

    }

    // Gets all weapon UIButtons
    public List<GameObject> GetWeaponAllWeaponButton() 
    {
        // A new list is built on each call, always in the order weapon 1, 2, 3, so index 0 is
        // weapon 1.
        List<GameObject> list = new List<GameObject>();
        list.Add(GetWeaponButton1());
        list.Add(GetWeaponButton2());
        list.Add(GetWeaponButton3());
        return list;
    }

    // Gets the Fire UIButton
    public GameObject GetFireButton()
    {
        return GetButton(BUTTON_FIRE);
    }

    // Gets the Jump UIButton
    public GameObject GetJumpButton()
    {
        return GetButton(BUTTON_JUMP);
    }

    // Gets the Pause UIButton
    public GameObject GetPauseButton()
    {
        return GetButton(BUTTON_PAUSE);
    }

    public GameObject GetBulletSliderButton()
    {
        return GetButton(SLIDER_BULLET);
    }

    public GameObject GetHeatSlideButton()
    {
        return GetButton(SLIDER_WEAPON_HEAT);
    }

    // Gets the Num Bullets Label
    public UILabel GetNumBullets()
    {
        return GetLabel(LABEL_BULLET);
    }

    public UILabel GetNumBulletsMax()
    {
        return GetLabel(LABEL_BULLET_MAX);
    }

    public GameObject GetCameraBG()
    {
        return GetButton(BG_CAMERA);
    }

    public GameObject GetButtonBooster()
    {
        return GetButton(BUTTON_BOOSTER);
    }

    public GameObject GetButtonShield()
    {
        return GetButton(BUTTON_SHEILD);
    }

    public GameObject GetGameHUDPanel()
    {
       return  _gamHUDPanel;
    }

    private void ShowLabelBulletLeft(bool show)
    {
        // Only the alpha changes, not the active state, so the label stays active and SetLabelText
        // can still update it while hidden.
        if (show)
        {
            GetLabel(LABEL_BULLET).alpha = 1.0f;
        }
        else
        {
            GetLabel(LABEL_BULLET).alpha = 0.0f;
        }
    }

    private void ShowLabelBulletMax(bool show)
    {
        if (show)
        {
            GetLabel(LABEL_BULLET_MAX).alpha = 1.0f;
        }
        else
        {
            GetLabel(LABEL_BULLET_MAX).alpha = 0.0f;
        }
    }

    public void EnableAllButtonAndLabel(bool enable)
    {
        // Only the three weapon buttons, Fire and Jump are switched on or off here. Labels and the
        // Pause, Sound and booster controls keep their current state.
        GetWeaponButton1().SetActive(enable);
        GetWeaponButton2().SetActive(enable);
        GetWeaponButton3().SetActive(enable);
        GetFireButton().SetActive(enable);
        GetJumpButton().SetActive(enable);
    }
}
