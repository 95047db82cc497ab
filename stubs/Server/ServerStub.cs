// Stands in for the game's two servers, on 127.0.0.1 only: the game server (TCP, GameServerStub)
// and the resource server that the downloader reads (HTTP, ResourceServerStub).
// In a test:  var s = new ServerStub(); s.Start(0, ServerStub.DefaultHttpPort); ... s.Stop();
// From the command line:  dotnet run --project stubs/Server [gamePort] [httpPort]
using System;
using System.IO;
using System.Threading;

public class ServerStub
{
    /// <summary>The port src/Resources/ResourceConfig names.</summary>
    public const int DefaultHttpPort = 17080;
    /// <summary>The port the served server list names when the game server takes its default.</summary>
    public const int DefaultGamePort = 17081;

    public GameServerStub Game { get; private set; }
    public ResourceServerStub Files { get; private set; }

    public int GamePort { get { return Game.Port; } }
    public int HttpPort { get { return Files.Port; } }

    /// <summary>Starts both; a port of 0 takes any free port. repoRoot: the folder holding src and
    /// stubs (found from the working folder or this assembly's folder when null).</summary>
    public void Start(int gamePort = DefaultGamePort, int httpPort = DefaultHttpPort, string repoRoot = null)
    {
        string root = repoRoot ?? FindRepoRoot();
        Game = new GameServerStub();
        Game.World.ReadCity(Path.Combine(root, "src", "Resources"));
        Game.Start(gamePort);
        Files = new ResourceServerStub(Path.Combine(root, "stubs", "Server", "www"), Path.Combine(root, "src", "Resources"));
        Files.Start(httpPort, Game.Port);
    }

    public void Stop()
    {
        Files?.Stop();
        Game?.Stop();
    }

    public static string FindRepoRoot()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "stubs", "Server", "www")) && Directory.Exists(Path.Combine(d.FullName, "src", "Resources")))
                {
                    return d.FullName;
                }
            }
        }
        throw new DirectoryNotFoundException("ServerStub: no folder above holds stubs/Server/www and src/Resources");
    }

    public static int Main(string[] args)
    {
        int gamePort = args.Length > 0 ? int.Parse(args[0]) : DefaultGamePort;
        int httpPort = args.Length > 1 ? int.Parse(args[1]) : DefaultHttpPort;
        ServerStub stub = new ServerStub();
        stub.Start(gamePort, httpPort);
        Console.WriteLine("game server on 127.0.0.1:" + stub.GamePort + ", resource server on http://127.0.0.1:" + stub.HttpPort + "/");
        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
        quit.WaitOne();
        stub.Stop();
        return 0;
    }
}
