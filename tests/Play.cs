// Test helper: starts the game the way the host does (a fresh engine, a save folder of the test's
// own, the host's scenes) and drives it with frames, keys and clicks.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// A new, empty save folder.
    /// </summary>
    public static string NewSave()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Starts the program anew on the given save folder (a new one when null), as a new process
    /// would: the project's singletons are forgotten too. Returns the save folder.
    /// </summary>
    public static string Start(string save = null)
    {
        EngineHost.Reset();
        foreach (Type type in new[] { typeof(XJEventManager), typeof(ContextManager), typeof(UIManager), typeof(CustomData),
            typeof(ParticleManager), typeof(ResourceManager), typeof(TimeManager), typeof(AudioManager) })
        {
            typeof(Singleton<>).MakeGenericType(type).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
        save = save ?? NewSave();
        EngineHost.PersistentDataPath = save;
        UnityEngine.Random.InitState(1);
        Scenes.Boot();
        Frames(3);
        return save;
    }

    /// <summary>
    /// Runs frames of 1/30 s, real time.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Step(1 / 30f);
        }
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds * 30));
    }

    /// <summary>
    /// Presses a key for one frame, then runs one more frame.
    /// </summary>
    public static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        Frames(2);
    }

    /// <summary>
    /// Clicks a button as the host's click command does, then runs a frame; fails when there is none.
    /// </summary>
    public static void Click(string name)
    {
        Assert.True(Commands.Click(name), "no active button " + name);
        Frames(2);
    }

    /// <summary>
    /// The active object whose name or path ending is the given one, or null.
    /// </summary>
    public static GameObject Find(string name)
    {
        return EngineHost.AllGameObjects.FirstOrDefault(go => Commands.Matches(go, name));
    }

    /// <summary>
    /// What the action writes to the console, errors too.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out, errors = Console.Error;
        var log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
            Console.SetError(errors);
        }
        return log.ToString();
    }
}
