/*
 * Runs a three-tab store screen (weapons, misc, blood points) whose objects are built by
 * StoreView. Initialize builds and caches the view, sets tab sprite names and fade time, wires the
 * weapon carousel, then creates one fade per tab. toggleShop shows one tab, gives the other two
 * their "_disabled" sprites and restarts that tab's fade. In the weapon carousel, the arrows or a
 * drag move the panel, and the drag-finished handler later maps the panel's x position back to an
 * item index, signals it and updates the arrows. The remaining methods pass label, button and
 * slide/fade requests to the view; Destroy unsubscribes and tears down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreController : BasicController
{
    private StoreView m_storeView;
    private UIDraggablePanel w_draggablePanel;
    private int w_itemIndex;
    private int w_itemsCount;
    private float w_nextPosMultiplier;
    private float w_dragAmountX;
    private float w_panelApproxBoundsSizeX;
    private Transform w_panelCachedTransform;

    private string w_weaponTabSpriteName;
    private string w_MiscTabSpriteName;
    private string w_BloodPointsTabSpriteName;
    private string w_postfixDisabled;

    private UISprite w_nextButtonSprite;
    private UISprite w_previousButtonSprite;

    private float _tabAnimTime;

    private GameObject _cachedWeaponShopGO;
    private GameObject _cachedMiscShopGO;
    private GameObject _cachedBloodPointsShopGO;
    private UISprite _cachedBlackBackgroundSprite;
    private GameObject _currTabGO;
    private FadeAnimation _currTabAnim;

    private FadeAnimation _miscFadeAnim;
    private FadeAnimation _weaponFadeAnim;
    private FadeAnimation _bloodFadeAnim;

    private float _alphaInTime = 0.5f;
    private float _alphaInTimeAnimating;
    private bool _isAlphaInIsAnimating = false;

    private float _cachedDeltaTime = 0f;
    private object _classPtr;

    private List<GameObject> cached_UITransitionList;

    [NonSerialized]
    public GameObject _InputBlocker;

    public StoreController()
    {

    }

    /// <summary>
    /// The steps must stay in this order: everything after InitView reads objects cached from the
    /// view, and InitAnimations needs the _tabAnimTime set in InitValues.
    /// </summary>
    public void Initialize(object classPtr)
    {
        base.Initialize();
        Debug.Log(classPtr);
        this._classPtr = classPtr;
        this.InitView();
        this.InitValues();
        this.InitWeaponShop();
        this.InitAnimations();
    }

    public override void Initialize()
    {
        // _classPtr stays null here, so the tab fades get null as their callback target; a later
        // addAnimationClassPointer changes only the field, not fades already created.
        this.Initialize(null);
    }

    private void InitView()
    {
        this.m_storeView = new StoreView();
        this.m_storeView.CreateGUI();

        this._cachedWeaponShopGO = this.m_storeView.getWeaponShopGO();
        // The blocker is the "connecting_black" child of the blood points tab; if that child is
        // missing, Find returns null and .gameObject throws.
        this._InputBlocker = this.m_storeView.getBloodpointsShopGO().transform.Find("connecting_black").gameObject;
        this._cachedBloodPointsShopGO = this.m_storeView.getBloodpointsShopGO();
        this._cachedMiscShopGO = this.m_storeView.getMiscShopGO();
        this._cachedBlackBackgroundSprite = this.m_storeView.getBlackBackgroundGO().GetComponent<UISprite>();
        this.cached_UITransitionList = this.m_storeView.getUITransitionList();

        // Pairs with InitAnimations, which points _currTabAnim at the weapon fade.
        this._currTabGO = this._cachedWeaponShopGO; // This is first tab
    }

    private void InitValues()
    {
        //UI string values for converting
        w_weaponTabSpriteName = "ss_tab_weapon";
        w_MiscTabSpriteName = "ss_tab_misc";
        w_BloodPointsTabSpriteName = "ss_tab_bloodpoints";
        // Appended to a tab's sprite name to pick its inactive look, e.g. "ss_tab_misc_disabled".
        w_postfixDisabled = "_disabled";

        this._tabAnimTime = 0.25f;
    }

    private void InitAnimations()
    {
        // Create animations for each tabs, but don't start.
        Debug.Log("InitAnimations");
        // Each tab gets a FadeIn of _tabAnimTime seconds, and each callback name is passed with
        // _classPtr; toggleShop resets the time and starts the fade.
        this._miscFadeAnim = FadeAnimation.setAnimation(false, this._cachedMiscShopGO, FadeType.FadeIn, this._tabAnimTime, Color.clear, this._classPtr, "onMiscTabAnimationFinished", null);
        this._weaponFadeAnim = FadeAnimation.setAnimation(false, this._cachedWeaponShopGO, FadeType.FadeIn, this._tabAnimTime, Color.clear, this._classPtr, "onWeaponTabAnimationFinished", null);
        this._bloodFadeAnim = FadeAnimation.setAnimation(false, this._cachedBloodPointsShopGO, FadeType.FadeIn, this._tabAnimTime, Color.clear, this._classPtr, "onBloodPointsTabAnimationFinished", null);
        this._currTabAnim = this._weaponFadeAnim;
    }

    private void InitWeaponShop()
    {
        GameObject weaponItemListGO = this.m_storeView.getWeaponItemListGO();
        // One carousel item per child of the weapon grid.
        this.w_itemsCount = this.m_storeView.getWeaponItemGridGO().transform.childCount;
        this.w_itemIndex = 0;

        // Drag fraction per item: with 5 items this is 0.25, so index 4 gives a drag amount of
        // 1.0.
        this.w_nextPosMultiplier = 1.0f / (this.w_itemsCount - 1);
        this.w_draggablePanel = weaponItemListGO.GetComponent<UIDraggablePanel>();
        this.w_panelCachedTransform = this.w_draggablePanel.panel.cachedTransform;

        // Estimated scroll width, scaled from a 960-pixel-wide reference: at 1920 wide it is 8000.
        this.w_panelApproxBoundsSizeX = 4000.0f * (Screen.width / 960.0f);
        w_nextButtonSprite = this.m_storeView.getButtonGO(StoreButtonType.WeaponsNext).GetComponentInChildren<UISprite>();
        w_previousButtonSprite = this.m_storeView.getButtonGO(StoreButtonType.WeaponsPrevious).GetComponentInChildren<UISprite>();

        // Destroy removes this same handler; delegates to the same method on the same instance
        // compare equal.
        this.w_draggablePanel.onDragFinished += new UIDraggablePanel.OnDragFinished(this.weaponShopDragFinished);
    }

    public override void UpdateState()
    {
    }

    public void addAnimationClassPointer(object classPtr)
    {
        this._classPtr = classPtr;
    }

    public void AddStoreButtonClickHandler(StoreButtonType type, UIEventListener.VoidDelegate handler)
    {
        this.m_storeView.AddStoreButtonClickHandler(type, handler);
    }

    public void RemoveButtonClickHandlers()
    {
        this.m_storeView.RemoveButtonHandlers();
    }

    /// <summary>
    /// Unknown names change no tab, but _currTabAnim is still read again from the current tab.
    /// </summary>
    public void toggleShop(string name,bool onInitialized = false)
    {
        Debug.Log("Tab Clicked: " + name + "OnInitialized: " + onInitialized);
        switch (name)
        {
            case "btn_weapons_tab":
                this._cachedWeaponShopGO.SetActive(true);
                this._cachedMiscShopGO.SetActive(false);
                this._cachedBloodPointsShopGO.SetActive(false);

                this.m_storeView.getWeaponsTabSprite().spriteName = this.w_weaponTabSpriteName;
                this.m_storeView.getBloodPointsTabSprite().spriteName = this.w_BloodPointsTabSpriteName + w_postfixDisabled;
                this.m_storeView.getMiscTabSprite().spriteName = this.w_MiscTabSpriteName + w_postfixDisabled;

                // With onInitialized the fade lasts 1.25 s instead of 0.25 s.
                this._weaponFadeAnim.setTime(_tabAnimTime + (onInitialized ? 1f : 0f));
                this._weaponFadeAnim.StartAnimation();

                this._currTabGO = this._cachedWeaponShopGO;
                break;
            case "btn_misc_tab":
                this._cachedWeaponShopGO.SetActive(false);
                this._cachedMiscShopGO.SetActive(true);
                this._cachedBloodPointsShopGO.SetActive(false);

                this.m_storeView.getWeaponsTabSprite().spriteName = this.w_weaponTabSpriteName + w_postfixDisabled;
                this.m_storeView.getBloodPointsTabSprite().spriteName = this.w_BloodPointsTabSpriteName + w_postfixDisabled;
                this.m_storeView.getMiscTabSprite().spriteName = this.w_MiscTabSpriteName;

                this._miscFadeAnim.setTime(_tabAnimTime + (onInitialized ? 1f : 0f));
                this._miscFadeAnim.StartAnimation();

                this._currTabGO = this._cachedMiscShopGO;
                break;
            case "btn_bloodpoints_tab":
                this._cachedWeaponShopGO.SetActive(false);
                this._cachedMiscShopGO.SetActive(false);
                this._cachedBloodPointsShopGO.SetActive(true);

                this.m_storeView.getWeaponsTabSprite().spriteName = this.w_weaponTabSpriteName + w_postfixDisabled;
                this.m_storeView.getBloodPointsTabSprite().spriteName = this.w_BloodPointsTabSpriteName;
                this.m_storeView.getMiscTabSprite().spriteName = this.w_MiscTabSpriteName + w_postfixDisabled;

                this._bloodFadeAnim.setTime(_tabAnimTime + (onInitialized ? 1f : 0f));
                this._bloodFadeAnim.StartAnimation();

                this._currTabGO = this._cachedBloodPointsShopGO;

                //Prevent inputs from the previous tabs, deactivate onInitial fade animation
                Invoke("DisableBlockerDelayed", 0.75f);
                break;
            default:
                break;
        }

        // From here on, setFadeAnimation's fade-out targets the FadeAnimation attached to the
        // active tab object.
        this._currTabAnim = this._currTabGO.GetComponent<FadeAnimation>();
    }

    public void DisableBlockerDelayed()
    {
        // Only scheduled from the blood points case, 0.75 s after that tab is picked.
        _InputBlocker.collider.enabled = false;
    }

    public void enableButton(bool flag, StoreButtonType type)
    {
        // Delay the button enabling for fade animation issue workaround.
        static_coroutine.getInstance.DoReflection(this, "delayedEnableButton", new object[] { flag, type }, 0.05f);
    }

    /// <summary>
    /// Called by name through DoReflection, so renaming it means updating the string in
    /// enableButton.
    /// </summary>
    public void delayedEnableButton(bool flag, StoreButtonType type)
    {
        GameObject go = this.m_storeView.getButtonGO(type);
        UIButton btn = go.GetComponent<UIButton>();
        btn.isEnabled = flag;
    }

    public void changeSprite(StoreButtonType type, string spriteName = null)
    {
        // The tint goes back to white every time; a null spriteName keeps the current sprite.
        m_storeView.getButtonGO(type).GetComponent<UIButton>().mColor = Color.white;
        if (spriteName != null) m_storeView.getButtonGO(type).GetComponentInChildren<UISprite>().spriteName = spriteName;
    }

    public GameObject getGO(StoreButtonType type)
    {
        return this.m_storeView.getButtonGO(type);
    }

    public void nextWeapon()
    {
        // Stops at the last item, so the index stays within 0..count-1.
        if (this.w_itemIndex != this.w_itemsCount - 1)
        {
            this.w_itemIndex++;
            this.w_draggablePanel.SetDragAmount(w_nextPosMultiplier * this.w_itemIndex, 0.5f, false);
            // Invokes the drag-finished delegate directly, so an arrow step goes through the same
            // index resolution and arrow update as a manual drag.
            this.w_draggablePanel.onDragFinished();
        }
    }

    public void previousWeapon()
    {
        if (this.w_itemIndex != 0)
        {
            this.w_itemIndex--;
            this.w_draggablePanel.SetDragAmount(w_nextPosMultiplier * this.w_itemIndex, 0.5f, false);
            this.w_draggablePanel.onDragFinished();
        }
    }

    private void weaponShopDragFinished()
    {
        // The panel position is read 0.1 s later in changeWeaponIndex, which is called by name.
        Invoke("changeWeaponIndex", 0.1f);
    }

    public void dispatch_nextFrame(int index)
    {
        // Sends w_itemIndex as it stands when this runs, 0.03 s after changeWeaponIndex schedules
        // it.
        PlayerSignals.weaponShopDragFinished.dispatch(this.w_itemIndex);
    }

    public void changeWeaponIndex()
    {
        // Item i sits at i * multiplier * bounds, and the panel's x is the negative of that.
        // Example: width 1920, 5 items, x = -4100 → items are 2000 apart, the tolerance is 1000,
        // and i = 2 (at 4000) is 100 away, so the index becomes 2.
        float localX = this.w_panelCachedTransform.localPosition.x;
        float uiScaleX = Screen.width / 960.0f;
        // At 1920 wide the margin is 800, so the check admits x below 7200.
        float scroll_marginX = uiScaleX * 400.0f;

        if (localX < 0 || localX < this.w_panelApproxBoundsSizeX - scroll_marginX)
        {
            localX = -localX;
            // Half the spacing between items, so at most one item can match.
            float w_midOffset = this.w_nextPosMultiplier * this.w_panelApproxBoundsSizeX / 2.0f;

            for (int i = 0; i < this.w_itemsCount; i++)
            {
                float pos = i * this.w_nextPosMultiplier * this.w_panelApproxBoundsSizeX;
                if (Mathf.Abs(pos - localX) < w_midOffset)
                {
                    this.w_itemIndex = i;
                    // If no item lies within tolerance, the index keeps its old value and no
                    // signal is sent.
                    static_coroutine.getInstance.DoReflection(this, "dispatch_nextFrame", new object[] { this.w_itemIndex }, 0.03f);
                    break;
                }
            }
        }

        // The arrow sprites are hidden at the ends: next at the last index, previous at 0.
        this.w_nextButtonSprite.enabled = (this.w_itemIndex == this.w_itemsCount - 1) ? false : true;
        this.w_previousButtonSprite.enabled = (this.w_itemIndex == 0) ? false : true;
    }

    public void changeWeaponBulletNameAndCount(string name, string count)
    {
        this.m_storeView.getWeaponBulletCountLabel().text = count;
        // The ammo panel shows only when name and count are both non-empty; name is used only for
        // this check.
        this.m_storeView.getWeaponRemainingAmmoGO().SetActive((name == string.Empty || count == string.Empty) ? false : true);
    }

    public void setWeaponPriceLabel(string label)
    {
        GameObject coinGO = this.m_storeView.getWeaponShopPriceGO();
        this.m_storeView.getWeaponShopPriceLabel().text = label;

        // A null or empty price hides the coin sprite but still writes the label.
        if (label != string.Empty && label != null)
        {
            coinGO.GetComponentInChildren<UISprite>().enabled = true;
        }
        else
        {
            coinGO.GetComponentInChildren<UISprite>().enabled = false;
        }
    }

    public void setRemainingBloodPoints(string value)
    {
        this.m_storeView.getRemainingBloodPointLabel().text = value;
    }

    public int getWeaponIndex()
    {
        return this.w_itemIndex;
    }

    public void setRemainingItemLabel(StoreButtonType type, int itemCount)
    {
        // Types with no remaining-count label give null and are skipped.
        if (this.m_storeView.getRemainingUILabel(type) != null)
        {
            this.m_storeView.getRemainingUILabel(type).text = itemCount.ToString();
        }
    }

    public void setSlideAnimation(SlideType type, float time, bool slideIn, object classPtr, string callbackFcn)
    {
        SlideAnimation.setAnimation(this.m_storeView.getPanelGO(), type, time, slideIn, 0, classPtr, callbackFcn);
    }

    public void setSlideAnimation(SlideType type, float time, bool slideIn)
    {
        setSlideAnimation(type, time, slideIn, null, null);
    }

    public void setSceneSlideAnimations()
    {
        float marginDelay = 0.1f;

        for (int i = 0; i < this.cached_UITransitionList.Count; i++)
        {
            // Staggered by 0.1 s per entry: the fourth element starts sliding down after 0.3 s.
            SlideAnimation.setAnimation(this.cached_UITransitionList[i], SlideType.Down, 0.5f, true, marginDelay * i);
        }
    }

    public FadeAnimation setFadeAnimation(FadeType type, float time, object classPtr, string callbackFcn, bool oneShot)
    {
        // A fade-out also fades the active tab. Its existing animation's callback is removed
        // first, and _currTabAnim is replaced by a callback-less fade.
        if (type == FadeType.FadeOut)
        {
            this._currTabAnim.removeCallback();
            this._currTabAnim = FadeAnimation.setAnimation(this._currTabGO, type, time, Color.clear, null, null, null, oneShot);
        }

        // The returned animation is the one on the view's "others" object, not on the tab.
        return FadeAnimation.setAnimation(this.m_storeView.getOthersGO(), type, time, Color.clear, classPtr, callbackFcn, null, oneShot);
    }

    public void enablePanelAlphaFromInitialTransition()
    {
        this._currTabGO.GetComponent<UIPanelAlpha>().enabled = true;
    }

    public void DestroyRedBackground()
    {
        if (m_storeView.getRedBackgroundGO() != null) GameObject.Destroy(m_storeView.getRedBackgroundGO());
    }

    public override void Destroy()
    {
        // The handler is unsubscribed before the objects are destroyed.
        w_draggablePanel.onDragFinished -= new UIDraggablePanel.OnDragFinished(this.weaponShopDragFinished);

        GameObject.Destroy(this);
        GameObject.Destroy(m_storeView.StoreGO);
    }
}
