// After a run: trophy draw, sharing, slot machine, results, trophy room, ending; and their rules.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace GameTests;

// src/Assert.cs (the game's own soft check) is the global Assert; here Assert is xunit's.
using Assert = Xunit.Assert;

public class AfterRunTests
{
    /// <summary>
    /// Path prefixes of the instantiated UI prefabs' panels; each test appends a widget's path to
    /// tap or read it.
    /// </summary>
    const string Popup = "TrophyPopup(Clone)/Camera/Anchor/Panel/";
    const string Slot = "SlotMachine(Clone)/Camera/Anchor/Panel/";
    const string Results = "GameOverGUI(Clone)/Camera/Anchor/";
    const string Room = "TrophyRoom(Clone)/Camera/Anchor/Panel/";

    static PlayerDataController Data(GameApplication app) { return app.GetComponent<PlayerDataController>(); }

    static PlayerAccountDO Account(GameApplication app) { return Data(app).getPlayerAccountData(); }

    static string Sprite(string path) { return Drive.Find<UISprite>(path).spriteName; }

    static string Label(string path) { return Drive.Find<UILabel>(path).text; }

    /// <summary>
    /// The first launch in a test goes through Drive.Start and later ones through Drive.Restart;
    /// the forced state comes first in the fields, then any extra ones such as onCheat=true.
    /// </summary>
    static GameApplication Start(bool first, string state, params string[] more)
    {
        string[] fields = new[] { "willForceGameState=true", "gameState=" + state }.Concat(more).ToArray();
        return first ? Drive.Start("Game", fields) : Drive.Restart("Game", fields);
    }

    // The part the trophy popup shows (its sprite is "TC-" + the part's name).
    static TrophyDC Shown(GameApplication app)
    {
        // Substring(3) drops the "TC-" prefix, so a sprite "TC-X" gives the name "X"; First then
        // throws if no part in the account has that name.
        string name = Sprite(Popup + "TrophyReward/BodyPartSprite").Substring(3);
        return Account(app).trophyDict.Values.First(t => t.name == name);
    }

    /// <summary>
    /// The draw counts as won only when the condition sprite is the won message; any other sprite
    /// is a loss.
    /// </summary>
    static bool DrawWon() { return Sprite(Popup + "TrophyReward/Condition") == "tp_msg_won1"; }

    // A saved account at the Soul episode with 4 of its parts found: the main menu's cheat button, then the game's save.
    static void SoulAccountWithFourFound()
    {
        GameApplication app = Drive.Start("MainMenu", "onCheat=true");
        Drive.Frames(2);
        Drive.Tap("MainMenu(Clone)/Camera/Anchor/Panel/BgmSfxContainer/SetToEnd");
        // The save is what lets the later Start(false, ...) in
        // LastPartShowsTheEndingThenResetsTheCollection begin from this account.
        Data(app).saveAccountData();
    }

    // The run, past its countdown, ends by time up (the signal the HUD's timer sends when it runs out): the trophy draw,
    // won in the cheat build. The part it shows.
    static TrophyDC WonDrawAfterTimeUp(GameApplication app)
    {
        Drive.Countdown(app);
        PlayerSignals.gameOverTimeElapsed.dispatch();
        Drive.Seconds(5);
        // Five seconds after time up the trophy popup must be the current state, or the helper
        // fails before reading the part.
        Assert.IsType<TrophyPopupState>(app.State());
        Assert.True(DrawWon());
        return Shown(app);
    }

    // A won draw unlocks a part of the current episode (the losing draw: LosingDrawNeverShowsAPartOfTheCurrentEpisode).
    [Fact]
    public void WonTrophyDrawUnlocksAPartOfTheEpisode()
    {
        GameApplication app = Drive.Start("Game", "onCheat=true");
        TrophyDC part = WonDrawAfterTimeUp(app);
        // A fresh account's episode is Head, so the first won part must be a Head part.
        Assert.Equal(TrophyType.Head, part.trophyType);
        // The expected name sprite drops the spaces from the part's name: a part "A B" expects
        // "tp_AB_Correct".
        Assert.Equal("tp_" + part.name.Replace(" ", "") + "_Correct", Sprite(Popup + "TrophyReward/NameSprite"));
        Assert.StartsWith("Acquired at Forest ", part.dateAcquired);
        // The unlock and the counter are checked on the account as the main menu sees it after a
        // restart.
        app = Drive.Restart("MainMenu");
        Assert.False(Account(app).trophyDict[part.id].isLocked);
        Assert.Equal(1, Account(app).episodeTrophyCounter);
    }

