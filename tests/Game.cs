using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a save of its own, for the tests.</summary>
static class Game
{
    public static string NewSave()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A fresh engine on the given save folder (a new one if null), with Random seeded.</summary>
    public static void Reset(string p_save = null)
    {
        EngineHost.Reset();
        Application.persistentDataPath = p_save ?? NewSave();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Boots from the Loading scene until the main menu is up.</summary>
    public static void Boot(string p_save = null)
    {
        Reset(p_save);
        HostProgram.Boot();
        for (int i = 0; i < 600 && (UIMananger.Instance == null || !UIMananger.Instance.view_main.activeInHierarchy); i++)
            EngineHost.Step(HostProgram.FRAME);
        HostProgram.Frames(30);
    }

    public static void Wait(float p_seconds) { HostProgram.Frames(Mathf.CeilToInt(p_seconds / HostProgram.FRAME)); }

    public static void Tap(string p_name, int p_n = 1) { HostProgram.Run("tap " + p_name + " " + p_n); }
}
