// What the city tests share: the frame loop and the game's start with the server stand-in, as the
// Player boots it, over a copy of src/Resources pointed at the server's HTTP port.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public static class CityGame
{
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    public static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
            Frames(1);
        Assert.True(done());
    }

    public static bool InState(EGameState state)
    {
        return GameDirector.Instance() != null && GameDirector.Instance().CurGameState != null && GameDirector.Instance().CurGameState.GetGameState() == state;
    }

    /// <summary>Starts the game afresh in a new data folder named from prefix, with the boot objects.</summary>
    public static void Boot(ServerStub server, string prefix)
    {
        string data = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(data, "Resources"), src = TablesTests.ResourcesDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(res, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(f).Replace(":" + ServerStub.DefaultHttpPort + "/", ":" + server.HttpPort + "/"));
        }
        EngineLoop.Reset();
        EngineLoop.ResourcesPath = res;
        Application.dataPath = Path.Combine(data, "Data");
        Application.persistentDataPath = Path.Combine(data, "Persistent");
        Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
        Application.temporaryCachePath = Path.Combine(data, "Cache");
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(Application.temporaryCachePath);
        new GameObject("AssetBundleDownloader").AddComponent<AssetBundleDownloader>();
        new GameObject("BackgroundLoadManager").AddComponent<BackgroundLoadManager>();
        new GameObject("GameDirector").AddComponent<GameDirector>();
    }
}