    [Fact]
    public void NoSession_AutoShareCheckboxesStayDisabled()
    {
        Start(true, "TROPHYPOPUP", "onCheat=true");
        foreach (string box in new[] { "FacebookCheckbox", "TwitterCheckbox" })
        {
            UICheckbox checkbox = Drive.Find<UICheckbox>(Popup + box);
            // With no session connected each box stays disabled, and a tap leaves it unticked.
            Assert.False(checkbox.enabled);
            Drive.Tap(Popup + box);
            Assert.False(checkbox.isChecked);
        }
        Drive.Tap(Popup + "ContinueButton");
        // Continuing with both boxes unticked must leave auto-share off for both services.
        Assert.False(SocialManager.IsAutoShareFBEnabled());
        Assert.False(SocialManager.IsAutoShareTWEnabled());
        // The slot machine that follows is spun, so that no machine is left listening for a result.
        Drive.Tap(Slot + "Others/Switch");
        Drive.Seconds(3);
    }

    // A player connects Facebook and Twitter in the options of the pause menu, and the run ends by time up (the
    // signal the HUD's timer sends) in the cheat build, whose draw always wins. The popup shows both boxes ticked
    // before it listens to them, and auto-share is saved on a change: each box is unticked and ticked again.
    [Fact]
    public void TickedCheckboxesShareTheWonPart()
    {
        GameApplication app = Drive.Start("Game", "onCheat=true");
        Drive.Frames(30);
        Drive.Tap("Camera/Anchor/Panel/TopLeftPart/PauseButton");
        Drive.Frames(40);
        Drive.Tap("Camera/Anchor/PausePanel/OptionsButton");
        Drive.Seconds(1.5f);
        foreach (string button in new[] { "FacebookButton", "TwitterButton" })
        {
            Drive.Tap("Camera/Anchor/Options/" + button);
            Drive.Seconds(0.2f);
        }
        Drive.Tap("Camera/Anchor/Options/BackButton");
        Drive.Seconds(1);
        Drive.Tap("Camera/Anchor/PausePanel/ResumeButton");
        Drive.Seconds(1.5f);
        TrophyDC part = WonDrawAfterTimeUp(app);
        foreach (string box in new[] { "FacebookCheckbox", "TwitterCheckbox" })
        {
            Drive.Tap(Popup + box);
            Drive.Tap(Popup + box);
            // Two taps put each box back to ticked, and each change saves the auto-share setting.
            Assert.True(Drive.Find<UICheckbox>(Popup + box).isChecked);
        }
        // Only the output of the continue tap is kept; trailing carriage returns are stripped so
        // StartsWith and EndsWith work on any line ending.
        string[] log = Drive.Log(() => Drive.Tap(Popup + "ContinueButton")).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        string user = System.Environment.UserName;
        // Single fails unless exactly one Facebook post, made under the host's user name, appears
        // in the log.
        string post = log.Single(l => l.StartsWith("Facebook.PostUserFeed: posted for " + user + ": "));
        Assert.Contains("I'm on the " + part.trophyType + " Episode of ", post);
        Assert.EndsWith("I've just found Grandma's " + part.name, post);
        string tweet = log.Single(l => l.StartsWith("Twitter.PostRequest: posted for " + user + ": "));
        Assert.Contains("I just got grandma's " + part.name + "! Can't wait for the complete set of her " + part.trophyType + " parts! ", tweet);
        Drive.Tap(Slot + "Others/Switch");
        Drive.Seconds(3);
    }

    [Fact]
    public void SpinRollsTheReelsAndASecondTapDoesNothing()
    {
        GameApplication app = Start(true, "TROPHYPOPUP");
        // Continuing from the popup leads to the slot machine.
        Drive.Tap(Popup + "ContinueButton");
        Assert.IsType<SlotMachineState>(app.State());
        Drive.Tap(Slot + "Others/Switch");
        // The second tap comes before the reels stop; the first tap clears the switch's onClick,
        // so the second cannot start another spin.
        Drive.Tap(Slot + "Others/Switch");
        Assert.Null(Drive.Find<UIEventListener>(Slot + "Others/Switch").onClick);
        Drive.Seconds(3);
        // Three seconds later the spin has ended either in a win (SlotPopupState) or a loss
        // (RestartState).
        Assert.True(app.State() is SlotPopupState || app.State() is RestartState);
    }

