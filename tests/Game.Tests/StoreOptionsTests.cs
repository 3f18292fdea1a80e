// The weapon menu, the store, the options and the credits, reached from the pause menu or the results screen.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests;

using Assert = Xunit.Assert; // src/Assert.cs is the game's own

/// <summary>
/// UI tests that drive the game by tapping scene objects by path. Each test starts from a fresh
/// app, then checks the state machine's current state type, the labels and sprites, and the saved
/// account. Saved values are checked again after a restart.
/// </summary>
public class StoreOptionsTests
{
    /// <summary>
    /// The prefixes ending in a slash are joined with a child's name. PAUSE, YES and NO are whole
    /// paths that are tapped as they are.
    /// </summary>
    const string PAUSE = "Camera/Anchor/Panel/TopLeftPart/PauseButton";
    const string PAUSE_PANEL = "Camera/Anchor/PausePanel/";
    const string WINDOW = "Camera/Anchor/Window/";
    const string STORE = "Camera/Anchor/Panel/";
    const string OPTIONS = "Camera/Anchor/Options/";
    const string YES = "Camera/Anchor/MessageWindow/YesNo/YesButton";
    const string NO = "Camera/Anchor/MessageWindow/YesNo/NoButton";

    // Weapon menu items in the order the menu shows them (src/WeaponMenuState.cs:146-168): their prices.
    static readonly string[] MenuPrices = { "2500", "5000", "30000", "90000", "60000" };
    const string GLOCK_ID = "7bq74iL0x8P22q0"; // the first item, 2500 BP

    /// <summary>
    /// Set by Pause and replaced on each Drive.Restart, so later reads go to the restarted app
    /// rather than the one that saved.
    /// </summary>
    GameApplication app;

    /// <summary>
    /// Data and Account are looked up again on every access, so after app is reassigned they return
    /// the reloaded save instead of a stale object.
    /// </summary>
    PlayerDataController Data { get { return app.GetComponent<PlayerDataController>(); } }
    PlayerAccountDO Account { get { return Data.getPlayerAccountData(); } }

    // A new user starts a run and pauses it; then taps a pause-menu button.
    void Pause(string button = null)
    {
        // The frame waits let the run and then the pause panel come up before the next tap and
        // before the state check.
        app = Drive.Start("Game");
        Drive.Frames(30);
        Drive.Tap(PAUSE);
        Drive.Frames(40);
        Assert.IsType<PauseGameState>(app.State());
        // With no button, the caller taps the pause-menu button itself, as Options_OpenAndBack
        // does to control the wait frame by frame.
        if (button == null) return;
        Drive.Tap(PAUSE_PANEL + button);
        // The 1.5 s wait covers the change to the chosen screen before the caller asserts on it.
        Drive.Seconds(1.5f);
    }

    // A new user quits a run from the pause menu and gets the results screen.
    void Results()
    {
        Pause("QuitButton");
        // Quit only asks for confirmation; Yes ends the run, and the 5 s wait gives the results
        // screen time to appear.
        Drive.Tap(YES);
        Drive.Seconds(5);
        Assert.IsType<GameOverState>(app.State());
    }

