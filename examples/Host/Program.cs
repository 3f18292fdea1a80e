// The start: loads a scene with what it holds (SceneContents), sets the GameApplication's inspector fields named on
// the command line, runs the player loop and reads commands from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Arguments are read in order: one without '=' names the scene, and a later one replaces it;
    /// "language=" goes to EngineHost.SetLanguage; any other "name=value" becomes an inspector
    /// field, where a repeated name keeps its last value. For example, "Game speed=2" loads Game
    /// with the field speed set to "2".
    /// </summary>
    static void Main(string[] args)
    {
        string scene = GameApplication.SCENE_INTRO;
        var fields = new Dictionary<string, string>();
        foreach (string arg in args)
        {
            // The split is at the first '=', so a value may itself contain '='.
            int eq = arg.IndexOf('=');
            if (eq < 0) scene = arg;
            else if (arg.StartsWith("language="))
            {
                if (!EngineHost.SetLanguage(arg.Substring(eq + 1))) Console.WriteLine("unknown language: " + arg.Substring(eq + 1));
            }
            else fields[arg.Substring(0, eq)] = arg.Substring(eq + 1);
        }

        // Start loads the scene and runs its first frame before any command is read.
        GameApplication app = SceneContents.Start(scene, fields);

        string line;
        // The loop ends when stdin closes, because ReadLine then returns null, or when a "quit"
        // command is read.
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps repeated spaces from making empty words, and a blank line
            // is skipped.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "frames": EngineHost.RunFrames(int.Parse(words[1])); break;
                case "tap": Console.WriteLine(EngineHost.Tap(words[1]) ? "tapped " + words[1] : "no active object at " + words[1]); break;
                case "key":
                    // Any third word other than "down", such as in "key space up", releases the
                    // key.
                    if (!EngineHost.SetKey(words[1], words[2] == "down")) Console.WriteLine("unknown key: " + words[1]);
                    break;
                case "tilt": EngineHost.SetTilt(ParseFloat(words[1]), ParseFloat(words[2]), ParseFloat(words[3])); break;
                case "send":
                    // Words after the third are joined with single spaces into one argument. "send
                    // Menu Open a  b" passes "a b", and with no fourth word the argument is null.
                    if (!EngineHost.Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null))
                        Console.WriteLine("no object named " + words[1]);
                    break;
                case "show": Show(app); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
    }

    /// <summary>
    /// The invariant culture reads "0.5" the same under any system locale.
    /// </summary>
    static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Show(GameApplication game)
    {
        // UnityEngine.Object's bool conversion treats a destroyed GameApplication like null, so
        // both print "none".
        IState state = game ? game.stateManager.GetCurrentState() : null;
        Console.WriteLine("state: " + (state == null ? "none" : state.GetType().Name));
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
            if (label.enabled) Console.WriteLine("label " + PathOf(label.transform) + ": " + label.text);
        foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(UISprite)))
            if (sprite.enabled) Console.WriteLine("sprite " + PathOf(sprite.transform) + ": " + sprite.spriteName);
    }

    /// <summary>
    /// Names are prepended up to the root. A "Title" under "MessageWindow" under "Anchor" gives
    /// "Anchor/MessageWindow/Title".
    /// </summary>
    static string PathOf(Transform t)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
        return path;
    }
}
