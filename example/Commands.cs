// The start's typed commands: each acts as a finger, key, animation event or system event would,
// then frames run for a moment so that the game reacts.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one typed command line at a time and turns it into button taps, simulated pointer, key and
/// touch input, messages, or scene setup on the running scene.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Length handed to Engine.Run after each command whose Run returns true, in the same measure
    /// as the argument of the wait command.
    /// </summary>
    public const float Settle = 0.1f;

    public static void Execute(string line)
    {
        // Splitting on spaces and dropping empty entries means repeated spaces count as one, so
        // "tap   btn_eat" gives the two words "tap" and "btn_eat"; words keep their case.
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // A blank line, or one whose first word starts with #, is skipped before the echo, so it
        // prints nothing and runs no frames.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        try
        {
            // Any exception, including a missing word (index out of range) or a number that fails
            // to parse, lands in the catch below; the settling frames are then skipped and the
            // next line still runs.
            if (Run(w)) Engine.Run(Settle);
        }
        catch (Exception e)
        {
            Console.WriteLine("command failed: " + e.Message);
        }
    }

    // Returns whether frames should run after the command.
    static bool Run(string[] w)
    {
        // Command words are compared exactly and are case-sensitive, so "Tap" falls through to the
        // unknown-command branch.
        switch (w[0])
        {
            case "tap": Tap(w[1]); return true;
            // Words from the fourth on are rejoined with single spaces and typed by Arg, so "send
            // GM_start AddCoin 5" sends the int 5; with only three words the message goes out with
            // no argument.
            case "send": Send(w[1], w[2], w.Length > 3 ? Arg(string.Join(" ", w, 3, w.Length - 3)) : null); return true;
            case "click":
                // Two numbers give a screen point directly; a single word is taken as an object
                // path and projected through the main camera.
                if (w.Length > 2) Click(new Vector3(F(w[1]), F(w[2])));
                else Click(ScreenPoint(w[1]));
                return true;
            case "drag": Drag(new Vector3(F(w[1]), F(w[2])), new Vector3(F(w[3]), F(w[4]))); return true;
            // Enum.Parse is called without ignoring case, so the name must match a KeyCode member
            // exactly, such as Space or LeftArrow.
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); return true;
            case "axis": Input.SetAxis("Horizontal", F(w[1])); Input.SetAxis("Vertical", F(w[2])); return true;
            case "touch": Touch(w); return true;
            // Everything after the path becomes the field's text, joined by single spaces; "type
            // PATH" with no text clears the field.
            case "type": Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : string.Empty; return true;
            case "mouse": Input.SetMouse(new Vector3(F(w[1]), F(w[2])), false); return true;
            // wait runs frames itself and returns false, so no extra Settle is added on top.
            case "wait": Engine.Run(F(w[1])); return false;
            case "show": Show.Print(w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : null); return false;
            // pause runs no frames, while resume returns true so the game gets Settle frames right
            // after it restarts.
            case "pause": Engine.Pause(true); return false;
            case "resume": Engine.Pause(false); return true;
            case "convert": Convert(w[1], w[2], w[3]); return true;
            default: Console.WriteLine("unknown command: " + w[0]); return false;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale; bad input throws,
    /// and Execute reports it.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Arg(string s)
    {
        // Tries int, then float, then falls back to the raw string: "5" gives int 5, "2.5" gives
        // float 2.5, "hello there" stays a string.
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return s;
    }

    // PATH, or PATH:N for the Nth child (from 0) of the object at PATH.
    public static GameObject Find(string path)
    {
        // Only the first two parts are used: "Canvas:1" gives child 1 of Canvas, and anything
        // after a second colon is ignored.
        string[] parts = path.Split(':');
        // GameObject.Find returns only active objects, so an inactive PATH ends in the exception
        // below.
        GameObject go = GameObject.Find(parts[0]);
        // GetChild does not check whether the child is active, so PATH:N can reach a hidden child;
        // an index past the last child throws.
        if (go != null && parts.Length > 1) go = go.transform.GetChild(int.Parse(parts[1])).gameObject;
        if (go == null) throw new ArgumentException("no active object " + path);
        return go;
    }

    static void Tap(string path)
    {
        Button button = Find(path).GetComponent<Button>();
        if (button == null) throw new ArgumentException(path + " has no Button");
        // A disabled or non-interactable button is reported and left untouched, but Run still
        // returns true, so frames still run.
        if (!button.interactable || !button.enabled) { Console.WriteLine(path + " is not interactable"); return; }
        // Invoking onClick calls the listeners directly, with no pointer event, so an overlay
        // covering the button makes no difference.
        button.onClick.Invoke();
    }

    static void Send(string path, string method, object arg)
    {
        GameObject go = Find(path);
        if (arg == null) go.SendMessage(method);
        else go.SendMessage(method, arg);
    }

    static Vector3 ScreenPoint(string path)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(Find(path).transform.position);
        // The z of WorldToScreenPoint is a depth, not a screen coordinate, so it is dropped.
        return new Vector3(p.x, p.y);
    }

    static void Click(Vector3 at)
    {
        // The press and the release each get one frame, given both as the mouse button and as a
        // single touch, so code reading either input sees the same click.
        Input.SetMouse(at, true);
        Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
        Engine.Frame();
        Input.SetMouse(at, false);
        Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
        Engine.Frame();
        // Clearing the touches afterwards stops later frames from still seeing the ended finger.
        Input.SetTouches();
    }

    static void Drag(Vector3 from, Vector3 to)
    {
        // Twelve frames in all: a press at from, ten moves with i/10 running 0.1 to 1.0, so the
        // last move lands on to, then a release at to; no touches are sent.
        const int steps = 10;
        Input.SetMouse(from, true);
        Engine.Frame();
        for (int i = 1; i <= steps; i++)
        {
            Input.SetMouse(Vector3.Lerp(from, to, i / (float)steps), true);
            Engine.Frame();
        }
        Input.SetMouse(to, false);
        Engine.Frame();
    }

    // touch X1 Y1 X2 Y2 [X3 Y3 X4 Y4]: one finger (or two) moving from the first point to the second.
    static void Touch(string[] w)
    {
        const int steps = 5;
        // Each finger takes four numbers: 5 words give 1 finger and 9 words give 2, extra words
        // are dropped, and fewer than 5 words give 0 fingers and only empty touch frames.
        int fingers = (w.Length - 1) / 4;
        var from = new Vector2[fingers];
        var to = new Vector2[fingers];
        for (int f = 0; f < fingers; f++)
        {
            from[f] = new Vector2(F(w[1 + 4 * f]), F(w[2 + 4 * f]));
            to[f] = new Vector2(F(w[3 + 4 * f]), F(w[4 + 4 * f]));
        }
        // steps + 2 = 7 frames: i = 0 is Began at from, i = 1 to 5 are Moved, and i = 6 is Ended
        // with k clamped to 5, so it stays at the end point.
        for (int i = 0; i <= steps + 1; i++)
        {
            var touches = new Touch[fingers];
            for (int f = 0; f < fingers; f++)
            {
                // For example, from (0,0) to (100,0): delta is (20,0), the positions run 0, 20, …
                // 100, and Ended repeats 100 with a zero delta.
                Vector2 delta = (to[f] - from[f]) / steps;
                int k = Math.Min(i, steps);
                TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
                touches[f] = new Touch { position = from[f] + delta * k, deltaPosition = i == 0 || i > steps ? Vector2.zero : delta, phase = phase };
            }
            Input.SetTouches(touches);
            Engine.Frame();
        }
        Input.SetTouches();
    }

    // Places a Convert_Manager with these inspector values, as a scene holding one would.
    static void Convert(string folder, string file, string style)
    {
        // The component is added and its three fields are filled inside the action handed to
        // Engine.Build.
        Engine.Build(() =>
        {
            var manager = new GameObject("Convert_Manager").AddComponent<Convert_Manager>();
            manager.folderName = folder;
            manager.fileName = file;
            manager.style_name = style;
        });
    }
}