    // What the slot popup's reward image stands for: boosters, 9 mm, shells, 5.56 mm (added to the account).
    static readonly Dictionary<string, int[]> Rewards = new Dictionary<string, int[]>
    {
        { "sr_reward_booster", new[] { 5, 0, 0, 0 } },
        { "sr_reward_9mm", new[] { 0, 50, 0, 0 } },
        { "sr_reward_shotshell", new[] { 0, 0, 12, 0 } },
        { "sr_reward_5.56mm", new[] { 0, 0, 0, 50 } },
    };

    /// <summary>
    /// The crate test indexes this array by (int)size, so it relies on SmallGuns, MediumGuns and
    /// BigGuns being 1, 2 and 3.
    /// </summary>
    static int[] Stock(GameApplication app)
    {
        PlayerDataController data = Data(app);
        return new[] { data.getBoosterCount(), data.getSharedAmmoByWeaponSizeType(WeaponSizeType.SmallGuns),
            data.getSharedAmmoByWeaponSizeType(WeaponSizeType.MediumGuns), data.getSharedAmmoByWeaponSizeType(WeaponSizeType.BigGuns) };
    }

    // Spins on new starts of the slot machine until one wins; gives the stock before the win.
    static int[] SpinUntilAWin(ref GameApplication app, bool first)
    {
        // Each try is a fresh start in the slot machine state; only the first try of the first
        // call uses Drive.Start. The stock is read before the spin so the caller can add the
        // reward to it.
        for (int i = 0; i < 20; i++)
        {
            app = Start(first && i == 0, "SLOTMACHINE");
            int[] before = Stock(app);
            Drive.Tap(Slot + "Others/Switch");
            Drive.Seconds(3);
            if (app.State() is SlotPopupState)
                return before;
        }
        throw new Xunit.Sdk.XunitException("no winning spin in 20");
    }

    static string RewardShown() { return Sprite("SlotPopup(Clone)/Camera/Anchor/Panel/SlotReward/BodyImage"); }

    [Fact]
    public void WinningSpinGivesItsRewardAndContinueStartsARun()
    {
        GameApplication app = null;
        int[] before = SpinUntilAWin(ref app, true);
        // The reward image decides which amounts should have been added.
        int[] added = Rewards[RewardShown()];
        Drive.Tap("SlotPopup(Clone)/Camera/Anchor/Panel/ContinueButton");
        Drive.Seconds(6);
        Assert.IsType<GameRunningState>(app.State());
        Assert.Equal("Game", Application.loadedLevelName);
        app = Drive.Restart("MainMenu");
        // Zip adds each reward amount to the stock read before the spin, and the result is
        // compared with the saved stock after a restart.
        Assert.Equal(before.Zip(added, (b, a) => b + a), Stock(app));
    }

    [Fact]
    public void EachSlotRewardAddsItsOwnKindOnly()
    {
        GameApplication app = null;
        var seen = new HashSet<string>();
        // Wins are collected until all four reward kinds have been seen or 60 wins have passed;
        // each win must change only its own kind.
        for (int i = 0; i < 60 && seen.Count < Rewards.Count; i++)
        {
            int[] before = SpinUntilAWin(ref app, i == 0);
            seen.Add(RewardShown());
            Assert.Equal(before.Zip(Rewards[RewardShown()], (b, a) => b + a), Stock(app));
        }
        // Fails if some reward kind never came up.
        Assert.Equal(Rewards.Count, seen.Count);
    }

