// Test helper: a fresh game with its own prefs file, driven by host script commands, with the log kept.
using System;
using System.Collections.Generic;
using System.IO;
using iGUI;
using UnityEngine;

public sealed class Play : IDisposable
{
    public readonly List<string> Log = new List<string>();
    readonly string file = Path.GetTempFileName();

    public Play(params string[] prefs)
    {
        File.WriteAllText(file, "");
        EngineHost.Log = Log.Add;
        Launcher.Start(file);
        foreach (string p in prefs) Runner.Command("prefs " + p);
    }

    /// <summary>Runs host commands, one a line.</summary>
    public Play Do(params string[] commands)
    {
        foreach (string c in commands) Runner.Command(c);
        return this;
    }

    /// <summary>Boots to the main menu: the downloads, the splash, then a tap.</summary>
    public Play ToMenu() { return Do("wait 5.5", "tap 500 400", "wait 0.2"); }

    /// <summary>Loads the game scene straight away, as the loading overlay would, for the level the prefs name.</summary>
    public Play Game()
    {
        EngineHost.LoadLevel(2);
        return this;
    }

    /// <summary>Starts the game again on the same prefs file, as a new launch.</summary>
    public Play Restart()
    {
        Launcher.Start(file);
        return this;
    }

    public T Get<T>(string name) where T : iGUIElement { return (T)Runner.Find(name); }
    public bool Visible(string name) { return Runner.Find(name) != null; }
    public string Text(string name) { return Runner.Find(name).label.text; }

    /// <summary>Drags along a slider to the given fraction of its width.</summary>
    public void Slide(string name, float fraction)
    {
        Rect r = Runner.Find(name).rect;
        float y = Screen.height - (r.y + r.height / 2);
        Runner.Drag(r.x + 1, y, r.x + r.width * fraction, y, 0.2f);
    }

    /// <summary>The screen point of a board cell, as "x y" for tap and drag.</summary>
    public static string Cell(int row, int col)
    {
        Vector3 world = new Vector3(8.3558f + col * 16.66f, 0, -82.5844f - row * 33.35f);
        Vector3 v = Camera.main.WorldToViewportPoint(world);
        return (v.x * Screen.width).ToString(System.Globalization.CultureInfo.InvariantCulture) + " "
            + (v.y * Screen.height).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public bool Logged(string part) { return Log.Exists(l => l.Contains(part)); }

    public void Dispose()
    {
        EngineHost.Log = Console.WriteLine;
        File.Delete(file);
    }
}
