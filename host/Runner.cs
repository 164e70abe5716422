// Plays Unity's part: registers the scenes and resources, runs frames at a fixed step, and carries out
// the script commands (wait, click, tap, drag, key, type, prefs, show), printing what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using iGUI;
using UnityEngine;

/// <summary>
/// Start only registers; Runner.Command loads level 0, so each run goes through Start before its
/// first command.
/// </summary>
public static class Launcher
{
    /// <summary>
    /// Readies a fresh world with its prefs kept in the given file; level 0 loads with the first
    /// command that is not a prefs command, so a script can set prefs before the game starts.
    /// </summary>
    public static void Start(string prefsFile)
    {
        // Reset runs first so the prefs path and the registrations below are set on the fresh
        // world it readies.
        EngineHost.Reset();
        PlayerPrefs.FilePath = prefsFile;
        // These numbers are the level indices LoadLevel takes; scene 0 is the one Command loads
        // first.
        EngineHost.RegisterScene(0, MainMenuScene.Build);
        EngineHost.RegisterScene(1, MapScene.BuildQuest);
        EngineHost.RegisterScene(2, GameScene.Build);
        EngineHost.RegisterScene(3, MapScene.BuildChallenge);
        Bestiary.Register();
        GamePrefabs.Register();
        ChallengeParts.Register();
    }
}

public static class Runner
{
    /// <summary>
    /// Every frame advances the world by this fixed step, so 30 frames make one second.
    /// </summary>
    public const float Step = 1f / 30f;
    /// <summary>
    /// Objects with one of these tags are listed by Show with their screen position.
    /// </summary>
    static readonly string[] Tags = { "Torre", "TorreW", "enemyH", "EnemyCon", "Comida" };

    static void Log(string text) { EngineHost.Log(text); }

