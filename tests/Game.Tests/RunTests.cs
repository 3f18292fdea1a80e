// A run: countdown, steering, shooting, weapon switch, booster, QTE, drops, the wolf's end, losing,
// pause and quit; then the rules they rest on. The prefabs are blank, so the wolf, the obstacles and the drops have
// no colliders: where only a collider check (src/PlayerCollider.cs) would start a job, the test does what that
// check does on a hit: it dispatches the same signal to the handler the game registered (or, for a blood drop,
// sets the drop's two public fields as the check does).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace GameTests;

// src/Assert.cs (the game's own soft check) is the global Assert; here Assert is xunit's.
using Assert = Xunit.Assert;

/// <summary>
/// Each test reaches its run through ToRun, which starts a new device, so each test's account
/// counts begin at a new account's values.
/// </summary>
public class RunTests
{
    /// <summary>
    /// The HUD is made at run time, which is why its paths begin with the clone's name. PausePanel
    /// and YesNo belong to another hierarchy.
    /// </summary>
    const string Hud = "GameHud(Clone)/Camera/Anchor/Panel/";
    const string Stats = Hud + "BottomPart/Stats";
    const string Booster = Hud + "CenterPart/Booster/Button";
    const string QteButton = Hud + "CenterPart/QTEAccuracyGauge/Button";
    const string PauseButton = Hud + "TopLeftPart/PauseButton";
    const string PausePanel = "Camera/Anchor/PausePanel/";
    const string YesNo = "Camera/Anchor/MessageWindow/YesNo/";

    static PlayerDataController Data(GameApplication app) { return app.GetComponent<PlayerDataController>(); }

    static PlayerAccountDO Account(GameApplication app) { return Data(app).getPlayerAccountData(); }

    static PlayerInfoDO Info(GameApplication app) { return Data(app).getPlayerInfoData(); }

    /// <summary>
    /// Drive.Find returns null for a missing object, so reading .text then throws instead of
    /// returning an empty string.
    /// </summary>
    static string Label(string path) { return Drive.Find<UILabel>(Hud + path).text; }

    /// <summary>
    /// Each run holds one wolf and one Red, so the first object FindObjectOfType returns is the one
    /// used.
    /// </summary>
    static EnemyController Wolf() { return (EnemyController)Object.FindObjectOfType(typeof(EnemyController)); }

    static Transform Red() { return ((PlayerController)Object.FindObjectOfType(typeof(PlayerController))).GetPlayer().transform; }

    // From the main menu to the run, as a person does: Play, then "I understand" on the controls sheet.
    static GameApplication ToRun(params string[] fields)
    {
        GameApplication app = Drive.Start("MainMenu", fields);
        Drive.Frames(2);
        // Any field passed in triggers the cheat button tap, so callers pass only the cheat field
        // or nothing.
        if (fields.Length > 0)
            Drive.Tap("Camera/Anchor/Panel/BgmSfxContainer/SetToEnd"); // the cheat build's button: 24 parts found
        Drive.Seconds(4.5f);
        Drive.Tap("Camera/Anchor/Panel/BtnPlay");
        Drive.Seconds(1.5f);
        // A new device has never ticked never-show, so the controls sheet always comes up here and
        // needs this tap.
        Drive.Tap("Camera/Anchor/Panel/IUnderstandButton");
        Drive.Seconds(1.5f);
        Assert.IsType<GameRunningState>(app.State());
        return app;
    }

    // The names the camera intro shows and the countdown's texts, each as it first shows, until the run can start.
    static (List<string> names, List<string> countdown) Countdown(GameApplication app)
    {
        var names = new List<string>();
        var countdown = new List<string>();
        // The loop is capped at 1500 frames (25 s at 60 per second). The assertion after it fails
        // the test if the run never becomes startable within that time.
        for (int i = 0; i < 1500 && !Info(app).canStart; i++)
        {
            Drive.Frames(1);
            Shown(names, Drive.Find<UILabel>(Hud + "BottomPart/Name"));
            Shown(countdown, Drive.Find<UILabel>(Hud + "CenterPart/IntroTimer/DisplayNum"));
        }
        Assert.True(Info(app).canStart);
        return (names, countdown);
    }

