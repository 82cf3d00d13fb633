// Wiring helpers for the scene builders: objects and components as a scene file would hold them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each helper creates a new GameObject and adds to it only the components it names.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the new object keeps its default local position, rotation
        // and scale under the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        // Activity is set after parenting, so an active child under an inactive parent is still
        // hidden in the hierarchy.
        go.SetActive(active);
        return go;
    }

    public static GameObject At(string name, Transform parent, float x, float y)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    public static GameObject UI(string name, Transform parent, bool active = true, float width = 100f, float height = 100f)
    {
        GameObject go = Obj(name, parent, active);
        // Width and height default to 100 by 100 when a caller gives no size.
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = UI(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, string sprite = null, bool active = true)
    {
        Image i = UI(name, parent, active).AddComponent<Image>();
        // The sprite is set only when a path is given; a path that finds nothing leaves it null.
        if (sprite != null) i.sprite = Resources.Load<Sprite>(sprite);
        return i;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        GameObject go = UI(name, parent, active);
        // Each button gets an Image on its own object.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // With a null listener nothing is added, so callers can wire onClick themselves
        // afterwards.
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static AudioSource Audio(string name, Transform parent, string clip = null)
    {
        AudioSource a = Obj(name, parent).AddComponent<AudioSource>();
        if (clip != null) a.clip = Resources.Load<AudioClip>(clip);
        return a;
    }

    public static Camera Camera(float x = 0f, float y = 0f)
    {
        GameObject go = Obj("Main Camera");
        // The MainCamera tag lets Camera.main find this camera, and z = -10 places it in front of
        // objects at z = 0.
        go.tag = "MainCamera";
        go.transform.position = new Vector3(x, y, -10f);
        return go.AddComponent<Camera>();
    }

    // A template that the code instantiates; with a path, Resources.Load finds it there.
    public static GameObject Prefab(GameObject go, string path = null)
    {
        // Registration under a path happens only when one is given; without a path the object is
        // just made a prefab and returned.
        Engine.MakePrefab(go);
        if (path != null) Resources.RegisterPrefab(path, go);
        return go;
    }
}
