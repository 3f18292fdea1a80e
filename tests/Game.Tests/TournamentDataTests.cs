// The tournament, the save file, the web clock, language, achievements and loading; then
// the rules they rest on. The Skillz SDK's native side sends its competition message to the scene object named
// SkillzDelegate, which the host gives. Hits on the wolf come only from a prefab's collider, so the test dispatches
// the signal that the projectile's hit check sends.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests;

// src/Assert.cs (the game's own soft check) is the global Assert; here Assert is xunit's.
using Assert = Xunit.Assert;

public class TournamentDataTests : IDisposable
{
    const string Hud = "GameHud(Clone)/Camera/Anchor/Panel/";
    const string PauseButton = Hud + "TopLeftPart/PauseButton";
    const string PausePanel = "Camera/Anchor/PausePanel/";
    const string YesNo = "Camera/Anchor/MessageWindow/YesNo/";
    const string Score = "GameOverMultiGUI(Clone)/Camera/Anchor/Panel_2/CenterPart/ScoreArea/";
    const string Rules = "Title=Forest Duel;Duration=90;Stage=2;TerrainType=2;WolfHp=150;TypeKnife=1";

    static PlayerDataController Data(GameApplication app) { return app.GetComponent<PlayerDataController>(); }

    static string Label(string path) { return Drive.Find<UILabel>(path).text; }

    // The competition message from the SDK's native side, at the main menu of a new account; the loading screen
    // stays 4 s before the Game scene.
    static GameApplication Tournament(string rules)
    {
        GameApplication app = Drive.Start("MainMenu");
        Drive.Seconds(1);
        Assert.True(EngineHost.Send("SkillzDelegate", "receiveSkillzMessage", rules));
        Drive.Seconds(4.1f);
        Assert.IsType<GameRunningMultiState>(app.State());
        return app;
    }

    static void HitWolf()
    {
        GameObject wolf = ((EnemyController)UnityEngine.Object.FindObjectOfType(typeof(EnemyController))).GetEnemy();
        PlayerSignals.hitEffectSignal.dispatch(new HitData(), wolf.transform.position, wolf.transform);
    }

    // On a device each start of the app is a new process: the tournament flag and the language handed to the
    // localization manager, statics of the process, do not reach the next test's start.
    public void Dispose()
    {
        Skillz.Active = false;
        Static_LocalizationManager.getInstance.Initialize(null);
    }

    // A run left going keeps its handlers on the game's static signals into the next test; paused, it has taken them off.
    static void Leave()
    {
        if (EngineHost.Tap(PauseButton))
            Drive.Frames(1);
    }

    // The message, sent as the SDK's native side sends it, starts a tournament run from the rules in it.
    [Fact]
    public void CompetitionMessage_StartsATournamentRunFromItsRules()
    {
        GameApplication app = Tournament(Rules);
        Assert.True(Skillz.Active);
        Assert.Equal("90", Label(Hud + "BottomPart/Stats/GameTimer/Label"));
        Assert.Equal("150", Label(Hud + "TopPart/HealthBar/HealthAmount"));
        Assert.Equal(150f, Data(app).getPlayerInfoData().enemyLife);
        Assert.Equal(GunType.Knife, Data(app).getCurrentWeapon().gunType);
        Leave();
    }

    // The countdown opens with the tournament's title, the terrain is the message's, the knife stays, hits score.
    [Fact]
    public void TournamentRun_UsesTheRules_AndScoresHits()
    {
        GameApplication app = Tournament(Rules);
        UILabel countdown = Drive.Find<UILabel>(Hud + "CenterPart/IntroTimer/DisplayNum");
        bool titleShown = false;
        for (int i = 0; i < 600 && !Data(app).getPlayerInfoData().canStart; i++)
        {
            Drive.Frames(1);
            titleShown |= countdown.text == "Forest Duel";
        }
        Assert.True(titleShown);
        Assert.True(Data(app).getPlayerInfoData().canStart);
        Assert.Equal(LevelType.Desert, ((TerrainController)UnityEngine.Object.FindObjectOfType(typeof(TerrainController))).getLevel());

        Assert.True(EngineHost.Tap(Hud + "BottomPart/Stats"));
        Assert.Equal(GunType.Knife, Data(app).getCurrentWeapon().gunType);

        HitWolf();
        HitWolf();
        Assert.Equal(4 * 10 + 1 * 2 + 4 * 10 + 2 * 2, Data(app).getPlayerInfoData().levelScore);
        Leave();
    }