    // As the slot machine's 9 mm goes to the pistols (SmallGuns), so does a bonus crate's random 9 mm; the knife gets none.
    [Fact]
    public void CrateAmmoGoesToTheGunsOfItsSize()
    {
        GameApplication app = Drive.Start("MainMenu");
        var seen = new HashSet<WeaponSizeType>();
        for (int i = 0; i < 60 && seen.Count < 3; i++)
        {
            int[] before = Stock(app);
            int knife = Data(app).getSharedAmmoByWeaponSizeType(WeaponSizeType.SmallWeapon);
            // The returned size tells which guns got ammo; MediumGuns is expected to get 8 and the
            // other two sizes 20.
            WeaponSizeType size = Data(app).addRandomAmmo(20, 20, 8);
            seen.Add(size);
            // For example, a MediumGuns result adds 8 at index 2 of the expected stock.
            before[(int)size] += size == WeaponSizeType.MediumGuns ? 8 : 20;
            Assert.Equal(before, Stock(app));
            // The knife's ammo must stay the same whatever size the crate picked.
            Assert.Equal(knife, Data(app).getSharedAmmoByWeaponSizeType(WeaponSizeType.SmallWeapon));
        }
        // All three gun sizes must turn up within 60 crates.
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void ResultsShowTheFourValues()
    {
        // The cheat build's draw wins, so the account holds one found part when the results open.
        Start(true, "TROPHYPOPUP", "onCheat=true");
        GameApplication app = Start(false, "GAMEEND");
        Drive.Seconds(4);
        string score = Results + "Panel_3/CenterPart/ScoreArea/";
        // The results of a forced end show one body part, no time left, no blood points from the
        // run, and the account's total.
        Assert.Equal("1", Label(score + "Body Parts/Value"));
        Assert.Equal("0", Label(score + "Time Remaining/Value"));
        Assert.Equal("0", Label(score + "Bloodpoints Acquired/Value"));
        Assert.Equal(Account(app).bloodPoints.ToString(), Label(score + "Total Bloodpoints/Value"));
    }

    [Fact]
    public void PlayAgainStartsANewRun()
    {
        GameApplication app = Start(true, "GAMEEND");
        Drive.Seconds(4);
        Drive.Tap(Results + "Panel_2/ButtonsContainer/Buttons/PlayAgainButton");
        Drive.Seconds(6);
        Assert.IsType<GameRunningState>(app.State());
        Assert.Equal("Game", Application.loadedLevelName);
        Drive.Countdown(app); // the loaded scene's camera intro hands over to the countdown
    }

    [Fact]
    public void HomeGoesBackToTheMainMenu()
    {
        GameApplication app = Start(true, "GAMEEND");
        Drive.Seconds(4);
        Drive.Tap(Results + "Panel_1/ButtonsContainer/HomeButton");
        string log = Drive.Log(() =>
        {
            // EngineHost.Tap is used for the second tap because the button may no longer take it;
            // the log must not hold the home button's message, so the tap was not handled again.
            EngineHost.Tap(Results + "Panel_1/ButtonsContainer/HomeButton"); // a double tap
            Drive.Seconds(3);
        });
        Assert.IsType<MainMenuState>(app.State());
        Assert.DoesNotContain("Home Button Clicked", log);
    }

    [Fact]
    public void TrophyRoomShowsTheFoundPartsPageByPage()
    {
        GameApplication app = Start(true, "TROPHYPOPUP", "onCheat=true");
        // The one Head part won by the draw; only it should show as found in the room.
        TrophyDC found = Shown(app);
        app = Start(false, "GAMEEND");
        Drive.Seconds(4);
        Drive.Tap(Results + "Panel_2/ButtonsContainer/Buttons/TrophyButton");
        Drive.Seconds(1);
        Assert.IsType<TrophyRoomState>(app.State());
        string head = Room + "CenterAnchor/ItemListContainer/ItemList/ItemGrid/Item0/HeadEpisode/";
        foreach (TrophyDC t in Account(app).trophyDict.Values.Where(t => t.trophyType == TrophyType.Head))
        {
            string part = head + t.name.Replace(" ", "") + "/";
            // A found part's sprite has no "_miss" suffix, its lock is hidden and its label shows
            // its acquired date; every other Head part is shown locked.
            Assert.Equal(t.id == found.id, !Sprite(part + "Sprite").EndsWith("_miss"));
            Assert.Equal(t.id != found.id, Drive.Find<UISprite>(part + "LockSprite").enabled);
            Assert.Equal(t.dateAcquired, Label(part + "AcquiredLabel"));
        }
        Assert.StartsWith("Acquired at", Label(head + found.name.Replace(" ", "") + "/AcquiredLabel"));
        // On the first page the previous button cannot be tapped.
        Assert.False(EngineHost.Tap(Room + "CenterAnchor/PreviousButton"));
        // Four taps on next go from the first page to the fifth, where next can no longer be
        // tapped.
        for (int page = 1; page < 5; page++)
            Drive.Tap(Room + "CenterAnchor/NextButton");
        Assert.False(EngineHost.Tap(Room + "CenterAnchor/NextButton"));
        Drive.Tap(Room + "CenterAnchor/PreviousButton");
        Drive.Tap(Room + "TopAnchor/CloseButton");
        Drive.Seconds(1);
        // Closing the room goes back to the results.
        Assert.IsType<GameOverState>(app.State());
    }

    [Fact]
    public void MoreAppsDoesNothingOffIPhone()
    {
        GameApplication app = Start(true, "GAMEEND");
        Drive.Seconds(4);
        Drive.Tap(Results + "Panel_2/ButtonsContainer/Buttons/AppsButton");
        Drive.Seconds(1);
        // Off iPhone the apps button leaves the results as they are, and the trophy button still
        // works after it.
        Assert.IsType<GameOverState>(app.State());
        Drive.Tap(Results + "Panel_2/ButtonsContainer/Buttons/TrophyButton");
        Assert.IsType<TrophyRoomState>(app.State());
    }

    [Fact]
    public void LastPartShowsTheEndingThenResetsTheCollection()
    {
        SoulAccountWithFourFound();
        GameApplication app = Start(false, "TROPHYPOPUP", "onCheat=true");
        // With four Soul parts already found, the draw shows the last Soul part.
        Assert.Equal(TrophyType.Soul, Shown(app).trophyType);
        Drive.Tap(Popup + "ContinueButton");
        Drive.Seconds(1);
        Assert.IsType<EndingState>(app.State());
        // After 65 seconds the ending has handed over to the main menu.
        Drive.Seconds(65);
        Assert.IsType<MainMenuState>(app.State());
        app = Drive.Restart("MainMenu");
        PlayerAccountDO account = Account(app);
        // Finishing counts one completed game and starts the collection again: stage 1, the Head
        // episode, no parts counted and every part locked.
        Assert.Equal(1, account.gameFinishedCount);
        Assert.Equal(1, account.stageNumber);
        Assert.Equal(TrophyType.Head, account.currentEpisode);
        Assert.Equal(0, account.episodeTrophyCounter);
        Assert.All(account.trophyDict.Values, t => Assert.True(t.isLocked));
    }

    [Fact]
    public void LosingDrawNeverShowsAPartOfTheCurrentEpisode()
    {
        GameApplication app = null;
        TrophyType episode = TrophyType.Head;
        int found = 0, losses = 0;
        // Without the cheat the draw can win or lose; up to 80 starts are tried until 15 losses
        // have been seen.
        for (int i = 0; i < 80 && losses < 15; i++)
        {
            app = Start(i == 0, "TROPHYPOPUP");
            if (!DrawWon())
            {
                losses++;
                // A losing draw shows a part from another episode than the one current before the
                // draw, and finds no part.
                Assert.NotEqual(episode, Shown(app).trophyType);
                Assert.Equal(found, Data(app).getTrophyCount());
            }
            // Episode and count are taken after each start, so the next loss is compared with the
            // state its draw began from.
            episode = Account(app).currentEpisode;
            found = Data(app).getTrophyCount();
        }
        // Fails if fewer than 15 losses came up in 80 starts.
        Assert.Equal(15, losses);
    }

    [Fact]
    public void FifthPartOfAnEpisodeMovesToTheNextOne()
    {
        GameApplication app = null;
        for (int found = 1; found <= 5; found++)
        {
            app = Start(found == 1, "TROPHYPOPUP", "onCheat=true");
            Assert.Equal(TrophyType.Head, Shown(app).trophyType);
            // The counter goes 1 to 4 over the first four Head parts and is back to 0 after the
            // fifth, when the episode moves on.
            Assert.Equal(found < 5 ? found : 0, Account(app).episodeTrophyCounter);
        }
        app = Drive.Restart("MainMenu");
        Assert.Equal(TrophyType.Arm, Account(app).currentEpisode);
        Assert.Equal(0, Account(app).episodeTrophyCounter);
        Assert.Equal(5, Data(app).getTrophyCount());
        // After the five draws exactly the Head parts are unlocked and every other part is still
        // locked.
        Assert.All(Account(app).trophyDict.Values, t => Assert.Equal(t.trophyType != TrophyType.Head, t.isLocked));
    }
}
