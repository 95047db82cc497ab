// Stands in for the resource server (CDN and web server) that AssetBundleDownloader reads: the
// channel settings, shutdown notice, picture list, version file, server list, notices, the
// configuration package and the asset bundles (blank), over HTTP on 127.0.0.1. Text files come
// from stubs/Server/www, where
// {HTTP_PORT} and {GAME_PORT} stand for the ports bound. The configuration package is built at
// start from the tables (src/Resources/*.csv): a zip whose entries are the lower-case file names,
// each byte stored 10 higher, the form the downloader's decryptoZip reads back.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

public class ResourceServerStub
{
    public const string ConfigPackageName = "configs_e.zip";
    public const string ReactablesPackageName = "reactables.zip";

    private readonly string m_wwwDir;
    private readonly string m_tablesDir;
    private HttpListener m_listener;
    private Thread m_thread;
    private byte[] m_configPackage;
    private byte[] m_emptyPackage;
    private int m_gamePort;

    public int Port { get; private set; }

    public ResourceServerStub(string wwwDir, string tablesDir)
    {
        m_wwwDir = wwwDir;
        m_tablesDir = tablesDir;
    }

    public void Start(int port, int gamePort)
    {
        m_gamePort = gamePort;
        m_configPackage = BuildPackage(Directory.GetFiles(m_tablesDir, "*.csv"), 10);
        m_emptyPackage = BuildPackage(new string[0], 0);
        Port = port != 0 ? port : FreePort();
        m_listener = new HttpListener();
        m_listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        m_listener.Start();
        m_thread = new Thread(Serve) { IsBackground = true, Name = "ResourceServerStub" };
        m_thread.Start();
    }

    public void Stop()
    {
        try
        {
            m_listener?.Close();
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A zip of the files, entries named by their lower-case file names; each byte of the
    /// result raised by shift.</summary>
    private static byte[] BuildPackage(string[] files, int shift)
    {
        MemoryStream mem = new MemoryStream();
        using (ZipOutputStream zip = new ZipOutputStream(mem))
        {
            zip.IsStreamOwner = false;
            foreach (string file in files)
            {
                byte[] data = File.ReadAllBytes(file);
                zip.PutNextEntry(new ZipEntry(Path.GetFileName(file).ToLowerInvariant()) { Size = data.Length });
                zip.Write(data, 0, data.Length);
                zip.CloseEntry();
            }
            zip.Finish();
        }
        byte[] bytes = mem.ToArray();
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = (byte)(bytes[i] + shift);
        }
        return bytes;
    }

    private void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = m_listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Answer(ctx);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("ResourceServerStub: " + ctx.Request.Url + ": " + e.Message);
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }
    }

    private void Answer(HttpListenerContext ctx)
    {
        // Paths come as the downloader joins them ("pc//AllNoti/android/S1/NoticeBoard.txt"); the
        // query (?ver=, ?areaid=) only defeats caches.
        string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
        while (path.Contains("//"))
        {
            path = path.Replace("//", "/");
        }
        path = path.Trim('/');
        string name = Path.GetFileName(path);
        byte[] body = null;
        if (ctx.Request.HttpMethod == "POST")
        {
            body = Encoding.UTF8.GetBytes("ok"); // error reports (Resources/ErrorReportUrl)
        }
        else if (name.Equals(ConfigPackageName, StringComparison.OrdinalIgnoreCase))
        {
            body = m_configPackage;
        }
        else if (name.Equals(ReactablesPackageName, StringComparison.OrdinalIgnoreCase))
        {
            body = m_emptyPackage;
        }
        else if (name.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase))
        {
            // A blank bundle names its assets (the engine stand-in makes them blank placeholders): the
            // avatar's parts are asked for as "<part>.prefab", the rest by the bundle's name.
            string asset = Path.GetFileNameWithoutExtension(name);
            body = Encoding.UTF8.GetBytes(path.Contains("/Avatar/") ? asset + ".prefab" : asset);
        }
        else
        {
            string file = FindFile(path, name);
            if (file != null)
            {
                string text = File.ReadAllText(file);
                body = Encoding.UTF8.GetBytes(text.Replace("{HTTP_PORT}", Port.ToString()).Replace("{GAME_PORT}", m_gamePort.ToString()));
            }
        }
        if (body == null)
        {
            ctx.Response.StatusCode = 404;
            body = Encoding.UTF8.GetBytes("not found: " + path);
        }
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.OutputStream.Close();
    }

    /// <summary>The file at path under www, else one there of that name (any case, .json may be
    /// left off: the web server list is asked for as "Serverlist").</summary>
    private string FindFile(string path, string name)
    {
        string full = Path.GetFullPath(Path.Combine(m_wwwDir, path));
        string wwwFull = Path.GetFullPath(m_wwwDir) + Path.DirectorySeparatorChar;
        if (full.StartsWith(wwwFull, StringComparison.Ordinal) && File.Exists(full))
        {
            return full;
        }
        foreach (string f in Directory.GetFiles(m_wwwDir))
        {
            string fn = Path.GetFileName(f);
            if (fn.Equals(name, StringComparison.OrdinalIgnoreCase) || fn.Equals(name + ".json", StringComparison.OrdinalIgnoreCase))
            {
                return f;
            }
        }
        return null;
    }
}