    // The simple pause menu resumes the run; Quit asks first (No gives the buttons back), Yes aborts to the menu.
    [Fact]
    public void TournamentPause_ResumesOrAbortsAfterAYes()
    {
        GameApplication app = Tournament(Rules);
        IState run = app.State();
        Drive.Tap(PauseButton);
        Assert.IsType<SimplePauseGameState>(app.State());
        Drive.Tap(PausePanel + "ResumeButton");
        Drive.Seconds(0.6f);
        Assert.Same(run, app.State());

        Drive.Tap(PauseButton);
        Drive.Tap(PausePanel + "QuitButton");
        Assert.Equal("pu_message_quit-confirmation", Drive.Find<UISprite>("Camera/Anchor/MessageWindow/Image").spriteName);
        Drive.Tap(YesNo + "NoButton");
        Assert.IsType<SimplePauseGameState>(app.State());
        Drive.Tap(PausePanel + "QuitButton");
        Drive.Tap(YesNo + "YesButton");
        Drive.Seconds(0.8f);
        Assert.IsType<MainMenuState>(app.State());
    }

    // When the tournament's time is up the scores are shown and reported, and the game goes back to the menu.
    [Fact]
    public void TournamentEnd_ShowsAndReportsTheScore_ThenGoesToTheMenu()
    {
        GameApplication app = Tournament("Title=Quick;Duration=3;TerrainType=1;WolfHp=500");
        Drive.Countdown(app);
        HitWolf();
        for (int i = 0; i < 100 && !(app.State() is GameOverMultiState); i++)
            Drive.Frames(10);
        Assert.IsType<GameOverMultiState>(app.State());
        Drive.Seconds(1);
        Assert.Equal("0", Label(Score + "Time Remaining/Value"));
        Assert.Equal("42", Label(Score + "Hits/Value"));
        Assert.Equal("42", Label(Score + "Total Score/Value"));

        string log = Drive.Log(() => Drive.Seconds(5));
        Assert.Contains("Skillz.ReportStats: 42", log);
        Assert.False(Skillz.Active);
        Assert.IsType<MainMenuState>(app.State());
    }

    // A run that ends in a crash (the player's collider check sends hitSignal) scores the hits alone; one that kills
    // the wolf adds the time left: x10, or with the kill-wolf bonus x20 and 10000. ComboMaster raises the knife's
    // combo multiplier from 2 to 3.
    [Theory]
    [InlineData(";KillWolfBonus=1;ComboMaster=1", 500, 0, 0, 3)]
    [InlineData("", 8, 10, 0, 2)]
    [InlineData(";KillWolfBonus=1;ComboMaster=1", 8, 20, 10000, 3)]
    public void TournamentEnd_ScoresHits_PlusTimeLeftWhenTheWolfIsKilled(string flags, int wolfHp, int perSecond, int bonus, int combo)
    {
        GameApplication app = Tournament("Duration=60;TerrainType=1;WolfHp=" + wolfHp + ";TypeKnife=1" + flags);
        Drive.Countdown(app);
        HitWolf();
        HitWolf();
        if (perSecond == 0)
            PlayerSignals.hitSignal.dispatch(ObstacleType.Indestructible);
        for (int i = 0; i < 100 && !(app.State() is GameOverMultiState); i++)
            Drive.Frames(10);
        Drive.Seconds(1);

        int hits = 40 + 1 * combo + 40 + 2 * combo;
        int timeLeft = int.Parse(Label(Score + "Time Remaining/Value"));
        Assert.InRange(timeLeft, 50, 60);
        Assert.Equal(hits.ToString(), Label(Score + "Hits/Value"));
        Assert.Equal((hits + timeLeft * perSecond + bonus).ToString(), Label(Score + "Total Score/Value"));
        Drive.Seconds(5);
    }

    static string AccountFile(string name) { return Path.Combine(Drive.SaveFolder, "Data/Account", name); }

    // Progress is written to the encrypted file, the start also writes it to the backup, and the next start
    // reads it back.
    [Fact]
    public void Progress_IsSavedEncryptedWithABackup_AndReadBackOnTheNextStart()
    {
        PlayerDataController data = Data(Drive.Start("MainMenu"));
        data.addBloodPoints(345);
        data.saveAccountData();
        Assert.DoesNotContain("bloodPoints", File.ReadAllText(AccountFile("rr_acct.kcya")));

        data = Data(Drive.Restart("MainMenu"));
        Assert.Equal(2345, data.getPlayerAccountData().bloodPoints);
        var backup = (Dictionary<string, object>)LocalComms.readJSONFromFileDecrypted(
            Drive.SaveFolder, "rr_acct_backup.kcya", "Data/Account/");
        Assert.Equal(2345L, Convert.ToInt64(backup["bloodPoints"]));
    }

    // The backup is read only when the main file is there and unreadable; with no main file the start is a new account.
    [Fact]
    public void MissingAccountFile_StartsANewAccount_EvenWithABackup()
    {
        PlayerDataController data = Data(Drive.Start("MainMenu"));
        data.addBloodPoints(345);
        data.saveAccountData();
        Drive.Restart("MainMenu");

        File.Delete(AccountFile("rr_acct.kcya"));
        Assert.Equal(2000, Data(Drive.Restart("MainMenu")).getPlayerAccountData().bloodPoints);
    }

