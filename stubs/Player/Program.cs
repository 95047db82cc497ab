// Stand-in for the Unity player's start: boots the game and runs frames until Application.Quit or
// the end of standard input, carrying out one command a line (see PlayerHost).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string repo = AppContext.BaseDirectory;
        while (repo != null && !Directory.Exists(Path.Combine(repo, "src", "Resources")))
            repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
        string resources = args.Length > 0 ? args[0] : Path.Combine(repo ?? ".", "src", "Resources");
        string data = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "game-player");

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        PlayerHost player = new PlayerHost();
        player.Boot(resources, data);
        while (!EngineLoop.QuitRequested)
        {
            string line;
            if (lines.TryTake(out line))
            {
                if (!player.Execute(line))
                    break;
            }
            else if (lines.IsCompleted)
                break;
            else
                player.Frame();
        }
        return 0;
    }
}