    static string Label(string path) { return Drive.Find<UILabel>(path).text; }
    static string Sprite(string path) { return Drive.Find<UISprite>(path).spriteName; }
    /// <summary>
    /// False both when nothing is found and when the object or one of its parents is inactive.
    /// </summary>
    static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }

    /// <summary>
    /// The 0.2 s default suits taps that only update the current screen. Taps that change screens
    /// pass a longer wait.
    /// </summary>
    void TapFor(string path, float seconds = 0.2f) { Drive.Tap(path); Drive.Seconds(seconds); }

    // ---------- the weapon menu ----------

    [Fact]
    public void BrowseWeapons_ArrowsHideAtTheEnds()
    {
        Pause("ChangeWeaponButton");
        Assert.IsType<WeaponMenuState>(app.State());
        // The menu opens on its first item, where there is nothing further to the left.
        Assert.False(Shown(WINDOW + "LeftButton"));
        for (int i = 0; i < MenuPrices.Length; i++)
        {
            Assert.Equal(MenuPrices[i], Label(WINDOW + "BuyButton/Price"));
            // Right is tapped only between items, so the last pass checks the fifth price without
            // moving past it. After that, the right arrow must be hidden.
            if (i < MenuPrices.Length - 1) TapFor(WINDOW + "RightButton");
        }
        Assert.False(Shown(WINDOW + "RightButton"));
        TapFor(WINDOW + "LeftButton");
        // One step left from the fifth item (index 4) lands on index 3, whose price is 90000.
        Assert.Equal(MenuPrices[3], Label(WINDOW + "BuyButton/Price"));

        TapFor(WINDOW + "CloseButton");
        Assert.IsType<PauseGameState>(app.State());
    }

    [Fact]
    public void BuyWeapon_CostsBloodPointsAndIsSaved()
    {
        Pause("ChangeWeaponButton");
        // Read before the purchase, so the label must show exactly before minus the first item's
        // 2500.
        long before = Account.bloodPoints;
        TapFor(WINDOW + "BuyButton");
        Assert.Equal((before - 2500).ToString(), Label(WINDOW + "BloodPointValue"));
        Assert.True(Shown(WINDOW + "EquipButton"));
        Assert.False(Shown(WINDOW + "BuyButton"));

        // Restarting reloads from the save, so these asserts check the stored values, not the
        // in-memory ones.
        app = Drive.Restart("MainMenu");
        Assert.False(Data.getWeaponByID(GLOCK_ID).isLocked);
        Assert.Equal(before - 2500, Account.bloodPoints);
    }

    [Fact]
    public void BuyWeapon_RefusedWithoutEnoughBloodPoints()
    {
        Pause("ChangeWeaponButton");
        // Three right taps move from index 0 to index 3, the 90000 item.
        for (int i = 0; i < 3; i++) TapFor(WINDOW + "RightButton");
        TapFor(WINDOW + "BuyButton"); // 90000 of the 102000 the menu holds
        // Read after the first purchase; 102000 - 90000 leaves 12000, short of the next item's
        // 60000.
        long left = Account.bloodPoints;
        TapFor(WINDOW + "RightButton");
        Assert.Equal("60000", Label(WINDOW + "BuyButton/Price"));
        TapFor(WINDOW + "BuyButton");

        // A refused purchase must change neither the stored balance nor its label, and the buy
        // button stays up.
        Assert.Equal(left, Account.bloodPoints);
        Assert.Equal(left.ToString(), Label(WINDOW + "BloodPointValue"));
        Assert.True(Shown(WINDOW + "BuyButton"));
    }

    // Buys the first weapon of the menu, maybe its bullets, equips it, closes the menu and resumes the run.
    void EquipGlockAndResume(bool withBullets)
    {
        Pause("ChangeWeaponButton");
        TapFor(WINDOW + "BuyButton");
        // Bullets are optional here; the two equip tests differ only in whether the weapon has
        // rounds when the run resumes.
        if (withBullets) TapFor(WINDOW + "BuyBulletButton");
        TapFor(WINDOW + "EquipButton");
        Assert.Equal(GLOCK_ID, Data.getCurrentWeapon().id);
        Assert.Equal("button_equip_tapped", Drive.Find<UISlicedSprite>(WINDOW + "EquipButton/Background").spriteName);
        // Tap's false result shows the button no longer takes taps once its weapon is equipped.
        Assert.False(EngineHost.Tap(WINDOW + "EquipButton")); // the equipped weapon's Equip is off
        TapFor(WINDOW + "CloseButton");
        // The longer wait lets the pause panel close and the run come back before the state check.
        TapFor(PAUSE_PANEL + "ResumeButton", 1.5f);
        Assert.IsType<GameRunningState>(app.State());
    }

    const string HUD_WEAPON = "GameHud(Clone)/Camera/Anchor/Panel/BottomPart/Stats/AmmoLeft/Sprite";

    [Fact]
    public void EquipWeapon_AppliedWhenTheRunResumes()
    {
        EquipGlockAndResume(true);
        Assert.Equal("g_icon_Glock17", Sprite(HUD_WEAPON));
        // The 1000 rounds come from the single bullet purchase in EquipGlockAndResume.
        Assert.Equal("1000", Label("GameHud(Clone)/Camera/Anchor/Panel/BottomPart/Stats/AmmoLeft/Label"));
    }

    [Fact]
    public void EquippedWeaponWithoutRounds_RunFallsBackToTheShotgun()
    {
        EquipGlockAndResume(false);
        // With no rounds, resuming swaps both the HUD icon and the current weapon to the shotgun,
        // even though the Glock was equipped.
        Assert.Equal("g_icon_Shotgun", Sprite(HUD_WEAPON));
        Assert.Equal(GunType.Shotgun, Data.getCurrentWeapon().gunType);
    }

    [Fact]
    public void BuyBullets_ThousandRoundsFor500_RefusedAtThousand()
    {
        Pause("ChangeWeaponButton");
        TapFor(WINDOW + "BuyButton");
        // Read after the weapon purchase, so the difference covers only the 500 for bullets.
        long before = Account.bloodPoints;
        TapFor(WINDOW + "BuyBulletButton");
        Assert.Equal("1000", Label(WINDOW + "AmmoLeft/AmmoLeftAmount"));
        Assert.Equal((before - 500).ToString(), Label(WINDOW + "BloodPointValue"));

        // One purchase already reaches the 1000-round limit, so the second tap is refused.
        Assert.False(EngineHost.Tap(WINDOW + "BuyBulletButton")); // the button is off at 1000 rounds
        // ammoMax and the balance stay where the first purchase left them.
        Assert.Equal(1000, Data.getWeaponByID(GLOCK_ID).ammoMax);
        Assert.Equal(before - 500, Account.bloodPoints);
    }

    [Fact]
    public void BuyBullets_RefusedUnder500BloodPoints()
    {
        Pause("ChangeWeaponButton");
        TapFor(WINDOW + "BuyButton");
        // Removing balance minus 499 leaves exactly 499, one point below the 500 price.
        Data.removeBloodPoints(Account.bloodPoints - 499);
        TapFor(WINDOW + "BuyBulletButton");
        // No rounds are added and no points are taken.
        Assert.Equal(0, Data.getWeaponByID(GLOCK_ID).ammoMax);
        Assert.Equal(499, Account.bloodPoints);
    }

    // ---------- the store ----------

    [Fact]
    public void Store_TabsSwitchAndCloseGoesBack()
    {
        Pause("StoreButton");
        Assert.IsType<StoreState>(app.State());
        // The weapons tab opens first; a new account shows 2000 blood points.
        Assert.Equal("ss_tab_weapon", Sprite(STORE + "Others/Tabs/btn_weapons_tab"));
        Assert.Equal("2000", Label(STORE + "Others/Window/RemainingBloodPoints/Value"));

        TapFor(STORE + "Others/Tabs/btn_misc_tab", 0.5f);
        Assert.Equal("ss_tab_misc", Sprite(STORE + "Others/Tabs/btn_misc_tab"));
        // The selected tab shows its plain sprite and the others switch to their _disabled sprite,
        // while only the matching shop stays active.
        Assert.Equal("ss_tab_weapon_disabled", Sprite(STORE + "Others/Tabs/btn_weapons_tab"));
        Assert.True(Shown(STORE + "MiscShop"));
        Assert.False(Shown(STORE + "WeaponShop"));

        TapFor(STORE + "Others/Tabs/btn_bloodpoints_tab", 0.5f);
        Assert.Equal("ss_tab_bloodpoints", Sprite(STORE + "Others/Tabs/btn_bloodpoints_tab"));
        Assert.True(Shown(STORE + "BloodPointsShop"));
        Assert.False(Shown(STORE + "MiscShop"));

        // Close returns to the state the store was opened from: here the pause menu, and in
        // StoreFromResults the results screen.
        TapFor(STORE + "Others/Window/btn_close", 1f);
        Assert.IsType<PauseGameState>(app.State());
    }

    [Fact]
    public void StoreFromResults_BuyBoosters_SavedAfterConfirming()
    {
        Results();
        TapFor("Camera/Anchor/Panel_2/ButtonsContainer/Buttons/ShopButton", 1.5f);
        Assert.IsType<StoreState>(app.State());
        TapFor(STORE + "Others/Tabs/btn_misc_tab", 0.5f);
        TapFor(STORE + "MiscShop/btn_booster");
        // A purchase first shows a confirmation popup; nothing is spent until Yes.
        Assert.Equal("pu_message_confirmation", Sprite("Camera/Anchor/MessageWindow/Image"));
        TapFor(YES);

        // 2000 falls to 1000, so the booster pack costs 1000 and gives 20.
        Assert.Equal("1000", Label(STORE + "Others/Window/RemainingBloodPoints/Value"));
        Assert.Equal("20", Label(STORE + "MiscShop/btn_booster/Remaining"));
        TapFor(STORE + "Others/Window/btn_close", 1f);
        Assert.IsType<GameOverState>(app.State());

        app = Drive.Restart("MainMenu");
        Assert.Equal(1000, Account.bloodPoints);
        Assert.Equal(20, Account.boosterCount);
    }

    [Fact]
    public void Store_NotEnoughBloodPoints_PopupOffersThePacks()
    {
        Pause("StoreButton");
        TapFor(STORE + "Others/Tabs/btn_misc_tab", 0.5f);
        // The 2500 price is above the new account's 2000, so the not-enough popup appears instead
        // of the confirmation.
        TapFor(STORE + "MiscShop/btn_ammo_a"); // 2500 of 2000
        Assert.Equal("pu_message_not-enough-bp", Sprite("Camera/Anchor/MessageWindow/Image"));
        TapFor(NO);
        Assert.False(Shown("Camera/Anchor/MessageWindow"));
        Assert.Equal(2000, Account.bloodPoints);
        // No spends nothing and adds no shared big-gun ammo.
        Assert.Equal(0, Data.getSharedAmmoByWeaponSizeType(WeaponSizeType.BigGuns));

        TapFor(STORE + "MiscShop/btn_ammo_a"); // listeners are back after No
        // Yes on the not-enough popup switches to the blood-points shop, still without any charge.
        TapFor(YES, 0.5f);
        Assert.True(Shown(STORE + "BloodPointsShop"));
        Assert.Equal(2000, Account.bloodPoints);
    }

    [Fact]
    public void Store_AmmoPrices()
    {
        Pause("StoreButton");
        // This raises the balance to 12000, enough for all three packs at 2500 + 1250 + 2000 =
        // 5750.
        Data.addBloodPoints(10000);
        TapFor(STORE + "Others/Tabs/btn_misc_tab", 0.5f);
        long bp = Account.bloodPoints;
        foreach (string item in new[] { "btn_ammo_a", "btn_ammo_b", "btn_ammo_c" })
        {
            TapFor(STORE + "MiscShop/" + item);
            // Each purchase is confirmed with Yes, so all three prices are charged.
            TapFor(YES);
        }
        Assert.Equal(bp - 2500 - 1250 - 2000, Account.bloodPoints);
        Assert.Equal("500", Label(STORE + "MiscShop/btn_ammo_a/Remaining"));
        Assert.Equal("500", Label(STORE + "MiscShop/btn_ammo_b/Remaining"));
        Assert.Equal("66", Label(STORE + "MiscShop/btn_ammo_c/Remaining")); // 16 shotgun shells + 50
    }

    [Fact]
    public void StoreWeapon_BuyAfterConfirmingThenEquip()
    {
        const string BUTTON = STORE + "WeaponShop/btn_buy_equip_equipped";
        Pause("StoreButton");
        // With 3000 points, buying at 2500 leaves the 500 checked below.
        Data.addBloodPoints(1000);
        TapFor(BUTTON);
        TapFor(YES);
        Assert.False(Data.getWeaponByID(GLOCK_ID).isLocked);
        Assert.Equal("500", Label(STORE + "Others/Window/RemainingBloodPoints/Value"));
        // The same button cycles through its sprites: buy, then equip after the purchase, then
        // equipped. In the last stage it takes no taps.
        Assert.Equal("ss_btn_equip", Sprite(BUTTON));

        TapFor(BUTTON);
        Assert.Equal(GLOCK_ID, Account.currentWeapon);
        Assert.Equal("ss_btn_equipped", Sprite(BUTTON));
        Assert.False(EngineHost.Tap(BUTTON));
    }

    // A pack goes to billing with the store's input blocker on; the billing stand-in answers unpaid on the next
    // frame: the blocker goes off and nothing is granted.
    [Fact]
    public void BloodPointPack_BillingAnswersUnpaid_NothingGranted()
    {
        Pause("StoreButton");
        TapFor(STORE + "Others/Tabs/btn_bloodpoints_tab", 1f);
        // Looked up before the tap so its enabled flag can be read straight after the tap and
        // again one frame later.
        Collider blocker = Drive.Find<Collider>(STORE + "BloodPointsShop/connecting_black");
        Drive.Tap(STORE + "BloodPointsShop/btn_001000");
        Assert.True(blocker.enabled);
        // A single frame is enough for the unpaid answer to turn the blocker off.
        Drive.Frames(1);
        Assert.False(blocker.enabled);
        // Neither the balance nor its label moves.
        Assert.Equal(2000, Account.bloodPoints);
        Assert.Equal("2000", Label(STORE + "Others/Window/RemainingBloodPoints/Value"));
        Assert.IsType<StoreState>(app.State());
    }

    // The one exception to "unpaid": the test answers paid as the billing plug-in's native side does, before the
    // stand-in's answer comes. The pack's blood points are added, shown and saved.
    [Fact]
    public void BloodPointPack_PaidAnswer_AddsThePacksBloodPoints()
    {
        Pause("StoreButton");
        TapFor(STORE + "Others/Tabs/btn_bloodpoints_tab", 1f);
        Drive.Tap(STORE + "BloodPointsShop/btn_005000");
        // Sent straight after the tap, within the same frame, so this paid answer is handled
        // first.
        EngineHost.Send("AndroidListener", "OnPurchaseResult", "request=" + AndroidInAppBilling.TAG + ";success=true");
        Drive.Frames(1);
        // The 5000 pack on the new account's 2000 gives 7000.
        Assert.Equal(7000, Account.bloodPoints);
        Assert.Equal("7000", Label(STORE + "Others/Window/RemainingBloodPoints/Value"));
        // The restart shows the granted points were saved, not only shown.
        app = Drive.Restart("MainMenu");
        Assert.Equal(7000, Account.bloodPoints);
    }

    // ---------- options and credits ----------

    [Fact]
    public void Options_OpenAndBack_OnceFadedIn()
    {
        Pause();
        Drive.Tap(PAUSE_PANEL + "OptionsButton");
        // Only two frames pass, so the first Back lands during the fade-in; the 1 s wait after it
        // lets the fade finish, so the second Back is taken.
        Drive.Frames(2);
        TapFor(OPTIONS + "BackButton", 1f); // not wired before the fade-in ends
        Assert.IsType<OptionsState>(app.State());
        Assert.Equal(0f, Drive.Find<UISlider>(OPTIONS + "TiltControl/TiltSlider").sliderValue); // tilt 1, less 1
        TapFor(OPTIONS + "BackButton", 1f);
        Assert.IsType<PauseGameState>(app.State());
    }

    [Fact]
    public void TiltSlider_SetsSteeringSensitivity_Saved()
    {
        Pause("OptionsButton");
        // Setting sliderValue directly stands for a drag. The saved sensitivity is the slider
        // value plus 1: 0.5 gives 1.5.
        Drive.Find<UISlider>(OPTIONS + "TiltControl/TiltSlider").sliderValue = 0.5f; // the drag
        Assert.Equal(1.5f, Account.tiltSensitivity);
        TapFor(OPTIONS + "BackButton", 1f);

        // Restarting into Game reads the value back from the save.
        app = Drive.Restart("Game");
        Assert.Equal(1.5f, Account.tiltSensitivity);
    }

    // The stand-ins sign in as this machine's user. OptionsGUIView names the connected look "o_sns_facebook_2" and
    // "o_sns_twitter_1" (its own FB/TWTR_SPRITE_DISCONNECTED), the unconnected one "o_sns_facebook_1" and "o_sns_twitter_2".
    [Fact]
    public void Facebook_ConnectsAsThisUser_SecondTapDisconnects()
    {
        Pause("OptionsButton");
        TapFor(OPTIONS + "FacebookButton");
        Assert.Equal("o_sns_facebook_2", Sprite(OPTIONS + "FacebookButton/Background"));
        // Read from the prefs file on disk, so the check covers the written session, not just
        // memory.
        string prefs = File.ReadAllText(Path.Combine(Drive.SaveFolder, "playerprefs.json")); // what SaveFacebookSession saved
        Assert.Equal(Environment.UserName, System.Text.Json.JsonDocument.Parse(prefs).RootElement.GetProperty("SessionFacebookName").GetString());
        TapFor(OPTIONS + "FacebookButton"); // the buttons are back after the request
        Assert.Equal("o_sns_facebook_1", Sprite(OPTIONS + "FacebookButton/Background"));
        // Disconnecting removes the saved session name.
        Assert.False(PlayerPrefs.HasKey("SessionFacebookName"));
        TapFor(OPTIONS + "BackButton", 1f);
        Assert.IsType<PauseGameState>(app.State());
    }

    [Fact]
    public void Twitter_ConnectsAsThisUser_SecondTapDisconnects()
    {
        Pause("OptionsButton");
        TapFor(OPTIONS + "TwitterButton");
        Assert.Equal("o_sns_twitter_1", Sprite(OPTIONS + "TwitterButton/Background"));
        Assert.True(Twitter.HasOpenSession);
        TapFor(OPTIONS + "TwitterButton");
        Assert.Equal("o_sns_twitter_2", Sprite(OPTIONS + "TwitterButton/Background"));
        // The second tap closes the session as well as switching the sprite back.
        Assert.False(Twitter.HasOpenSession);
        TapFor(OPTIONS + "BackButton", 1f);
        Assert.IsType<PauseGameState>(app.State());
    }

    [Fact]
    public void ResetData_NoKeepsData_YesRestoresDefaults()
    {
        Pause("ChangeWeaponButton");
        TapFor(WINDOW + "BuyButton");
        TapFor(WINDOW + "EquipButton");
        TapFor(WINDOW + "CloseButton");
        TapFor(PAUSE_PANEL + "OptionsButton", 1.5f);
        // Slider 1 sets tilt 2, so the weapon, the equip and the tilt all differ from the defaults
        // before the reset.
        Drive.Find<UISlider>(OPTIONS + "TiltControl/TiltSlider").sliderValue = 1f;

        TapFor(OPTIONS + "ResetDataButton");
        Assert.Equal("pu_reset_message", Sprite("Camera/Anchor/MessageWindow/Image"));
        TapFor(NO);
        // No leaves the purchase in place.
        Assert.False(Data.getWeaponByID(GLOCK_ID).isLocked);
        TapFor(OPTIONS + "ResetDataButton"); // No put the buttons back
        TapFor(YES, 1f);
        Drive.Seconds(2);
        // After Yes, the reset ends at the main menu within the extra 2 s.
        Assert.IsType<MainMenuState>(app.State());

        app = Drive.Restart("MainMenu");
        // A new PlayerAccountDO supplies the default values to compare against, so none are
        // written into the asserts.
        var defaults = new PlayerAccountDO();
        Assert.Equal(defaults.bloodPoints, Account.bloodPoints);
        Assert.Equal(defaults.boosterCount, Account.boosterCount);
        Assert.Equal(defaults.currentWeapon, Account.currentWeapon);
        Assert.Equal(defaults.tiltSensitivity, Account.tiltSensitivity);
        // The reset locks the bought weapon again.
        Assert.True(Data.getWeaponByID(GLOCK_ID).isLocked);
    }

    [Fact]
    public void Credits_OpenAndBack()
    {
        Pause("CreditButton");
        Assert.IsType<CreditState>(app.State());
        // The credits' Back button sits directly under Panel rather than under one of the anchor
        // prefixes above.
        TapFor("Camera/Anchor/Panel/BackButton", 1f);
        Assert.IsType<PauseGameState>(app.State());
    }
}