    // Both files unreadable: the start is a new account, with its weapons.
    [Fact]
    public void UnreadableAccountAndBackup_StartANewAccountWithItsWeapons()
    {
        Data(Drive.Start("MainMenu")).saveAccountData();
        File.WriteAllText(AccountFile("rr_acct.kcya"), "junk");
        File.WriteAllText(AccountFile("rr_acct_backup.kcya"), "junk");
        Assert.NotEmpty(Data(Drive.Restart("MainMenu")).getPlayerAccountData().weaponsDict);
    }

    // The next start of an account whose last start was at lastTime, with the time in a row counted until then.
    static PlayerAccountDO LastStart(DateTime lastTime, double consecutiveTime)
    {
        PlayerDataController data = Data(Drive.Start("MainMenu"));
        PlayerAccountDO account = data.getPlayerAccountData();
        account.lastTime = lastTime;
        account.consecutiveTime = consecutiveTime;
        account.slotTokenEnabled = false;
        data.saveAccountData();
        return Data(Drive.Restart("MainMenu")).getPlayerAccountData();
    }

    // The web clock's time (this machine's) less the last start's is added to the time played in a row; once it
    // makes a day, the slot token is turned on and the count starts again from now.
    [Fact]
    public void ADayOfPlayInARow_TurnsTheSlotTokenOn_AndStartsTheCountAgain()
    {
        PlayerAccountDO account = LastStart(DateTime.Now.AddSeconds(-2), TimeConversion.DAYS_TO_MS - 1000);
        Assert.True(account.slotTokenEnabled);
        Assert.Equal(0, account.consecutiveDays);
        Assert.Equal(0, account.consecutiveTime);
        Assert.True(account.lastTime > DateTime.Now.AddSeconds(-1));
    }

    // Less than a day adds up without the token; a last start in another month counts nothing, and the count goes on
    // from this start.
    [Fact]
    public void PlayTime_AddsUpWithinAMonth_AndAMonthChangeCountsNothing()
    {
        PlayerAccountDO account = LastStart(DateTime.Now.AddSeconds(-2), 0);
        Assert.InRange(account.consecutiveTime, 2000, 10000);
        Assert.Equal(0, account.consecutiveDays);
        Assert.False(account.slotTokenEnabled);

        DateTime lastMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
        account = LastStart(lastMonth, 0);
        Assert.Equal(0, account.consecutiveTime);
        Assert.True(account.lastTime > DateTime.Now.AddSeconds(-1));
    }

    // A Japanese device: the start hands the language to the localization manager, and the quit popup of a
    // tournament run shows its Japanese sprite.
    [Fact]
    public void JapaneseDevice_ShowsTheJapaneseSprites()
    {
        GameApplication app = Drive.Start("Intro", "language=Japanese");
        Drive.Seconds(2.2f);
        Drive.Tap("Camera/Anchor/Panel/SlideShowSkipButton");
        Drive.Seconds(1);
        Assert.IsType<MainMenuState>(app.State());

        EngineHost.Send("SkillzDelegate", "receiveSkillzMessage", Rules);
        Drive.Seconds(4.1f);
        Drive.Tap(PauseButton);
        Drive.Tap(PausePanel + "QuitButton");
        Assert.Equal("pu_message_quit-confirmation_JP", Drive.Find<UISprite>("Camera/Anchor/MessageWindow/Image").spriteName);
        Drive.Tap(YesNo + "NoButton");
    }

    // A won trophy draw hands +0.2 of the episode's achievement to Game Center.
    [Fact]
    public void TrophyWin_HandsAchievementProgressToGameCenter()
    {
        GameApplication app = Drive.Start("Game", "onCheat=true"); // the cheat build's draw always wins
        Drive.Countdown(app);
        string log = Drive.Log(() =>
        {
            PlayerSignals.gameOverTimeElapsed.dispatch(); // what the HUD's timer sends when it runs out
            Drive.Seconds(5);
        });
        Assert.IsType<TrophyPopupState>(app.State());
        Assert.Contains("achievements.GrandmaHead +" + 0.2f, log);
    }

    // Between scenes the loading screen shows until the load, which waits 4 s for a run.
    [Fact]
    public void LoadingScreen_ShowsBetweenScenes()
    {
        GameApplication app = Drive.Start("MainMenu");
        Drive.Seconds(1);
        EngineHost.Send("SkillzDelegate", "receiveSkillzMessage", Rules);
        Assert.IsType<RestartState>(app.State());
        UISprite loading = Drive.Find<UISprite>("IntroBackground(Clone)/Camera/Anchor/Panel/Background");
        Assert.True(loading.enabled);

        Drive.Seconds(3.8f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Drive.Seconds(0.3f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.IsType<GameRunningMultiState>(app.State());
        Leave();
    }
}
