/*
 * Wraps two views and forwards game-side calls to them: GameHudView holds the HUD buttons, labels
 * and sliders, and GUIView handles weapon selection and ammo display. Initialize builds both only
 * once. Equipping a weapon first toggles the third weapon button by list size, then updates the
 * views in a coroutine after a 0.01 second wait. That coroutine finds the weapon's slot by
 * matching ids within the equipped list. GUIView is handed button and slider objects fetched from
 * GameHudView, so the HUD view must exist first. Most other public members are one-line
 * pass-throughs that expose GameHudView's handlers, labels and button visibility.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIController : BasicController {

    /// <summary>
    /// Weapon-selection and ammo view, fed with button and slider objects taken from _gameHudView.
    /// </summary>
    private GUIView _guiView;

    private GameHudView _gameHudView;

    /// <summary>
    /// Frame time accumulated by SetGUIAlpha. Nothing here resets it, so the fade keeps progressing
    /// across calls.
    /// </summary>
    private float _time;
    private bool _isTrue;
    public GUIController() { }

    /// <summary>
    /// Returns early when isInitialized is already true, so the views are not rebuilt by repeated
    /// calls.
    /// </summary>
    public override void Initialize() {

        if (isInitialized) {
            return;
        }

        base.Initialize();
        initController();
        _isTrue = true;
    }



    /// <summary>
    /// The HUD view is created first, because GUIView later receives its buttons and slider
    /// objects.
    /// </summary>
    public void initController() {

        _gameHudView = new GameHudView();
        _gameHudView.CreateGUI();

        //ui
        _guiView = new GUIView();
        _guiView.Initialize();
    }

    /// <summary>
    /// The third weapon button shows only with at least three equipped weapons: a list of 2 hides
    /// it and a list of 3 shows it. The rest of the update waits 0.01 seconds in a coroutine.
    /// </summary>
    public void setEquippedWeapon(PlayerWeaponDC weapon, List<PlayerWeaponDC> wList)
    {
        if (wList.Count < 3)
        {
            EnableWeaponThree(false);
        }
        else 
        {
            EnableWeaponThree(true);
        }

        StartCoroutine(setEquippedWeaponWithDelay(weapon, wList, 0.01f));
    }

    /// <summary>
    /// Updates the slider and ammo first, then the equipped list, buttons, gun-type strings and
    /// selected slot. The index from getWeaponSlot is cast to WeaponSlotType, so the weapon at
    /// index 1 selects the slot whose value is 1. A knife shows the infinity marker.
    /// </summary>
    private IEnumerator setEquippedWeaponWithDelay(PlayerWeaponDC weapon, List<PlayerWeaponDC> wList, float delay)
    {

        yield return new WaitForSeconds(delay);

        setUISlider(weapon, wList);
        _guiView.serWeaponEquippedList(wList);
        _guiView.setWeaponButtons(_gameHudView.GetWeaponAllWeaponButton());
        _guiView.setWeaponString(createGunTypeList(wList));
        _guiView.setWeapon((WeaponSlotType)getWeaponSlot(weapon, wList));

        if (weapon.gunType == GunType.Knife) {
            ShowInfinity(true);
        } else {
            ShowInfinity(false);
        }

        _guiView.setBulletOnFire(weapon, weapon.ammoLeft);

    }

    /// <summary>
    /// Unlike the equip path, the infinity marker is shown only when the knife sits in Slot1. Both
    /// the HUD ammo labels and GUIView's fire display are refreshed.
    /// </summary>
    public void setEnabledWeapon(WeaponSlotType slotType, PlayerWeaponDC weapon)
    {
        _guiView.setWeapon(slotType);
        _guiView.setAmmo(weapon);       


        if (slotType == WeaponSlotType.Slot1 && weapon.gunType == GunType.Knife) {
            ShowInfinity(true);
        } else {
            ShowInfinity(false);
        }

        setBulletMax(weapon.ammoMax);
        setBulletLeft(weapon.ammoLeft);
        _guiView.setBulletOnFire(weapon, weapon.ammoLeft);
    }
    /// <summary>
    /// Linear search by id that returns the first matching index, or -1 when no id matches. For
    /// example, ids [5, 8, 9] with weapon id 8 give 1.
    /// </summary>
    private int getWeaponSlot(PlayerWeaponDC weapon, List<PlayerWeaponDC> wList)
    {
        int count = wList.Count;
        for(int i = 0; i < count; i++)
        {
            if (weapon.id == wList[i].id)
            {
                return i;
            }
        }

        return -1;
    }
    /// <summary>
    /// Builds a parallel list in which index i holds the gun type of wList[i], so its indices line
    /// up with slot indices.
    /// </summary>
    private List<GunType> createGunTypeList(List<PlayerWeaponDC> wList)
    {
        List<GunType> gList = new List<GunType>();

        int count = wList.Count;
        for (int i = 0; i < count; i++)
        {
            gList.Add(wList[i].gunType);
        }

        return gList; 
    }

    #region external event handlers

    public void AddJumpPressHandler(UIEventListener.BoolDelegate handler) {
        _gameHudView.AddJumpPressHandler(handler);
    }

    public void AddPauseClickHandler(UIEventListener.VoidDelegate handler) {
        _gameHudView.AddPauseClickHandler(handler);
    }

    public void AddSoundClickHandler(UIEventListener.VoidDelegate handler) {
        _gameHudView.AddSoundClickHandler(handler);
    }

    public void AddSoundFXClickHandler(UIEventListener.VoidDelegate handler) {
        _gameHudView.AddSoundFXClickHandler(handler);
    }

    public void AddFirePressHandler(UIEventListener.BoolDelegate handler) {
        _gameHudView.AddFirePressHandler(handler);
    }

    public void AddBoosterClickHandler(UIEventListener.VoidDelegate handler) {
        _gameHudView.AddBoosterClickHandler(handler);
    }

    #endregion

    public PlayerWeaponDC getPlayerWeaponDC() {
        return null;
    }

    /// <summary>
    /// Fades only when passed false. Each call adds that frame's deltaTime, so fadeTime grows by 1
    /// per 4 seconds of calls; after 2 seconds it is 0.5. Both sides receive 1 and 0.35 as the
    /// alpha range.
    /// </summary>
    public void SetGUIAlpha(bool startTime) {
        bool isStart = startTime;
        if (!isStart) {
            _time += Time.deltaTime;
            float fadeTime = _time / 4.0f;
            _gameHudView.SetRightAlpha(1f, 0.35f, fadeTime);
            _gameHudView.SetLeftAlpha(1f, 0.35f, fadeTime);


        }
    }

    public void setBullet(int bulletMax) {
        _gameHudView.SetBullets(bulletMax);
    }

    public void setBulletLeft(int bulletLeft) {
        _gameHudView.SetBulletLeft(bulletLeft);
    }

    public void setBestLabel(int bestLabel)
    {
        _gameHudView.SetBestLabel(bestLabel);
    }
    public void setBestScore(int bestScore) {
        _gameHudView.SetBestScore(bestScore);
    }

    public void setRemainingBP(int bloodPoint) {
        _gameHudView.SetRemainingBP(bloodPoint);
    }

    public void setCurrentScore(int curScore) {
        _gameHudView.SetCurrentScore(curScore);
    }

    public void setHitCount(int hitCount) {
        _gameHudView.SetHitCount(hitCount);
    }

    public void setBloodCount(long bloodCount) {
        Debug.Log("CALLED BY " + Time.time);
        _gameHudView.SetBloodCount(bloodCount);

    }

    public void setBulletMax(int maxBullet) {       
        _gameHudView.SetBulletMax(maxBullet);
    }

  

    public void setBulletOnFire(PlayerWeaponDC weapon, int num) {
        _guiView.setBulletOnFire(weapon, num);
    }

    /// <summary>
    /// A count of zero or below disables the booster button and leaves the count label unchanged.
    /// </summary>
    public void SetBoosterCount(int count) {


        if (count > 0) {
            EnableBoosterButton(true);
            _gameHudView.SetBoosterCount(count);
        } else {
            Debug.Log("Booste Disabled");
            EnableBoosterButton(false);
        }
    }
    public void setBoosterUsedEnabled(bool enabled) {
        _gameHudView.setBoosterUsedEnabled(enabled);
    }

    public void SetSoundOnOff(bool isOn) {
        _gameHudView.SetSoundOnOff(isOn);
    }

    public void SetSoundFX(bool isOn) {
        _gameHudView.SetSoundFX(isOn);
    }

    public void RemoveListeners() {
        _gameHudView.RemoveButtonHandlers();
    }

    public void ShowGameHUDPanel(bool show) {
        _gameHudView.ShowGameHUDPanel(show);
    }

    public void EnableBoosterButton(bool enable) {
        _gameHudView.EnableButtonBooster(enable);
    }

    public void EnableGameHudView(bool enable) {
        _gameHudView.EnableAllButtonAndLabel(enable);
    }
    public void EnableFireButton(bool enable) {
        _gameHudView.GetFireButton().SetActive(enable);
    }

    public void EnableJumpButton(bool enable) {
        _gameHudView.GetJumpButton().SetActive(enable);
    }

    public void EnableWeaponThree(bool enable) {
        _gameHudView.GetWeaponButton3().SetActive(enable);
    }

    public void EnableWeaponTwo(bool enable) {
        _gameHudView.GetWeaponButton2().SetActive(enable);
    }

    public void EnableWeaponOne(bool enable) {
        _gameHudView.GetWeaponButton1().SetActive(enable);
    }

    public void ShowInfinity(bool show) {
        _gameHudView.ShowInfinity(show);
    }
    public GameObject GetCameraBG() {
        return _gameHudView.GetCameraBG();
    }

    public GameObject GetGameHUDPanel() {
        return _gameHudView.GetGameHUDPanel();
    }
    /// <summary>
    /// The slider object comes from the HUD view. Ammo left and max are set on GUIView through
    /// setAmmo and also written straight to the HUD labels.
    /// </summary>
    public void setUISlider(PlayerWeaponDC weapon, List<PlayerWeaponDC> wList) {

        _guiView.setUISlider(_gameHudView.GetBulletSliderButton());
        _guiView.setAmmoString();
        _guiView.setAmmo(weapon);


        _gameHudView.SetBulletLeft(weapon.ammoLeft);
        _gameHudView.SetBulletMax(weapon.ammoMax);
    }

    /// <summary>
    /// SetActive is called only when the slider's current active state differs from the one
    /// requested.
    /// </summary>
    public void setHeatSlider(bool canOverHeat) {        

        if (canOverHeat == true)
        {          
            if (!_gameHudView.GetHeatSlideButton().activeSelf)
            {
                _gameHudView.GetHeatSlideButton().SetActive(true);
            }
           
        }
        else {

            if (_gameHudView.GetHeatSlideButton().activeSelf) {
                _gameHudView.GetHeatSlideButton().SetActive(false);
            }
        }
    }
    /// <summary>
    /// Expects the heat slider object to carry a UISlider component; heatVal is written to it
    /// directly.
    /// </summary>
    public void setHeatValue(float heatVal) {
        _gameHudView.GetHeatSlideButton().GetComponent<UISlider>().sliderValue = heatVal;
    }

    /// <summary>
    /// Writes to the same HUD label as setBestScore.
    /// </summary>
    public void setBestTime(int val)
    {
        _gameHudView.SetBestScore(val);
    }
}
