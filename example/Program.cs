// The host: does Unity's part for the game in src/ (registers the scenes, starts the first one,
// runs frames in real time) and reads the player's commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            EngineHost.PersistentDataPath = args[0];
        }
        Console.WriteLine("Saves: " + Application.persistentDataPath);
        Scenes.Boot();

        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        var clock = Stopwatch.StartNew();
        double last = 0;
        while (!commands.IsCompleted)
        {
            double now = clock.Elapsed.TotalSeconds;
            EngineHost.Step((float)(now - last));
            last = now;
            if (commands.TryTake(out string command, 16) && !Commands.Run(command))
            {
                break;
            }
        }
        EngineHost.QuitApplication();
    }
}
