using System;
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

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }
}
