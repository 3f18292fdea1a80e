// The start, the intro slideshow and the main menu, driven as a person does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests;

// src/Assert.cs (the game's own soft check) is the global Assert; here Assert is xunit's.
using Assert = Xunit.Assert;

/// <summary>
/// Each test starts its own device through Drive.Start, so no save data carries over from an
/// earlier test; only Drive.Restart within a test keeps the same save folder.
/// </summary>
public class IntroMenuTests
{
    const string Skip = "Camera/Anchor/Panel/SlideShowSkipButton";
    const string Play = "Camera/Anchor/Panel/BtnPlay";
    const string Toggles = "Camera/Anchor/Panel/BgmSfxContainer/";
    const string Invite = "Camera/Anchor/Panel/BtnFacebookRequest";

    /// <summary>
    /// Fails the test when EngineHost.Tap reports no active object at the path. Checks that a tap
    /// is refused call EngineHost.Tap directly and assert false.
    /// </summary>
    static void Tap(string path)
    {
        Assert.True(EngineHost.Tap(path), "no active object at " + path);
    }

    // The main menu takes taps once its loading image has faded out (3 s, then a 1 s fade).
    static GameApplication MainMenu(Func<string, GameApplication> start)
    {
        // start is Drive.Start for a new device or Drive.Restart for the next start on the same
        // one.
        GameApplication app = start("MainMenu");
        // 4.5 s is 271 frames at the 60 per second that Drive.Seconds counts, which is half a
        // second past the 4 s of loading image and fade.
        Drive.Seconds(4.5f);
        return app;
    }

    static PlayerAccountDO Account(GameApplication app)
    {
        return app.GetComponent<PlayerDataController>().getPlayerAccountData();
    }