    public static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Frame(Step); }

    /// <summary>
    /// Rounds up to whole frames; the 1e-4 stops float error from adding a frame, so 1 s gives 30
    /// frames rather than 31, 0.05 s gives 2, and 0 or less gives none.
    /// </summary>
    public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Step - 1e-4)); }

    public static void Command(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped without loading a level.
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // The text after the command word, inner spaces kept, for element names and typed text.
        string rest = line.Substring(w[0].Length).Trim();
        // LoadedLevel below 0 means nothing is loaded yet; prefs lines placed before any other
        // command take effect before level 0 starts.
        if (w[0] != "prefs" && EngineHost.LoadedLevel < 0) EngineHost.LoadLevel(0);
        switch (w[0])
        {
            case "wait": Wait(F(w[1])); break;
            case "click": Click(rest); break;
            case "tap": Tap(F(w[1]), F(w[2])); break;
            // Words are x y pairs then seconds: "drag 10 20 30 40 0.5" has 6 words, so (6-2)/2 = 2
            // points.
            case "drag": Stroke(Points(w), F(w[w.Length - 1])); break;
            case "pinch": Pinch(F(w[1]), F(w[2]), F(w[3]), F(w[4]), F(w[5])); break;
            case "key": Key(w[1]); break;
            case "type": Type(rest); break;
            // The value is everything after the key, with a written \n turned into a newline.
            case "prefs": Prefs(w[1], rest.Substring(w[1].Length).Trim().Replace("\\n", "\n")); break;
            case "show": Log(Show()); break;
            default: Log("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Invariant culture keeps '.' as the decimal point whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static Vector2[] Points(string[] w)
    {
        Vector2[] points = new Vector2[(w.Length - 2) / 2];
        for (int i = 0; i < points.Length; i++) points[i] = new Vector2(F(w[1 + 2 * i]), F(w[2 + 2 * i]));
        return points;
    }

    /// <summary>The visible element of that name, or null.</summary>
    public static iGUIElement Find(string name)
    {
        // The first object in Objects order whose element and root are both visible wins.
        foreach (GameObject go in EngineHost.Objects())
        {
            if (go.name != name) continue;
            iGUIElement e = go.GetComponent<iGUIElement>();
            if (e != null && e.visible && e.root != null && e.root.visible) return e;
        }
        return null;
    }

    /// <summary>
    /// Converts GUI coordinates (origin top left) to Unity screen ones (origin bottom left): y 100
    /// on a 600 high screen becomes 500.
    /// </summary>
    static void Pointer(Vector2 gui) { Input.mousePosition = new Vector3(gui.x, Screen.height - gui.y, 0); }

    /// <summary>Moves the pointer onto the element, presses and releases; only an element whose centre is on
    /// the screen and within the view of every scrolled list holding it can be touched.</summary>
    public static void Click(string name)
    {
        iGUIElement e = Find(name);
        Rect r = e == null ? new Rect() : e.rect;
        Vector2 centre = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
        bool shown = e != null && new Rect(0, 0, Screen.width, Screen.height).Contains(centre);
        // The walk starts at the element itself; each list box or scroll view on the way up must
        // contain the centre, or the element counts as scrolled out of view.
        for (iGUIElement p = e; shown && p != null; p = p.parentElement)
            shown = !(p is iGUIListBox || p is iGUIScrollView) || p.rect.Contains(centre);
        if (!shown) { Log("click: no visible element " + name); return; }
        Pointer(centre);
        // Held for one frame and released in the next, so the press and the release land in
        // separate frames.
        Input.mouseHeld = true;
        Frames(1);
        Input.mouseHeld = false;
        Frames(1);
    }

    /// <summary>Moves the pointer to a screen point (origin bottom left, as Unity's), then presses and releases there.</summary>
    public static void Tap(float x, float y)
    {
        // The pointer moves a frame before the press, so code reading mousePosition sees the point
        // first.
        Input.mousePosition = new Vector3(x, y, 0);
        Frames(1);
        // With 0 seconds Stroke sends Began then Ended, so a tap takes three frames in all.
        Drag(x, y, x, y, 0);
    }

    /// <summary>Presses at one point, moves to the other over the seconds given, releases; one finger touches along.</summary>
    public static void Drag(float x1, float y1, float x2, float y2, float seconds)
    {
        Stroke(new[] { new Vector2(x1, y1), new Vector2(x2, y2) }, seconds);
    }

    /// <summary>Presses at the first point, moves through the others, each leg taking the seconds given, and releases.</summary>
    public static void Stroke(Vector2[] points, float seconds)
    {
        Vector2 last = points[0];
        Finger(last, last, TouchPhase.Began, true);
        // Frames per leg, rounded as in Wait: 0.5 s gives 15, and each Moved frame advances f =
        // i/15 along the leg.
        int n = (int)Math.Ceiling(seconds / Step - 1e-4);
        for (int leg = 1; leg < points.Length; leg++)
        {
            Vector2 from = points[leg - 1], to = points[leg];
            for (int i = 1; i <= n; i++)
            {
                float f = (float)i / n;
                Vector2 p = new Vector2(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f);
                // The delta of each Moved touch is measured from the previous position, not from
                // the start.
                Finger(p, last, TouchPhase.Moved, true);
                last = p;
            }
        }
        // With 0 seconds n is 0: no Moved frames run, last stays at the first point, and the
        // release comes there.
        Finger(last, last, TouchPhase.Ended, false);
        // Clears the touches so later frames see no finger.
        Input.touches = new Touch[0];
    }

    /// <summary>Two fingers about a screen point, their spacing going from one distance to another over the seconds given.</summary>
    public static void Pinch(float x, float y, float from, float to, float seconds)
    {
        Vector2 a = new Vector2(x - from / 2, y), b = new Vector2(x + from / 2, y);
        Finger(a, a, TouchPhase.Began, true);
        // The second finger arrives one frame after the first, with the first reported Stationary.
        Fingers(Touch(0, a, a, TouchPhase.Stationary), Touch(1, b, b, TouchPhase.Began));
        // At least one step, so even 0 seconds jumps to the final spacing: 100 to 200 over 0.1 s
        // gives n 3 and spacings 133.3, 166.7, 200.
        int n = Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4));
        for (int i = 1; i <= n; i++)
        {
            float d = from + (to - from) * i / n;
            Vector2 na = new Vector2(x - d / 2, y), nb = new Vector2(x + d / 2, y);
            Fingers(Touch(0, na, a, TouchPhase.Moved), Touch(1, nb, b, TouchPhase.Moved));
            a = na; b = nb;
        }
        Fingers(Touch(0, a, a, TouchPhase.Ended), Touch(1, b, b, TouchPhase.Ended));
        // Finger set mouseHeld at the start; Fingers leaves it alone, so it is cleared here before
        // one empty frame.
        Input.mouseHeld = false;
        Input.touches = new Touch[0];
        Frames(1);
    }

    static Touch Touch(int id, Vector2 at, Vector2 before, TouchPhase phase)
    {
        Touch t = new Touch();
        t.fingerId = id;
        t.position = at;
        // Zero when the position is unchanged, as for Began and Ended.
        t.deltaPosition = at - before;
        t.phase = phase;
        return t;
    }

    static void Fingers(params Touch[] touches)
    {
        Input.touches = touches;
        // Mouse position follows finger 0, for code that reads the mouse rather than touches.
        Input.mousePosition = new Vector3(touches[0].position.x, touches[0].position.y, 0);
        Frames(1);
    }

    static void Finger(Vector2 at, Vector2 before, TouchPhase phase, bool held)
    {
        Input.mouseHeld = held;
        Fingers(Touch(0, at, before, phase));
    }

    public static void Key(string key) { Input.PressKey(key); Frames(1); }

    public static void Type(string text) { Input.inputString = text; Frames(1); }

    public static void Prefs(string key, string value)
    {
        int i; float f;
        // Int is tried first, then float, then string: "3" is stored as an int, "3.0" as a float,
        // "abc" as a string.
        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
        else PlayerPrefs.SetString(key, value);
    }

    /// <summary>What the screen shows: the visible iGUI elements, text meshes, GUI texts and tagged world objects.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat(CultureInfo.InvariantCulture, "-- screen: level {0}, {1:0.0} s\n", EngineHost.LoadedLevel, Time.time);
        foreach (GameObject go in EngineHost.Objects())
        {
            iGUIRoot root = go.GetComponent<iGUIRoot>();
            // Only active, enabled roots without a parent element start a tree here.
            if (root != null && go.active && root.enabled && root.parentElement == null) Dump(root, 0, sb);
        }
        foreach (GameObject go in EngineHost.Objects())
        {
            if (!go.active) continue;
            TextMesh tm = go.GetComponent<TextMesh>();
            // A text mesh is listed when its text is non-empty and it has no renderer or an
            // enabled one.
            if (tm != null && (go.renderer == null || go.renderer.enabled) && tm.text.Length > 0) sb.Append("text ").Append(go.name).Append(": ").Append(tm.text).Append('\n');
            GUIText gt = go.GetComponent<GUIText>();
            if (gt != null && gt.enabled) sb.Append("guitext ").Append(go.name).Append(": ").Append(gt.text).Append('\n');
            if (Array.IndexOf(Tags, go.tag) >= 0 && Camera.main != null)
            {
                // Viewport coordinates from 0 to 1 are scaled to pixels with origin bottom left,
                // the same frame tap takes.
                Vector3 v = Camera.main.WorldToViewportPoint(go.transform.position);
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} at screen ({2:0}, {3:0})\n", go.tag, go.name, v.x * Screen.width, v.y * Screen.height);
            }
        }
        return sb.ToString().TrimEnd('\n');
    }

    static void Dump(iGUIElement e, int depth, StringBuilder sb)
    {
        // A disabled or inactive element is skipped with its whole subtree.
        if (!e.enabled || !e.gameObject.active) return;
        sb.Append(' ', depth * 2).Append(e.name);
        // Newlines are escaped so each element stays on one printed line.
        if (e.label.text.Length > 0) sb.Append(" \"").Append(e.label.text.Replace("\n", "\\n")).Append('"');
        string value = Value(e);
        if (value != null) sb.Append(" = ").Append(value);
        if (e.passive) sb.Append(" (passive)");
        sb.Append('\n');
        for (int i = 0; i < e.transform.childCount; i++)
        {
            iGUIElement child = e.transform.GetChild(i).GetComponent<iGUIElement>();
            // Transform children without an iGUI element are skipped, and their own children with
            // them.
            if (child != null) Dump(child, depth + 1, sb);
        }
    }

    static string Value(iGUIElement e)
    {
        if (e is iGUIProgressBar) return string.Format(CultureInfo.InvariantCulture, "{0:0.##}/{1:0.##}", ((iGUIProgressBar)e).value, ((iGUIProgressBar)e).max);
        if (e is iGUIFloatHorizontalSlider)
        {
            Rect r = e.rect;
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##} (drag along x {1:0}..{2:0} at y {3:0})",
                ((iGUIFloatHorizontalSlider)e).value, r.x, r.x + r.width, Screen.height - r.y - r.height / 2);
        }
        if (e is iGUITextureUV)
        {
            Rect c = ((iGUITextureUV)e).coords;
            // Coordinates of 0, 0 print no value.
            return c.x == 0 && c.y == 0 ? null : string.Format(CultureInfo.InvariantCulture, "cell ({0:0.###}, {1:0.###})", c.x, c.y);
        }
        if (e is iGUIListBox) return "scrolled to " + ((iGUIListBox)e).scrollPosition;
        if (e is iGUISwitch) return ((iGUISwitch)e).value ? "on" : "off";
        if (e is iGUITextfield) return "[" + ((iGUITextfield)e).value + "]";
        return null;
    }
}
