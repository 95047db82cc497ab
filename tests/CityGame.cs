// What the city tests share: the frame loop and the game's start with the server stand-in, as the
// Player boots it, over a copy of src/Resources pointed at the server's HTTP port.
using System;
using System.IO;
using System.Linq;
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

/// <summary>
/// A user's run: the Player (PlayerHost) booted as ./start.sh boots it, over a copy of src/Resources
/// pointed at a server stand-in of its own, driven by the Player's commands.
/// </summary>
public sealed class PlayerGame : IDisposable
{
    public readonly ServerStub Server = new ServerStub();
    public readonly PlayerHost Player = new PlayerHost();
    readonly string m_data;

    public PlayerGame(string prefix)
    {
        Server.Start(0, 0);
        m_data = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(m_data, "Resources"), src = TablesTests.ResourcesDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(res, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(f).Replace(":" + ServerStub.DefaultHttpPort + "/", ":" + Server.HttpPort + "/"));
        }
        EngineLoop.Reset();
        Player.Paced = false;
        Player.Output = new StringWriter();
        Player.Boot(res, m_data);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Server.Stop();
        try { Directory.Delete(m_data, true); } catch (Exception) { }
    }

    /// <summary>Carries out one command and returns what the Player printed.</summary>
    public string Do(string command)
    {
        StringWriter w = new StringWriter();
        Player.Output = w;
        Player.Execute(command);
        return w.ToString();
    }

    /// <summary>Carries out each command; each must print nothing (no missing object).</summary>
    public void Run(params string[] commands)
    {
        foreach (string c in commands)
            Assert.Equal(string.Empty, Do(c));
    }

    public string Show() { return Do("show"); }

    public void Wait(int frames) { Do("wait " + frames); }

    /// <summary>Runs frames until cond holds; fails after max frames with what the screens show.</summary>
    public void WaitFor(Func<bool> cond, string what, int max = 900)
    {
        for (int i = 0; i < max && !cond(); i++)
            Player.Frame();
        Assert.True(cond(), "timed out waiting for " + what + "\n" + Show());
    }

    /// <summary>The login, ten taps that open the GM console, a new role named name, the city's main screen.</summary>
    public void ToCity(string name)
    {
        WaitFor(() => CityGame.InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
        for (int i = 0; i < 10; i++)
            Run("click UI Root/MenuLogin/opengm");
        Run("click UI Root/MenuLogin/EnterGame");
        WaitFor(() => CityGame.InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole/m_NameInput") != null, "the role screen");
        Run("type UI Root/MenuRole/m_NameInput " + name, "click UI Root/MenuRole/CreateRoleButton");
        WaitFor(() => MyPlayerInfo.Instance().BasicRoleList.Count > 0, "the new role");
        Wait(5);
        Run("click UI Root/MenuRole/GameStartButton");
        WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
        Wait(30);
    }

    /// <summary>Log out from the settings screen (or by the commands given), log in again and enter the world with the account's first role.</summary>
    public void EnterAgain(params string[] logout)
    {
        Run(logout.Length > 0 ? logout : new[] { "click UI Root/MenuMainUI/SettingBt", "wait 30", "click UI Root/MenuSetting/btn_logout" });
        WaitFor(() => CityGame.InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
        Run("click UI Root/MenuLogin/EnterGame");
        WaitFor(() => CityGame.InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole/RoleSelectItemParent/0/roleNamelLabel") != null, "the role screen");
        Run("click UI Root/MenuRole/GameStartButton");
    }

    /// <summary>The role named name on the server stand-in.</summary>
    public GameRole Role(string name)
    {
        lock (Server.Game.World.Lock)
            return Server.Game.World.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
    }
}