    static void Shown(List<string> shown, UILabel label)
    {
        // Labels faded to zero alpha are skipped, and so is a text equal to the last one recorded.
        // For example, frames showing "3", "3", "2" record "3", "2", while a later repeat after a
        // different text is kept.
        if (label != null && label.color.a > 0 && !string.IsNullOrEmpty(label.text) && (shown.Count == 0 || shown[shown.Count - 1] != label.text))
            shown.Add(label.text);
    }

    // A new user's run past its countdown.
    static GameApplication Run()
    {
        GameApplication app = ToRun();
        Countdown(app);
        return app;
    }

    static void HitWolf()
    {
        GameObject wolf = Wolf().GetEnemy();
        // A new HitData with default values is passed, just as the collider check passes its hit
        // to the same signal.
        PlayerSignals.hitEffectSignal.dispatch(new HitData(), wolf.transform.position, wolf.transform);
    }

    // The id of the nearest QTE obstacle ahead of Red: what the sphere cast would find first.
    static int QteAhead()
    {
        // Only obstacles ahead of Red (z greater than hers) are considered, and the smallest gap
        // wins. For example, with Red at 100 and QTEs at 90, 160 and 130, the one at 130 is
        // chosen.
        float z = Red().position.z, best = float.MaxValue;
        int id = -1;
        foreach (QTEVC qte in Object.FindObjectsOfType(typeof(QTEVC)))
            if (qte.transform.position.z > z && qte.transform.position.z - z < best)
            {
                best = qte.transform.position.z - z;
                id = qte.id;
            }
        Assert.True(id >= 0, "no QTE obstacle ahead");
        return id;
    }

    // The camera intro shows the wolf's and Red's names to a new user (none to one who has found a part), then hands
    // over to the countdown; then the run's clock runs.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheCameraIntroHandsOverToTheCountdown_ThenTheRunGoes(bool partFound)
    {
        // "onCheat=true" makes ToRun tap the cheat button, so the account has found parts and the
        // intro shows no names.
        GameApplication app = partFound ? ToRun("onCheat=true") : ToRun();
        var (names, countdown) = Countdown(app);
        Assert.Equal(partFound ? new string[0] : new[] { "WOLF", "RED" }, names);
        Assert.Equal(new[] { "Stage 1", "Ready", "3", "2", "1", "Start" }, countdown);
        // Seconds(2f) runs 121 frames, just over 2 s, so the clock label must drop by exactly 2.
        int time = int.Parse(Label("BottomPart/Stats/GameTimer/Label"));
        Drive.Seconds(2f);
        Assert.Equal((time - 2).ToString(), Label("BottomPart/Stats/GameTimer/Label"));
    }

    [Fact]
    public void TheHorizontalAxis_TurnsRedAndSheRunsToThatSide()
    {
        Run();
        // Right is driven with D and left with LeftArrow, so both the letter and the arrow keys
        // are shown to steer.
        EngineHost.SetKey("D", true);
        Drive.Seconds(0.5f);
        EngineHost.SetKey("D", false);
        Assert.True(Red().position.x > 20);
        EngineHost.SetKey("LeftArrow", true);
        Drive.Seconds(1.5f);
        EngineHost.SetKey("LeftArrow", false);
        Assert.True(Red().position.x < -20);
    }

