// The start of the game: does the engine's part (scenes, frame loop, input, screen as text) on the Unity
// stand-in in stubs/, and reads the player's commands from standard input, one per line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class HostProgram
{
    public const float FRAME = 1f / 60f;
    static Vector3 _mouse;

    public static int Main()
    {
        Application.persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        Boot();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Run(line)) break;
        }
        return 0;
    }

    /// <summary>Registers the prefabs and the game scene, and opens the Loading scene.</summary>
    public static void Boot()
    {
        Scenes.RegisterPrefabs();
        EngineHost.RegisterScene("SampleScene", Scenes.BuildSample);
        Scenes.BuildLoading();
    }

    public static void Frames(int p_count)
    {
        for (int i = 0; i < p_count && !EngineHost.QuitRequested; i++) EngineHost.Step(FRAME);
    }

    /// <summary>Runs one command; false when the program should end.</summary>
    public static bool Run(string p_line)
    {
        string[] a = p_line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a[0])
        {
            case "tap":
                // NAME may hold spaces (the scroller's cells "Cell 0", "Cell 1"); a last word that is a number is N,
                // unless the whole is a name.
                string name = p_line.Substring(4).Trim();
                int n = 1, space = name.LastIndexOf(' ');
                if (space > 0 && Find(name) == null && int.TryParse(name.Substring(space + 1), out int k)) { n = k; name = name.Substring(0, space); }
                GameObject target = Find(name, n);
                if (target == null) Console.WriteLine("no active object " + name);
                else EventSystemHost.Click(target);
                break;
            case "touch":
            case "drag":
                _mouse = new Vector3(F(a[1]), F(a[2]), 0);
                EngineHost.SetMouse(true, _mouse);
                break;
            case "release":
                EngineHost.SetMouse(false, _mouse);
                break;
            case "key":
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                break;
            case "wait":
                Frames(Mathf.CeilToInt(F(a[1]) / FRAME));
                return !EngineHost.QuitRequested;
            case "show":
                Console.Write(Show());
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command " + a[0]);
                return true;
        }
        Frames(1);
        return !EngineHost.QuitRequested;
    }

    static float F(string p_s) { return float.Parse(p_s, CultureInfo.InvariantCulture); }

    /// <summary>The Nth (from 1) active object of that name.</summary>
    public static GameObject Find(string p_name, int p_n = 1)
    {
        return EngineHost.SceneObjects().Where(o => o.name == p_name && o.activeInHierarchy).Skip(p_n - 1).FirstOrDefault();
    }

    /// <summary>The active views of UIMananger in field order (or the active roots), each with its texts and its images' sprites.</summary>
    public static string Show()
    {
        var sb = new System.Text.StringBuilder();
        UIMananger ui = EngineHost.SceneObjects().Select(o => o.GetComponent<UIMananger>()).FirstOrDefault(u => u != null);
        IEnumerable<GameObject> views = ui != null
            ? typeof(UIMananger).GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.GetValue(ui) as GameObject)
            : EngineHost.SceneObjects().Where(o => o.transform.parent == null);
        foreach (GameObject view in views)
        {
            if (view == null || !view.activeInHierarchy) continue;
            sb.AppendLine("[" + view.name + "]");
            foreach (Graphic g in view.GetComponentsInChildren<Graphic>())
            {
                if (g is Text t) sb.AppendLine("  " + t.name + ": " + t.text);
                else if (g is Image i && i.sprite != null) sb.AppendLine("  " + i.name + ": [" + i.sprite.name + "]");
            }
        }
        return sb.ToString();
    }
}
