using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's part in a test: a fresh engine, the program's folder as Application.dataPath, and the
// log that scripts write (the engine logs a script's exception and goes on, as Unity does).
public static class Host
{
    static StringWriter log;

    public static void Begin()
    {
        Engine.Reset();
        Application.dataPath = AppContext.BaseDirectory;
        log = new StringWriter();
        Console.SetOut(log);
    }

    public static string Log { get { return log.ToString(); } }

    public static void NoErrors()
    {
        Assert.DoesNotContain("Exception:", Log);
    }

    // The managers that the LoadStart scene holds and that play scenes find (ItemManager is left out:
    // its Start loads the home scene). AdmobManager keeps the object across scene loads.
    public static GameObject Managers()
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AchivermentManager>().data = (TextAsset)Resources.Load("Achievement");
        managers.AddComponent<GoldInapp>();
        managers.AddComponent<GPSManager>().LeaderBoards = new List<string> { "level", "score", "wave", "star", "pvp" };
        managers.AddComponent<AdmobManager>();
        managers.AddComponent<GameContext>();
        return managers;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }
}