    // The sprite names of the shown sprites whose path ends with the given one.
    static List<string> Sprites(string path)
    {
        // s.name is only the object's own name, so the loop below prefixes each parent's name to
        // build the full path that EndsWith is tested against.
        var names = new List<string>();
        foreach (UISprite s in UnityEngine.Object.FindObjectsOfType(typeof(UISprite)))
        {
            string p = s.name;
            for (Transform t = s.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
            // Disabled sprites are skipped. Tests compare against single-item arrays, so a second
            // matching sprite would fail them.
            if (s.enabled && p.EndsWith(path)) names.Add(s.spriteName);
        }
        return names;
    }

    [Theory]
    [InlineData("Intro", typeof(IntroSlideState))]
    [InlineData("MainMenu", typeof(MainMenuState))]
    [InlineData("Game", typeof(GameRunningState))]
    public void EachScene_StartsInItsFirstState_AndTheFirstStartMakesTheSave(string scene, Type first)
    {
        GameApplication app = Drive.Start(scene);
        Assert.IsType(first, app.State());
        // This is the same account file path that CoreTests damages, checked here for each of the
        // three scenes.
        Assert.True(File.Exists(Path.Combine(Drive.SaveFolder, "Data/Account/rr_acct.kcya")));
    }

    [Fact]
    public void IntroSlideshow_PlaysTheShippedSlides_ThenTheMainMenuComesUp()
    {
        GameApplication app = Drive.Start("Intro");
        // Two frames let the first slide appear. The second slide is a clone, so its path ends in
        // "/Slide(Clone)".
        Drive.Frames(2);
        Assert.Equal(new[] { "iss_1" }, Sprites("/Slide"));
        Drive.Seconds(2.5f);
        Assert.Equal(new[] { "iss_2" }, Sprites("/Slide(Clone)"));
        // After 2 + 151 + 193 frames (about 5.8 s) the intro is still running; the next 31 frames
        // bring the main menu.
        Drive.Seconds(3.2f);
        Assert.IsType<IntroSlideState>(app.State());
        Drive.Seconds(0.5f);
        Assert.IsType<MainMenuState>(app.State());
    }

    [Fact]
    public void SkipButton_ShowsFromTheSecondSlide_AndTakesOneTapToTheMainMenu()
    {
        GameApplication app = Drive.Start("Intro");
        Drive.Seconds(0.5f);
        // At 0.5 s the skip button is not active yet. After 1.7 s more (103 frames, about 2.2 s in
        // all) it is.
        Assert.False(EngineHost.Tap(Skip));
        Drive.Seconds(1.7f);
        Tap(Skip);
        // One tap takes the button away, so a second tap is refused.
        Assert.False(EngineHost.Tap(Skip));
        Drive.Seconds(0.2f);
        Assert.IsType<MainMenuState>(app.State());
    }

    [Fact]
    public void Play_ShowsTheControlsSheetUntilNeverShowIsTicked_ThenGoesStraightToTheRun()
    {
        GameApplication app = MainMenu(s => Drive.Start(s));
        Tap(Play);
        Drive.Seconds(1.5f);
        Assert.IsType<InstructionState>(app.State());
        // Without this tick the sheet would show again on the next start, and the second Play
        // below would land in InstructionState.
        Tap("Camera/Anchor/Panel/NeverShowCheckbox");
        Tap("Camera/Anchor/Panel/IUnderstandButton");
        Drive.Seconds(1.5f);
        Assert.IsType<GameRunningState>(app.State());
        Assert.True(Account(app).ins_didCheckControls);

        // Restart keeps the save, so the ticked flag is read back and Play skips the controls
        // sheet.
        app = MainMenu(s => Drive.Restart(s));
        Tap(Play);
        Drive.Seconds(1.5f);
        Assert.IsType<GameRunningState>(app.State());
    }

    [Fact]
    public void Play_BeforeTheMenuHasFadedIn_IsIgnored()
    {
        GameApplication app = Drive.Start("MainMenu");
        Drive.Seconds(1f);
        // The Play button is already active, so Tap passes. The tap itself has no effect, which
        // the 5 s wait and the MainMenuState check show.
        Tap(Play);
        Drive.Seconds(5f);
        Assert.IsType<MainMenuState>(app.State());
    }

    [Fact]
    public void SoundAndVibrationToggles_FlipTheirSprites_AndTheAccountKeepsThem()
    {
        MainMenu(s => Drive.Start(s));
        Tap(Toggles + "BgmButton");
        Tap(Toggles + "SfxButton");
        Tap(Toggles + "VibeButton");
        // Two taps bring vibration back to its starting value, which the restart check shows to be
        // on. The sound toggles get one tap each and end off.
        Tap(Toggles + "VibeButton");

        // The sprites and flags are read after a restart, so they come from the saved account and
        // not the live one.
        GameApplication app = MainMenu(s => Drive.Restart(s));
        Assert.Equal(new[] { "mm_bgm_off" }, Sprites(Toggles + "BgmButton"));
        Assert.Equal(new[] { "mm_soundeffect_off" }, Sprites(Toggles + "SfxButton"));
        Assert.Equal(new[] { "mm_vibe_on" }, Sprites(Toggles + "VibeButton"));
        Assert.False(Account(app).audioBGMEnabled);
        Assert.False(Account(app).audioSFXEnabled);
        Assert.True(Account(app).vibeEnabled);
    }

    // The vibration option reaches the run: a hit on the wolf vibrates the device only while the option is on.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VibrationOption_AHitOnTheWolfVibratesOnlyWhenOn(bool switchedOff)
    {
        GameApplication app = MainMenu(s => Drive.Start(s));
        // With vibration starting on, one tap turns it off. The controls sheet still shows, since
        // its never-show box is not ticked.
        if (switchedOff) Tap(Toggles + "VibeButton");
        Tap(Play);
        Drive.Seconds(1.5f);
        Tap("Camera/Anchor/Panel/IUnderstandButton");
        Drive.Countdown(app);
        GameObject wolf = ((EnemyController)UnityEngine.Object.FindObjectOfType(typeof(EnemyController))).GetEnemy();
        // Drive.Log captures what is printed during the hit. Vibration is detected by its name
        // appearing in that output.
        string log = Drive.Log(() => PlayerSignals.hitEffectSignal.dispatch(new HitData(), wolf.transform.position, wolf.transform)); // the projectile's hit check
        Assert.Equal(!switchedOff, log.Contains("Handheld.Vibrate"));
    }

    [Fact]
    public void FacebookInvite_GivesTheBonus_ThenTheButtonIsGoneOnTheNextStart()
    {
        GameApplication app = MainMenu(s => Drive.Start(s));
        long before = Account(app).bloodPoints;
        Tap(Invite);
        Assert.Equal(new[] { "fbar_invited" }, Sprites(Invite + "/SpriteBloodSplat_Smile"));

        app = MainMenu(s => Drive.Restart(s));
        // The bonus is checked only after a restart, so it must have reached the saved account.
        Assert.Equal(before + app.GetComponent<PlayerDataController>().getPlayerInfoData().FBAppRequestBPBonus, Account(app).bloodPoints);
        Assert.Equal(1, Account(app).fbAppRequestCounter);
        Assert.False(EngineHost.Tap(Invite));
    }

    [Fact]
    public void FacebookInvite_IsOfferedEvery24Hours_AndEvery14DaysAfter14Invites()
    {
        PlayerDataController data = Drive.Start("MainMenu").GetComponent<PlayerDataController>();
        PlayerAccountDO account = data.getPlayerAccountData();
        // The fields are set on the live account without saving, and isFacebookShareAvailable
        // reads them directly.
        account.lastTimeFBAppRequest = DateTime.Now.AddHours(-23);
        Assert.False(data.isFacebookShareAvailable());
        account.lastTimeFBAppRequest = DateTime.Now.AddHours(-25);
        Assert.True(data.isFacebookShareAvailable());
        // With 14 invites, 25 hours since the last one is no longer enough. The last step shows
        // that 15 days is.
        account.fbAppRequestCounter = 14;
        Assert.False(data.isFacebookShareAvailable());
        account.lastTimeFBAppRequest = DateTime.Now.AddDays(-15);
        Assert.True(data.isFacebookShareAvailable());
    }

    [Fact]
    public void Multiplayer_HandsOverToTheSkillzLobby()
    {
        GameApplication app = MainMenu(s => Drive.Start(s));
        // The tap runs inside Drive.Log, so the lobby handover can be seen only in the printed
        // output, while the menu state stays.
        Assert.Contains("Skillz", Drive.Log(() => Tap("Camera/Anchor/Panel/BtnMultiplayer")));
        Assert.IsType<MainMenuState>(app.State());
    }
}
