// Starts the game as the host does (SceneContents: a scene with what it holds, the GameApplication's inspector fields).
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Drive
{
    public static string SaveFolder;

    // A new device: an empty save folder; then the scene and the GameApplication object as the host makes them.
    public static GameApplication Start(string scene, params string[] fields)
    {
        if (SaveFolder != null && Directory.Exists(SaveFolder))
            Directory.Delete(SaveFolder, true);
        SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
        return Restart(scene, fields);
    }

    // The next start on the same device (same save folder).
    public static GameApplication Restart(string scene, params string[] fields)
    {
        EngineHost.Reset(SaveFolder);
        FreshStatics();
        NoSignIn();
        var values = new Dictionary<string, string>();
        foreach (string f in fields)
            if (f.StartsWith("language=")) EngineHost.SetLanguage(f.Substring(f.IndexOf('=') + 1)); // as the host's command line
            else values[f.Substring(0, f.IndexOf('='))] = f.Substring(f.IndexOf('=') + 1);
        return SceneContents.Start(scene, values);
    }

    // A new process has new signals (no handler of an earlier test's run is left on them) and has made none of the
    // game's own singletons yet (static_audiomanager and the like, made on first use, whose objects the reset destroyed).
    static void FreshStatics()
    {
        const System.Reflection.BindingFlags Statics = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        foreach (System.Type t in typeof(GameApplication).Assembly.GetTypes())
            foreach (System.Reflection.FieldInfo f in t.GetFields(Statics))
            {
                if (f.IsInitOnly || f.IsLiteral || t.ContainsGenericParameters)
                    continue;
                if (f.IsPublic && f.FieldType.Name.StartsWith("Signal") && !f.FieldType.ContainsGenericParameters)
                    f.SetValue(null, System.Activator.CreateInstance(f.FieldType));
                else if (f.FieldType == t)
                    f.SetValue(null, null);
            }
    }

    // A new process has no Facebook or Twitter session open (the stand-ins keep one while the program runs).
    static void NoSignIn()
    {
        Facebook.CloseSession();
        Twitter.CloseSession();
    }

    public static IState State(this GameApplication app)
    {
        return app.stateManager.GetCurrentState();
    }

    public static void Frames(int n) { EngineHost.RunFrames(n); }

    // What the game and the stand-ins print while the action runs.
    public static string Log(System.Action action)
    {
        TextWriter console = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        try { action(); }
        finally { System.Console.SetOut(console); }
        return log.ToString();
    }

    // Frames until the run can start: its camera intro, then its countdown.
    public static void Countdown(GameApplication app)
    {
        for (int i = 0; i < 1500 && !app.GetComponent<PlayerDataController>().getPlayerInfoData().canStart; i++)
            Frames(1);
        Xunit.Assert.True(app.GetComponent<PlayerDataController>().getPlayerInfoData().canStart);
    }

    public static void Seconds(float s) { EngineHost.RunFrames((int)(s * 60) + 1); }

    public static void Tap(string path)
    {
        Xunit.Assert.True(EngineHost.Tap(path), "no active object at " + path);
    }

    public static T Find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }
}
