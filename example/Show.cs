// The start's `show`: prints what the screen holds, object by object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Walks the object tree as indented lines: two spaces per depth, then the object's name and its
/// components' descriptions joined by "; ".
/// </summary>
public static class Show
{
    /// <summary>
    /// An active object with more children than this prints one line with their count instead of
    /// its children; for example, 30 children print "(30 children)".
    /// </summary>
    const int MaxChildren = 24;

    public static void Print(string path)
    {
        // With no path, the whole active scene prints under a "scene" header, its roots at depth
        // 1; otherwise the object found by Commands.Find prints at depth 0.
        if (path == null)
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject root in Engine.Roots()) Print(root, 1);
            return;
        }
        Print(Commands.Find(path), 0);
    }

    static void Print(GameObject go, int depth)
    {
        string pad = new string(' ', depth * 2);
        string line = pad + go.name + (go.activeSelf ? string.Empty : " (inactive)");
        var parts = new List<string>();
        // An inactive object shows only its name and " (inactive)": its components and children
        // are skipped, even though they still exist.
        if (go.activeSelf) foreach (Component c in go.GetComponents<Component>()) Describe(c, parts);
        Console.WriteLine(parts.Count == 0 ? line : line + ": " + string.Join("; ", parts));
        if (!go.activeSelf) return;
        if (go.transform.childCount > MaxChildren)
        {
            Console.WriteLine(pad + "  (" + go.transform.childCount + " children)");
            return;
        }
        foreach (Transform child in go.transform) Print(child.gameObject, depth + 1);
    }

    static void Describe(Component c, List<string> parts)
    {
        // Disabled Behaviours get a " (disabled)" suffix; SpriteRenderer builds its own suffix
        // from its enabled flag, and the Slider, AudioSource, Rigidbody2D and Camera cases add no
        // suffix at all.
        string off = c is Behaviour b && !b.enabled ? " (disabled)" : string.Empty;
        switch (c)
        {
            // Newlines are escaped to "\n" so that a multi-line label still prints on the object's
            // single line.
            case Text t: parts.Add("text \"" + t.text.Replace("\n", "\\n") + "\"" + off); break;
            case Image i: parts.Add("image " + Name(i.sprite) + Colour(i.color) + off); break;
            case SpriteRenderer s: parts.Add("sprite " + Name(s.sprite) + " layer " + s.sortingLayerName + " at " + (Vector2)s.transform.position + (s.enabled ? string.Empty : " (disabled)")); break;
            // A button adds text only while it is not interactable, so an ordinary button adds
            // nothing.
            case Button btn: if (!btn.interactable) parts.Add("button not interactable"); break;
            case InputField f: parts.Add("input \"" + f.text + "\"" + off); break;
            case Slider sl: parts.Add("slider " + sl.value.ToString("0.00")); break;
            case AudioSource a: parts.Add("audio " + Name(a.clip) + " volume " + a.volume.ToString("0.00") + (a.isPlaying ? " playing" : string.Empty)); break;
            case Animator anim:
                string p = string.Join(" ", anim.parameters.Select(kv => kv.Key + "=" + kv.Value));
                parts.Add("animator [" + p + "]" + (anim.lastTrigger == null ? string.Empty : " last trigger " + anim.lastTrigger) + off);
                break;
            case Rigidbody2D r: parts.Add("at " + r.position + " velocity " + r.velocity); break;
            case Camera cam: parts.Add("camera at " + cam.transform.position); break;
            case Transform _: break;
            // Every object has a Transform, so Transforms print nothing. Other components that
            // match no case print only if they are MonoBehaviours, by type name.
            default: if (c is MonoBehaviour) parts.Add(c.GetType().Name + off); break;
        }
    }

    static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }

    static string Colour(Color c)
    {
        // Color32 holds the channels as bytes. Opaque white adds nothing; opaque red (1, 0, 0, 1)
        // adds " colour 255,0,0,255".
        Color32 k = c;
        return k.r == 255 && k.g == 255 && k.b == 255 && k.a == 255 ? string.Empty : " colour " + k.r + "," + k.g + "," + k.b + "," + k.a;
    }
}