    [Fact]
    public void OnTarget_TheGunFiresAndUsesAmmo_OffTargetItStops()
    {
        GameApplication app = Run();
        // The Stats tap switches from the knife to the shotgun. The 0.6 s wait comes before firing
        // is turned on.
        Drive.Tap(Stats);
        Drive.Seconds(0.6f);
        PlayerSignals.fireSignal.dispatch(true);
        Drive.Seconds(1f);
        PlayerWeaponDC shotgun = Data(app).getCurrentWeapon();
        Assert.Equal(GunType.Shotgun, shotgun.gunType);
        // The shotgun starts at 16 rounds (see the switching test), so fewer than 16 means it
        // fired.
        Assert.True(shotgun.ammoMax < 16);
        Assert.Equal(shotgun.ammoMax.ToString(), Label("BottomPart/Stats/AmmoLeft/Label"));
        PlayerSignals.fireSignal.dispatch(false);
        // After firing is turned off, the count must stay the same for 2 s.
        int left = shotgun.ammoMax;
        Drive.Seconds(2f);
        Assert.Equal(left, shotgun.ammoMax);
    }

    [Fact]
    public void SwitchingWeapon_SkipsTheLockedOnes_AndClearsTheHint()
    {
        GameApplication app = Run();
        Assert.Equal(GunType.Knife, Data(app).getCurrentWeapon().gunType);
        Drive.Tap(Stats);
        // A new account's only weapons are the knife and the shotgun, so two taps cycle back to
        // the knife.
        Assert.Equal(GunType.Shotgun, Data(app).getCurrentWeapon().gunType);
        Assert.Equal("g_icon_Shotgun", Drive.Find<UISprite>(Stats + "/AmmoLeft/Sprite").spriteName);
        Assert.Equal("16", Label("BottomPart/Stats/AmmoLeft/Label"));
        Drive.Tap(Stats);
        Assert.Equal(GunType.Knife, Data(app).getCurrentWeapon().gunType);
        Assert.True(Account(app).ins_didTapChangeWeapon);
    }

    [Fact]
    public void Booster_TakesOneFromTheCount_AndIsRefusedWhileOneRuns()
    {
        GameApplication app = Run();
        Drive.Tap(Booster);
        // A new account holds 10 boosters, so one tap leaves 9.
        Assert.Equal(9, Account(app).boosterCount);
        Assert.Equal("9", Label("CenterPart/Booster/Button/Label"));
        Assert.True(Account(app).ins_didTapBoost);
        Drive.Tap(Booster);
        Assert.Equal(9, Account(app).boosterCount);
        // The 6 s wait outlasts the booster, so the next tap is accepted.
        Drive.Seconds(6f);
        Drive.Tap(Booster);
        Assert.Equal(8, Account(app).boosterCount);
    }

    [Fact]
    public void Booster_WithNoneLeft_IsRefused()
    {
        GameApplication app = Run();
        // Ten boosters at 6 s each take about 60 s (3610 frames), inside the 120 s clock. The
        // isGameOver check makes sure the final refusal comes from the empty count and not from a
        // finished run.
        for (int i = 0; i < 10; i++)
        {
            Drive.Tap(Booster);
            Drive.Seconds(6f);
        }
        Assert.Equal(0, Account(app).boosterCount);
        Assert.False(Info(app).isGameOver);
        Drive.Tap(Booster);
        Drive.Seconds(1f);
        Assert.Equal(0, Account(app).boosterCount);
        Assert.Equal("0", Label("CenterPart/Booster/Button/Label"));
    }

