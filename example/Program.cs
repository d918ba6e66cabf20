// The start: it does the engine's part for the game in src/. It builds each scene in code (Scenes.cs) and reads
// standard input, a line a frame naming what is held in it, separated by spaces: KeyCode names, and left or right
// for a touch on that on-screen button; a line holding only a number N runs N frames with nothing held.
// It prints each scene as it loads, and once every second of game time, and at the end, the shown widgets.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Program
{
    static HashSet<string> m_touches = new HashSet<string>();
    static string m_scene;
    static int m_second;

    public static void Main(string[] args)
    {
        Scenes.register();
        Engine.load(args.Length > 0 ? args[0] : "title");
        string line;
        while ((line = Console.ReadLine()) != null) play(line);
        print();
    }

    /// <summary>
    /// Runs one line of input.
    /// </summary>
    public static void play(string line)
    {
        var keys = new List<KeyCode>();
        var touches = new HashSet<string>();
        if (int.TryParse(line, out int frames))
        {
            for (int i = 0; i < frames; i++) frame(keys, touches);
            return;
        }
        foreach (string name in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (name == "left" || name == "right") touches.Add(name);
            else if (Enum.IsDefined(typeof(KeyCode), name)) keys.Add(Enum.Parse<KeyCode>(name));
            else Console.WriteLine("unknown key " + name);
        }
        frame(keys, touches);
    }

    /// <summary>
    /// A touch is sent to its button as NGUI does, OnPress(true) when it starts and OnPress(false) when it ends.
    /// </summary>
    static void frame(List<KeyCode> keys, HashSet<string> touches)
    {
        foreach (string side in new[] { "left", "right" })
        {
            if (touches.Contains(side) != m_touches.Contains(side))
                Engine.m_objects.Find(go => go.name == side + "_button")?.SendMessage("OnPress", touches.Contains(side));
        }
        m_touches = touches;
        Engine.runFrame(keys);

        if (Application.loadedLevelName != m_scene)
        {
            m_scene = Application.loadedLevelName;
            Console.WriteLine("scene " + m_scene);
        }
        if (Time.realtimeSinceStartup >= m_second + 1)
        {
            m_second = (int)Time.realtimeSinceStartup;
            print();
        }
    }

    static void print()
    {
        var line = new StringBuilder(string.Format("{0:0.00}s {1}:", Time.realtimeSinceStartup, m_scene));
        foreach (GameObject go in Engine.m_objects)
        {
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget == null || !shown(go)) continue;
            line.Append(" | " + go.name);
            if (widget is UILabel label) line.Append(" \"" + label.text + "\"");
            if (widget is UISprite sprite && sprite.fillAmount < 1.0f) line.Append(string.Format(" {0:0.00}", sprite.fillAmount));
        }
        Console.WriteLine(line);
    }

    /// <summary>
    /// Shown: its object and those above it active, and their widgets' alpha above 0.
    /// </summary>
    static bool shown(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            UIWidget widget = t.gameObject.GetComponent<UIWidget>();
            if (!t.gameObject.activeSelf || (widget != null && widget.alpha <= 0.0f)) return false;
        }
        return true;
    }
}
