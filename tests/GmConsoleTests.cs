using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GmConsoleTests
{
    // Job 37: from the Player's start to the login screen, ten taps on its hidden GM opener
    // (LoginUI.opengmOnClick) turn the console on; a command typed into it (Cheat.OnGUI ->
    // CheckCode) then runs its branch, here a message box.
    [Fact]
    public void TypedCommandRunsOnceTheLoginScreenOpenedTheConsole()
    {
        EngineLoop.Reset();
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The shipped settings with the resource server's port of this run.
        string data = Path.Combine(Path.GetTempPath(), "gm-tests-" + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(data, "Resources"), src = TablesTests.ResourcesDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(res, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(f).Replace(":" + ServerStub.DefaultHttpPort + "/", ":" + server.HttpPort + "/"));
        }
        try
        {
            PlayerHost player = new PlayerHost { Output = TextWriter.Null };
            player.Boot(res, data);
            for (int i = 0; i < 900 && PlayerHost.Find("UI Root/MenuLogin") == null; i++)
                player.Execute("wait 1");

            player.Execute("gm CreateMsgBox");
            player.Execute("wait 2");
            Assert.Null(PlayerHost.Find("UI Root/MenuMSGBox"));

            for (int i = 0; i < 10; i++)
                player.Execute("click UI Root/MenuLogin/opengm");
            player.Execute("gm CreateMsgBox");
            player.Execute("wait 2");

            Assert.Equal("Hello world", PlayerHost.Find("UI Root/MenuMSGBox/m_MsgLabel")?.GetComponent<UILabel>().text);
        }
        finally
        {
            Defines.CHEAT_SHOW = false;
            EngineLoop.Reset();
            server.Stop();
            Directory.Delete(data, true);
        }
    }
}
