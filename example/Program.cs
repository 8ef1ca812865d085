// The start: does the engine host's part. It builds the scenes (Scenes.cs), loads scene 0, runs frames and
// reads commands, one a line, from standard input. Time runs only during `wait`.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>The game is pointed at the score server at this address.</summary>
    public Host(string server)
    {
        Engine.BuildScene = n =>
        {
            Console.WriteLine($"== scene {n} loaded");
            Scenes.Build(n, server);
        };
    }

    /// <summary>Arguments: the PlayerPrefs file, the score server's address.</summary>
    public static void Main(string[] args)
    {
        PlayerPrefs.Path = args.Length > 0 ? args[0] : "playerprefs.json";
        var host = new Host(args.Length > 1 ? args[1] : "http://127.0.0.1:8080");
        Engine.LoadLevel(0);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            host.Run(line);
    }

    /// <summary>wait SECONDS, touch X, mouse 0|1, release, key NAME, type TEXT, click OBJECT Component.Method, show.</summary>
    public void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                var frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameSeconds);
                for (var i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
                break;
            case "touch": Input.HoldTouch(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "mouse": Input.HoldMouse(int.Parse(arg)); break;
            case "release": Input.ReleaseAll(); break;
            case "key":
                var key = Enum.Parse<KeyCode>(arg);
                // Return finishes typing: the on-screen keyboard closes.
                if (key == KeyCode.Return && TouchScreenKeyboard.Current != null) TouchScreenKeyboard.Current.active = false;
                Input.PressKey(key);
                break;
            case "type":
                if (TouchScreenKeyboard.visible) TouchScreenKeyboard.Current.text += arg;
                else Console.WriteLine("no keyboard is open");
                break;
            case "click": Click(arg.Split(' ', '.')); break;
            case "show": Show(); break;
            case "": break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>What a UI button or an animation event does: calls a method of a component on an active object.</summary>
    static void Click(string[] target)
    {
        var component = target.Length == 3 ? GameObject.Find(target[0])?.GetComponent(target[1]) : null;
        var method = component?.GetType().GetMethod(target[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
        {
            Console.WriteLine("nothing to click: " + string.Join(" ", target));
            return;
        }
        try { method.Invoke(component, method.GetParameters().Select(p => p.DefaultValue).ToArray()); }
        catch (TargetInvocationException e) { Engine.Log(e.InnerException); }
    }

    /// <summary>The screen as text: the active objects with their texts, colours and animator flags.</summary>
    static void Show()
    {
        Console.WriteLine($"-- scene {Engine.Level}, {Time.timeSinceLevelLoad:F2} s");
        foreach (var root in Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
            Show(root.transform, "  ");
    }

    static void Show(Transform t, string indent)
    {
        var go = t.gameObject;
        var text = go.GetComponent<Text>();
        var gui = go.GetComponent<GUIText>();
        var animator = go.GetComponent<Animator>();
        Console.WriteLine(indent + go.name
            + (text != null ? $" \"{text.text}\" {text.color}" : "")
            + (gui != null ? $" \"{gui.text}\" {gui.material.color}" : "")
            + (animator != null ? $" [{animator}]" : ""));
        foreach (Transform child in t)
            if (child.gameObject.activeInHierarchy) Show(child, indent + "  ");
    }
}
