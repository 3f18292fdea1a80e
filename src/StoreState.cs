using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop: weapons bought and equipped with blood points, misc items (booster, ammo) at the
/// prices of StoreConfigDO after a confirmation popup, and blood-point packs for money through the
/// billing plug-in. Close fades out and pops back to the state below.
/// </summary>
public class StoreState : BasicGameState
{
    private const float FADE_TIME = 0.5f;
    private const string WEAPONS_TAB = "btn_weapons_tab";
    private const string BLOODPOINTS_TAB = "btn_bloodpoints_tab";
    private const string BUY_SPRITE = "ss_btn_buy";
    private const string EQUIP_SPRITE = "ss_btn_equip";
    private const string EQUIPPED_SPRITE = "ss_btn_equipped";
    private const string PUBLIC_KEY = "YOUR_ANDROID_PUBLIC_KEY";

    private StoreController m_storeController;
    private StoreConfigDO _storeConfig = new StoreConfigDO();
    private bool _hasCommonBackground = false;
    private List<PlayerWeaponDC> _weaponList = new List<PlayerWeaponDC>();

    private StoreButtonType _pendingItem;
    private long _pendingPrice;

    public StoreState(GameStateManager stateManager, PlayerDataController dataController) :
        base(stateManager, dataController)
    {
    }

    public override void OnStart()
    {
        InitializeState();
        setHasCommonBackground();
    }

    private void InitializeState()
    {
        m_storeController = this.GetSingleComponent<StoreController>();
        m_storeController.Initialize(this);
        initWeaponList();
        m_storeController.toggleShop(WEAPONS_TAB, true);
        updateLabels();
        updateWeaponPage();
        PlayerSignals.weaponShopDragFinished.add(onWeaponShopDragFinished);
        m_storeController.setFadeAnimation(FadeType.FadeIn, FADE_TIME, this, "onFadeInAnimationFinished", true);
    }

    // The weapons for sale, cheapest first.
    private void initWeaponList()
    {
        foreach (PlayerWeaponDC weapon in mDataController.getPlayerAccountData().weaponsDict.Values)
        {
            if (weapon.bloodPointsPrice > 0)
            {
                _weaponList.Add(weapon);
            }
        }
        _weaponList.Sort((a, b) => a.bloodPointsPrice.CompareTo(b.bloodPointsPrice));
    }

    public void onFadeInAnimationFinished()
    {
        addListeners();
    }

