// Rules the jobs rest on: the encrypted save file, the backup read when the account file can't be, and the state
// stack's push and pop.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests;

// src/Assert.cs (the game's own soft check) is the global Assert; here Assert is xunit's.
using Assert = Xunit.Assert;

public class CoreTests
{
    const string PauseButton = "Camera/Anchor/Panel/TopLeftPart/PauseButton";
    const string CountdownLabel = "GameHud(Clone)/Camera/Anchor/Panel/CenterPart/IntroTimer/DisplayNum";

    // A new account's run, in its countdown after the camera intro.
    static GameApplication StartRun()
    {
        GameApplication app = Drive.Start("Game");
        for (int i = 0; i < 1500 && string.IsNullOrEmpty(Drive.Find<UILabel>(CountdownLabel)?.text); i++)
            Drive.Frames(1);
        return app;
    }

    // A run left going keeps its handlers on the game's static signals into the next test's start; paused, it has
    // taken them off (GameRunningState.OnPause).
    static void LeaveRun()
    {
        Drive.Tap(PauseButton);
    }

    static string AccountFile()
    {
        return Path.Combine(Drive.SaveFolder, "Data/Account/rr_acct.kcya");
    }

    [Fact]
    public void EncryptedJsonFile_ReadsBackWhatWasWritten_AndARewriteReplacesIt()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
        var longer = new Dictionary<string, object> { { "name", new string('x', 200) }, { "count", 7 } };
        LocalComms.writeJSONFromFileEncrypted(longer, folder, "f.kcya", "Data/");
        Assert.DoesNotContain("xxxx", File.ReadAllText(folder + "/Data/f.kcya"));

        var shorter = new Dictionary<string, object> { { "name", "red" } };
        LocalComms.writeJSONFromFileEncrypted(shorter, folder, "f.kcya", "Data/");
        var read = (Dictionary<string, object>)LocalComms.readJSONFromFileDecrypted(folder, "f.kcya", "Data/");
        Assert.Equal("red", read["name"]);
        Assert.Single(read);

        Assert.Null(LocalComms.readJSONFromFileDecrypted(folder, "missing.kcya", "Data/"));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void UnreadableAccountFile_FallsBackToTheBackupOfTheLastStart()
    {
        PlayerDataController data = Drive.Start("MainMenu").GetComponent<PlayerDataController>();
        data.addBloodPoints(345);
        data.saveAccountData();
        long bloodPoints = Drive.Restart("MainMenu").GetComponent<PlayerDataController>().getPlayerAccountData().bloodPoints;

        File.WriteAllBytes(AccountFile(), new byte[] { 1, 2, 3, 4, 5 });
        data = Drive.Restart("MainMenu").GetComponent<PlayerDataController>();
        Assert.Equal(bloodPoints, data.getPlayerAccountData().bloodPoints);
        Assert.False(data.getPlayerAccountData().isNew);
    }

    [Fact]
    public void StateModel_IsLastInFirstOut_AndEmptyGivesNull()
    {
        var model = new StateModel();
        IState below = new PauseGameState(null, null), top = new OptionsState(null, null);
        model.Push(below);
        model.Push(top);
        Assert.Same(top, model.Peek());
        Assert.Same(top, model.Pop());
        Assert.Same(below, model.Pop());
        Assert.False(model.NotEmpty());
        Assert.Null(model.Pop());
        Assert.Null(model.Peek());
    }

    // Push pauses the state below (the run hides its HUD and holds its countdown's MonoTimer, the pause menu hides
    // its panel); pop ends the top state and resumes the same state below.
    [Fact]
    public void PauseAndOptionsOverARun_PushPausesBelow_PopResumesIt()
    {
        GameApplication app = StartRun();
        IState run = app.State();
        UILabel countdown = Drive.Find<UILabel>(CountdownLabel);
        string shown = countdown.text;

        Drive.Tap(PauseButton);
        IState pause = app.State();
        Assert.IsType<PauseGameState>(pause);
        Drive.Seconds(3);
        Assert.False(EngineHost.Tap(PauseButton));
        Assert.Equal(shown, countdown.text);

        Drive.Tap("Camera/Anchor/PausePanel/OptionsButton");
        Assert.IsType<OptionsState>(app.State());
        Assert.False(EngineHost.Tap("Camera/Anchor/PausePanel/ResumeButton"));
        Drive.Seconds(1);
        Drive.Tap("Camera/Anchor/Options/BackButton");
        Drive.Seconds(1);
        Assert.Same(pause, app.State());
        Assert.False(EngineHost.Tap("Camera/Anchor/Options/BackButton"));

        Drive.Tap("Camera/Anchor/PausePanel/ResumeButton");
        Drive.Seconds(1);
        Assert.Same(run, app.State());
        Assert.Equal(shown, countdown.text);
        Drive.Seconds(0.7f);
        Assert.NotEqual(shown, countdown.text);
        LeaveRun();
    }
}