    [Fact]
    public void QTE_SlowsTime_AndATapInTheBandWins()
    {
        GameApplication app = Run();
        // After 3.5 s, QteAhead is expected to find a QTE obstacle ahead of Red.
        Drive.Seconds(3.5f);
        PlayerSignals.qteObstacleSignal.dispatch(QteAhead());
        Assert.Equal(0.5f, Time.timeScale);
        // The wolf drops to 100 from its usual 300 while the QTE runs.
        Assert.Equal(100f, Wolf().GetSpeed());
        Drive.Seconds(0.75f);
        // Tapped 0.75 s in, the tap lands in the band: the wolf gets its 300 back at once, while
        // the slow motion lasts another second or so.
        Drive.Tap(QteButton);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(300f, Wolf().GetSpeed());
        Drive.Seconds(1.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ABloodDropTouched_FliesToRed_AndCountsOnTheHud()
    {
        GameApplication app = Run();
        HitWolf();
        Drive.Frames(2);
        var drops = new List<BloodDropVC>();
        foreach (BloodDropVC drop in Object.FindObjectsOfType(typeof(BloodDropVC)))
            drops.Add(drop);
        Assert.Single(drops);
        // These are the two fields the collider check sets on a touched drop. The target is Red's
        // BloodDropCenter child.
        drops[0].playerTarget = Red().FindChild("BloodDropCenter").gameObject;
        drops[0].attrIsEnabled = true;
        Transform count = Drive.Find<Transform>(Hud + "BottomPart/Stats/BloodPoints");
        float smallest = 1f;
        // Over 31 frames the smallest x scale of the count is tracked, to check that its pop never
        // shrinks below normal size.
        for (int i = 0; i < 31; i++)
        {
            Drive.Frames(1);
            smallest = System.Math.Min(smallest, count.localScale.x);
        }
        Assert.Equal(1f, smallest); // the count pops from 1.5 back to 1, no smaller
        Assert.Equal(1, Info(app).bloodDropBonus);
        Assert.Equal("1", Label("BottomPart/Stats/BloodPoints/Label"));
        Assert.False(drops[0].gameObject.activeSelf);
    }

    [Fact]
    public void HitsTakeTheWolfsLife_AndAtZeroTheStageIsCleared()
    {
        GameApplication app = Run();
        // Each hit takes the knife's damage (96 left after the first, as the damage rule test
        // shows). 25 hits, with 10 frames between them, bring the label to 0.
        for (int i = 0; i < 25; i++)
        {
            HitWolf();
            Drive.Frames(10);
        }
        Assert.Equal("0", Label("TopPart/HealthBar/HealthAmount"));
        Drive.Seconds(6f);
        Assert.IsType<GameOverState>(app.State());
        Assert.Equal(GameOverType.WolfKilled, Info(app).gameOverType);
        // The expected blood points are checked after the clear.
        Assert.Equal(2100, Account(app).bloodPoints);
        Assert.Equal(2, Data(app).getStage());
        Assert.True(Wolf().GetSpeed() < 1f);
    }

    // Red kept on the wolf's line until the 120 s are up: steered to a heading that leans toward the wolf's side.
    [Fact]
    public void TimeUp_LeadsToTheTrophyDraw()
    {
        GameApplication app = Run();
        // 7230 / 5 = 1446 steps of 5 frames each make 7230 frames, or 120.5 s, just past the 120 s
        // clock.
        for (int i = 0; i < 7230 / 5; i++)
        {
            // The heading is mapped from 0..360 to -180..180, so a slight left turn reads as, for
            // example, -10 instead of 350.
            float heading = Red().eulerAngles.y > 180 ? Red().eulerAngles.y - 360 : Red().eulerAngles.y;
            // The wanted heading is 0.2 degrees per unit of sideways gap, capped at 30. For
            // example, a wolf 50 units to the right gives 10.
            float wanted = Mathf.Clamp((Wolf().GetEnemy().transform.position.x - Red().position.x) * 0.2f, -30, 30);
            // The 3 degree dead band around the wanted heading keeps the keys from flipping on
            // every step.
            EngineHost.SetKey("D", heading < wanted - 3);
            EngineHost.SetKey("A", heading > wanted + 3);
            Drive.Frames(5);
        }
        EngineHost.SetKey("D", false);
        EngineHost.SetKey("A", false);
        Assert.Equal(GameOverType.TimeOver, Info(app).gameOverType);
        Drive.Seconds(5f);
        Assert.IsType<TrophyPopupState>(app.State());
    }

    // Red steered off the wolf's line: at 700 units apart the wolf has got away.
    [Fact]
    public void TheWolfGettingAway_LeadsToTheTrophyDraw()
    {
        GameApplication app = Run();
        // Holding D for 5 s steers Red far enough to one side for the wolf to get away.
        EngineHost.SetKey("D", true);
        Drive.Seconds(5f);
        EngineHost.SetKey("D", false);
        Assert.Equal(GameOverType.DistanceGap, Info(app).gameOverType);
        Drive.Seconds(5f);
        Assert.IsType<TrophyPopupState>(app.State());
    }

    [Fact]
    public void ACrash_LeadsToTheResults()
    {
        GameApplication app = Run();
        Vector3 camera = Camera.main.transform.position;
        PlayerSignals.hitSignal.dispatch(ObstacleType.Indestructible);
        // The collision sets the game over type at once, on the dispatch, before any frame has
        // run.
        Assert.Equal(GameOverType.Collision, Info(app).gameOverType);
        Drive.Frames(6);
        Assert.InRange(Vector3.Distance(camera, Camera.main.transform.position), 0f, 20f); // the crash shakes the camera where it is
        Drive.Seconds(4f);
        Assert.IsType<GameOverState>(app.State());
    }

    [Fact]
    public void Pause_FreezesTheRun_AndResumeGoesOnWithTheTimeScaleRestored()
    {
        GameApplication app = Run();
        Drive.Tap(PauseButton);
        Assert.IsType<PauseGameState>(app.State());
        float z = Red().position.z;
        Drive.Seconds(2f);
        // During 2 s of pause Red must not move at all.
        Assert.Equal(z, Red().position.z);
        Drive.Tap(PausePanel + "ResumeButton");
        // The second tap's result is not asserted; the checks that follow show it changes nothing.
        EngineHost.Tap(PausePanel + "ResumeButton"); // a double tap
        Drive.Seconds(1f);
        Assert.IsType<GameRunningState>(app.State());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Red().position.z > z);
        // The clock shows 119, so only about the second after resuming was taken off, and none of
        // the 2 s of pause.
        Assert.Equal("119", Label("BottomPart/Stats/GameTimer/Label"));
    }

    [Fact]
    public void QuitAsksFirst_NoGivesThePauseButtonsBack_YesEndsTheRun()
    {
        GameApplication app = Run();
        Drive.Tap(PauseButton);
        Drive.Seconds(0.6f);
        Drive.Tap(PausePanel + "QuitButton");
        // No closes the question, and the Quit tap after it must find the button active again.
        Drive.Tap(YesNo + "NoButton");
        Drive.Tap(PausePanel + "QuitButton");
        Drive.Tap(YesNo + "YesButton");
        // Right after Yes the state is still the pause. The game over state follows within a
        // second.
        Assert.IsType<PauseGameState>(app.State());
        Drive.Seconds(1f);
        Assert.IsType<GameOverState>(app.State());
    }

    // The wolf's states as a run uses them: close by, a hit only plays the hit state; from afar (Red steered off) a
    // hit puts the wolf in HitState, slowed for half a second.
    [Fact]
    public void WolfStates_AHitFromAfarSlowsTheWolfForHalfASecond_AHitCloseByDoesNot()
    {
        Run();
        HitWolf();
        // Right after the countdown Red is close to the wolf, so a hit leaves the wolf's speed at
        // 300.
        Assert.Equal(300f, Wolf().GetSpeed());
        EngineHost.SetKey("D", true);
        Drive.Seconds(2f);
        EngineHost.SetKey("D", false);
        Assert.True(Vector3.Distance(Red().position, Wolf().GetEnemy().transform.position) > 200);
        HitWolf();
        // A hit from afar (more than 200 apart) takes the speed to 297. After 0.6 s (37 frames) it
        // is back to 300.
        Assert.Equal(297f, Wolf().GetSpeed());
        Drive.Seconds(0.6f);
        Assert.Equal(300f, Wolf().GetSpeed());
    }

    [Fact]
    public void Rule_EachHitTakesTheWeaponsDamage_FromTheWolfsLifeAndItsHealthLabel()
    {
        GameApplication app = Run();
        HitWolf();
        Assert.Equal(96f, Info(app).enemyLife);
        Assert.Equal("96", Label("TopPart/HealthBar/HealthAmount"));
        Drive.Tap(Stats);
        HitWolf();
        // After the Stats tap the shotgun is held, and its hit takes 1 (96 to 95). The label is
        // checked to follow enemyLife each time.
        Assert.Equal(95f, Info(app).enemyLife);
        Assert.Equal("95", Label("TopPart/HealthBar/HealthAmount"));
    }

    [Fact]
    public void Rule_AnEmptyShotgunFallsBackToTheKnife_WhichUsesNoAmmo_AndSwitchingSkipsTheEmptyGun()
    {
        GameApplication app = Run();
        // Setting the count on the live weapon object lets 4 s of firing empty it.
        Data(app).getWeaponByType(GunType.Shotgun).ammoMax = 3;
        Drive.Tap(Stats);
        Drive.Seconds(0.6f);
        PlayerSignals.fireSignal.dispatch(true);
        Drive.Seconds(4f);
        Assert.Equal(0, Data(app).getWeaponByType(GunType.Shotgun).ammoMax);
        Assert.Equal(GunType.Knife, Data(app).getCurrentWeapon().gunType);
        Assert.Equal("g_icon_Knife", Drive.Find<UISprite>(Stats + "/AmmoLeft/Sprite").spriteName);
        int knife = Data(app).getCurrentWeapon().ammoMax;
        Drive.Seconds(3f);
        // Firing stays on during these 3 s, so an unchanged knife count shows the knife uses no
        // ammo.
        Assert.Equal(knife, Data(app).getCurrentWeapon().ammoMax);
        PlayerSignals.fireSignal.dispatch(false);
        // With the shotgun empty, the Stats tap leaves the knife selected.
        Drive.Tap(Stats);
        Assert.Equal(GunType.Knife, Data(app).getCurrentWeapon().gunType);
    }

    [Fact]
    public void Rule_QTE_AMissedTapOrNoTapEndsTheSlowMotionAtOnce_AndASecondQTEWhileOneRunsIsIgnored()
    {
        Run();
        Drive.Seconds(3.5f);
        int id = QteAhead();
        PlayerSignals.qteObstacleSignal.dispatch(id);
        // The second dispatch for the same obstacle must not change anything: the speed stays at
        // 100, not lower.
        PlayerSignals.qteObstacleSignal.dispatch(id);
        Assert.Equal(100f, Wolf().GetSpeed());
        // A tap at once, before the band, counts as a miss: the time scale and the wolf's speed
        // are restored at the same moment.
        Drive.Tap(QteButton);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(300f, Wolf().GetSpeed());

        Drive.Seconds(1f);
        PlayerSignals.qteObstacleSignal.dispatch(QteAhead());
        // This QTE gets no tap. It is still slow after 3 s and over by 4.5 s.
        Drive.Seconds(3f);
        Assert.Equal(0.5f, Time.timeScale);
        Drive.Seconds(1.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(300f, Wolf().GetSpeed());
    }

    // A won QTE rolls its bonus (10 % blood points, 15 % bullets, 10 % a booster, else none); a bonus shows its crate
    // and the gauge goes. Picking the crate up (the collider check's hitAmmo) gives that one reward.
    [Fact]
    public void Rule_AWonQTEsBonus_ShowsItsCrate_AndPickingItUpGivesIt()
    {
        GameApplication app = Run();
        Ammo crate = null;
        string log = Drive.Log(() =>
        {
            // The first QTE comes 3.5 s in, each later one after a 1.5 s gap, and each is tapped
            // at 0.75 s, in the band. With a 35 % chance of a bonus per win, 30 tries all miss
            // only about 0.65^30, roughly 2.5 in a million.
            for (int i = 0; i < 30 && crate == null; i++)
            {
                Drive.Seconds(i == 0 ? 3.5f : 1.5f);
                PlayerSignals.qteObstacleSignal.dispatch(QteAhead());
                Drive.Seconds(0.75f);
                Drive.Tap(QteButton);
                // A bonus crate is an active Ammo whose sprite name starts with "g_qte_". Older
                // Ammo objects without that prefix are ignored.
                foreach (Ammo ammo in Object.FindObjectsOfType(typeof(Ammo)))
                    if (ammo.gameObject.activeInHierarchy && ammo.GetComponentInChildren<UISprite>().spriteName.StartsWith("g_qte_"))
                        crate = ammo;
            }
        });
        Assert.NotNull(crate);
        // The whole loop ran inside Drive.Log, so any exception the game printed would show up in
        // the log.
        Assert.DoesNotContain("Exception", log);
        Assert.Null(GameObject.Find(Hud + "CenterPart/QTEAccuracyGauge"));
        // The counts are taken just before the pickup, so each check below compares only what the
        // single hitAmmo dispatch changed.
        int boosters = Account(app).boosterCount, drops = Info(app).bloodDropBonus, ammoMax = AllAmmo(app);
        string bonus = crate.GetComponentInChildren<UISprite>().spriteName;
        PlayerSignals.hitAmmo.dispatch(crate.gameObject);
        Assert.Equal(bonus == "g_qte_Booster" ? boosters + 1 : boosters, Account(app).boosterCount);
        Assert.Equal(bonus == "g_qte_Bloodpoints" ? drops + 10 : drops, Info(app).bloodDropBonus);
        // Bullets are checked as a rise in the total across all weapons, since the test does not
        // say which gun they fill.
        Assert.Equal(bonus == "g_qte_Bullets", AllAmmo(app) > ammoMax);
        Assert.False(crate.gameObject.activeSelf);
    }

    static int AllAmmo(GameApplication app)
    {
        int sum = 0;
        // The sum runs over every weapon in the account's dictionary, locked or not.
        foreach (PlayerWeaponDC w in Account(app).weaponsDict.Values)
            sum += w.ammoMax;
        return sum;
    }

    [Fact]
    public void Rule_TheRunEndsOnce_TheRunsDropsAreBankedOnce()
    {
        GameApplication app = Run();
        PlayerSignals.bloodDropSignal.dispatch();
        PlayerSignals.hitSignal.dispatch(ObstacleType.Indestructible);
        // The one drop is banked at the crash, giving 2001.
        Assert.Equal(2001, Account(app).bloodPoints);
        // A second end signal and a second crash must not bank the drops again.
        PlayerSignals.gameOverTimeElapsed.dispatch();
        PlayerSignals.hitSignal.dispatch(ObstacleType.Indestructible);
        Assert.Equal(2001, Account(app).bloodPoints);
        Drive.Seconds(4f);
        Assert.IsType<GameOverState>(app.State());
        // After a restart the saved account still holds 2001, so the drops were saved once and not
        // added twice.
        app = Drive.Restart("MainMenu");
        Assert.Equal(2001, Account(app).bloodPoints);
    }

    // Each terrain's obstacles come from its own count: the desert's ob1 to ob11, the cemetery's ob1 to ob12.
    [Fact]
    public void Rule_EachTerrainLoadsTheObstaclesOfItsOwnCount()
    {
        LevelProxyDO level = new LevelProxyDO();
        // The level data is built directly, without a scene, so only its obstacle lists are
        // checked here.
        level.initialize();
        // The list is indexed from 0, so the terrain's enum value minus one picks its entry.
        List<ObstacleObject> desert = level.GetLevelOsbtacle()[(int)LevelType.Desert - 1].getObstacles();
        List<ObstacleObject> cemetery = level.GetLevelOsbtacle()[(int)LevelType.Cemetery - 1].getObstacles();
        // The last obstacle's path shows how far each terrain's count reaches.
        Assert.Equal("Prefabs/Floor/Desert/ob11", desert[desert.Count - 1].obstaclePath);
        Assert.Equal("Prefabs/Floor/Cemetery/ob12", cemetery[cemetery.Count - 1].obstaclePath);
    }
}
