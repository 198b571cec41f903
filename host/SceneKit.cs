// The start: one helper per repeated shape of a scene (object, label, panel, popup, button,
// placeholder art). Roots are built inactive and woken together at the end, so every field a
// script reads is in place before its Awake.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
    static readonly List<(GameObject go, bool active)> roots = new List<(GameObject, bool)>();
    public static TransitionManager Transitions;

    public static void Begin()
    {
        roots.Clear();
        slideStart = slideEnd = null;
    }

    public static void End()
    {
        foreach (var (go, active) in roots)
            if (active) go.SetActive(true);
    }

    public static GameObject Root(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add((go, active));
        return go;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
    {
        T c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    public static Text Label(GameObject parent, string name, string text = "") =>
        Add<Text>(Child(parent, name), t => t.text = text);

    /// <summary>A screen under the canvas, hidden until ScreenManager shows it.</summary>
    public static GameObject Panel(GameObject canvas, string name, bool back = true)
    {
        GameObject panel = Child(canvas, name, false);
        Add<Escape>(panel);
        if (back) Button(panel, "BackButton");
        return panel;
    }

    /// <summary>A popup under the canvas, with the button that hides it.</summary>
    public static GameObject Popup(GameObject canvas, string name, bool escape = false)
    {
        GameObject popup = Child(canvas, name, false);
        if (escape) Add<Escape>(popup);
        Button(popup, "InactiveButton", popup);
        return popup;
    }

    /// <summary>A button whose click goes through TransitionManager.Click with its id.</summary>
    public static GameObject Button(GameObject parent, string id, params GameObject[] dependencies)
    {
        GameObject go = Child(parent, id);
        Add<Image>(go);
        Add<ButtonTransition>(go, t =>
        {
            t.id = id;
            t.useTransition = true;
            t.useAudio = true;
            t.clickAudio = Sound("click");
            t.lockedClickedAudio = Sound("lockedClick");
            t.unpressed = Art("unpressed");
            t.pressed = Art("pressed");
            t.lockedUnpressed = Art("lockedUnpressed");
            t.lockedPressed = Art("lockedPressed");
            t.dependencies = dependencies;
        });
        TransitionManager transitions = Transitions;
        Add<Button>(go).onClick.AddListener(() => transitions.Click(go));
        return go;
    }

    /// <summary>A button wired straight to a script's method, as the scene wires it.</summary>
    public static GameObject Button(GameObject parent, string name, Action onClick)
    {
        GameObject go = Child(parent, name);
        Add<Image>(go);
        Add<Button>(go).onClick.AddListener(onClick);
        return go;
    }

    static GameObject slideStart, slideEnd;

    /// <summary>A Move that slides the object between the scene's two slide points.</summary>
    public static void Slides(GameObject go)
    {
        if (!slideStart)
        {
            slideStart = Root("SlideStart");
            slideEnd = Root("SlideEnd");
            slideEnd.transform.position = new Vector3(3, 0, 0);
        }
        GameObject start = slideStart, end = slideEnd;
        Add<Move>(go, m => { m.startPosition = start; m.lastPosition = end; });
    }

    public static Sprite Art(string name) => new Sprite { name = name };
    public static AudioClip Sound(string name) => new AudioClip { name = name };
    public static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };

    public static Animation Clips(GameObject go, params AnimationClip[] clips)
    {
        var anim = Add<Animation>(go);
        foreach (AnimationClip c in clips) anim.AddClip(c);
        return anim;
    }
}