    private void addListeners()
    {
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.WeaponsTab, onClickTab);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.MiscTab, onClickTab);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPointsTab, onClickTab);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.WeaponsNext, onClickNextWeapon);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.WeaponsPrevious, onClickPreviousWeapon);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.WeaponsBuyEquipEquipped, onClickBuyEquip);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.MiscBooster, onClickMiscItem);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.MiscAmmoA, onClickMiscItem);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.MiscAmmoB, onClickMiscItem);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.MiscAmmoC, onClickMiscItem);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPoints1000, onClickBloodPoints);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPoints5000, onClickBloodPoints);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPoints10000, onClickBloodPoints);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPoints25000, onClickBloodPoints);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPoints50000, onClickBloodPoints);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.BloodPoints100000, onClickBloodPoints);
        m_storeController.AddStoreButtonClickHandler(StoreButtonType.Close, onClickClose);
    }

    private void removeListeners()
    {
        m_storeController.RemoveButtonClickHandlers();
    }

    public override void OnEnd()
    {
        removeListeners();
        PlayerSignals.weaponShopDragFinished.remove(onWeaponShopDragFinished);
        mDataController.saveAccountData();
        m_storeController.Destroy();
    }

    #region Tabs
    private void onClickTab(GameObject go)
    {
        playSFX(SFXType.SFX_tabSound);
        m_storeController.toggleShop(go.name);
    }

    public void onWeaponTabAnimationFinished()
    {
        updateWeaponPage();
    }

    public void onMiscTabAnimationFinished()
    {
        updateLabels();
    }

    public void onBloodPointsTabAnimationFinished()
    {
        updateLabels();
    }
    #endregion

    #region Weapons
    private void onClickNextWeapon(GameObject go)
    {
        playSFX(SFXType.SFX_OK);
        m_storeController.nextWeapon();
        updateWeaponPage();
    }

    private void onClickPreviousWeapon(GameObject go)
    {
        playSFX(SFXType.SFX_OK);
        m_storeController.previousWeapon();
        updateWeaponPage();
    }

    private void onWeaponShopDragFinished(int index)
    {
        updateWeaponPage();
    }

    // The grid's item count comes from the prefab, the list from the account: stay inside both.
    private PlayerWeaponDC getShownWeapon()
    {
        return _weaponList[Mathf.Clamp(m_storeController.getWeaponIndex(), 0, _weaponList.Count - 1)];
    }

    private void updateWeaponPage()
    {
        PlayerWeaponDC weapon = getShownWeapon();
        bool equipped = weapon.id == mDataController.getCurrentWeapon().id;

        m_storeController.setWeaponPriceLabel(weapon.isLocked ? weapon.bloodPointsPrice.ToString() : string.Empty);
        m_storeController.changeSprite(StoreButtonType.WeaponsBuyEquipEquipped,
            weapon.isLocked ? BUY_SPRITE : (equipped ? EQUIPPED_SPRITE : EQUIP_SPRITE));
        m_storeController.enableButton(weapon.isLocked || !equipped, StoreButtonType.WeaponsBuyEquipEquipped);
        m_storeController.changeWeaponBulletNameAndCount(weapon.isLocked ? string.Empty : weapon.gunType.ToString(),
            weapon.isLocked ? string.Empty : weapon.ammoMax.ToString());
    }

    private void onClickBuyEquip(GameObject go)
    {
        PlayerWeaponDC weapon = getShownWeapon();
        if (weapon.isLocked)
        {
            askToBuy(StoreButtonType.WeaponsBuyEquipEquipped, weapon.bloodPointsPrice);
            return;
        }

        playSFX(SFXType.SFX_OK);
        mDataController.setWeaponDirty(true);
        mDataController.setCurrentWeapon(weapon.gunType);
        mDataController.saveAccountData();
        updateWeaponPage();
    }
    #endregion

    #region Buying with blood points
    private void onClickMiscItem(GameObject go)
    {
        switch (go.name)
        {
            case "btn_booster":
                askToBuy(StoreButtonType.MiscBooster, _storeConfig.boosterPrice);
                break;
            case "btn_ammo_a":
                askToBuy(StoreButtonType.MiscAmmoA, _storeConfig.ammoAPrice);
                break;
            case "btn_ammo_b":
                askToBuy(StoreButtonType.MiscAmmoB, _storeConfig.ammoBPrice);
                break;
            case "btn_ammo_c":
                askToBuy(StoreButtonType.MiscAmmoC, _storeConfig.ammoCPrice);
                break;
        }
    }

    private void askToBuy(StoreButtonType item, long price)
    {
        playSFX(SFXType.SFX_OK);
        removeListeners();
        _pendingItem = item;
        _pendingPrice = price;

        if (mDataController.getPlayerAccountData().bloodPoints >= price)
        {
            static_popupMessage_manager.getInstance.setImageSpriteToPreset(PopupMessageType.Confirmation, true);
            static_popupMessage_manager.getInstance.AddYesNoButtonClickHandler(onConfirmYes, onPopupNo);
        }
        else
        {
            static_popupMessage_manager.getInstance.setImageSpriteToPreset(PopupMessageType.NotEnoughBloodPoints, true);
            static_popupMessage_manager.getInstance.AddYesNoButtonClickHandler(onNotEnoughYes, onPopupNo);
        }
    }

    private void closePopup()
    {
        static_popupMessage_manager.getInstance.setMessageWindowActive(false);
        static_popupMessage_manager.getInstance.RemoveButtonClickHandlers();
        addListeners();
    }

    private void onConfirmYes(GameObject go)
    {
        playSFX(SFXType.SFX_Cash_Register);
        closePopup();
        mDataController.removeBloodPoints(_pendingPrice);

        switch (_pendingItem)
        {
            case StoreButtonType.WeaponsBuyEquipEquipped:
                mDataController.setWeaponDirty(true);
                mDataController.unlockWeaponByID(getShownWeapon().id);
                break;
            case StoreButtonType.MiscBooster:
                mDataController.addBoosterCount(_storeConfig.boosterIncrease);
                break;
            case StoreButtonType.MiscAmmoA:
                mDataController.addSharedAmmoCount(WeaponSizeType.BigGuns, _storeConfig.ammoAIncrease);
                break;
            case StoreButtonType.MiscAmmoB:
                mDataController.addSharedAmmoCount(WeaponSizeType.SmallGuns, _storeConfig.ammoBIncrease);
                break;
            case StoreButtonType.MiscAmmoC:
                mDataController.addSharedAmmoCount(WeaponSizeType.MediumGuns, _storeConfig.ammoCIncrease);
                break;
        }

        mDataController.saveAccountData();
        updateLabels();
        updateWeaponPage();
    }

    // "Do you want to Buy Blood Points?": yes opens the blood-points tab.
    private void onNotEnoughYes(GameObject go)
    {
        playSFX(SFXType.SFX_OK);
        closePopup();
        m_storeController.toggleShop(BLOODPOINTS_TAB);
    }

    private void onPopupNo(GameObject go)
    {
        playSFX(SFXType.SFX_Pause);
        closePopup();
    }

    private void updateLabels()
    {
        m_storeController.setRemainingBloodPoints(mDataController.getPlayerAccountData().bloodPoints.ToString());
        m_storeController.setRemainingItemLabel(StoreButtonType.MiscBooster, mDataController.getBoosterCount());
        m_storeController.setRemainingItemLabel(StoreButtonType.MiscAmmoA, mDataController.getSharedAmmoByWeaponSizeType(WeaponSizeType.BigGuns));
        m_storeController.setRemainingItemLabel(StoreButtonType.MiscAmmoB, mDataController.getSharedAmmoByWeaponSizeType(WeaponSizeType.SmallGuns));
        m_storeController.setRemainingItemLabel(StoreButtonType.MiscAmmoC, mDataController.getSharedAmmoByWeaponSizeType(WeaponSizeType.MediumGuns));
    }
    #endregion

    #region Buying blood points
    // The product is the pack's button, named after its blood points; the billing plug-in answers through
    // AndroidListener.OnPurchaseResult to InAppPurchaseManager. The input blocker stays on until the answer.
    private void onClickBloodPoints(GameObject go)
    {
        playSFX(SFXType.SFX_OK);
#if UNITY_ANDROID
        m_storeController._InputBlocker.collider.enabled = true;
        long amount = long.Parse(go.name.Substring("btn_".Length));
        InAppPurchaseManager.Ask(AndroidInAppBilling.TAG, paid => onPurchaseAnswer(paid, amount));
        AndroidInAppBilling.PurchaseItem(AndroidInAppBilling.TAG, go.name, PUBLIC_KEY);
#endif
    }

    private void onPurchaseAnswer(bool paid, long amount)
    {
        Debug.Log("blood points pack of " + amount + (paid ? ": paid" : ": not paid"));
        m_storeController._InputBlocker.collider.enabled = false;
        if (paid)
        {
            playSFX(SFXType.SFX_Cash_Register);
            mDataController.addBloodPoints(amount);
            mDataController.saveAccountData();
            updateLabels();
        }
    }
    #endregion

    private void onClickClose(GameObject go)
    {
        playSFX(SFXType.SFX_Pause);
        removeListeners();
        m_storeController.setFadeAnimation(FadeType.FadeOut, FADE_TIME, this, "onCloseAnimationFinished", true);
    }

    public void onCloseAnimationFinished()
    {
        mStateManager.PopState();
    }

    public void setHasCommonBackground()
    {
        if (_hasCommonBackground && m_storeController != null)
        {
            m_storeController.DestroyRedBackground();
        }
    }

    private void playSFX(SFXType type)
    {
        static_audiomanager.getInstance.play_sfx(AudioReference.getInstance.getSFXClip(type), false);
    }
}
