using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class CityPlayersTests
{
    // Other players: two Players on one server, each a device of its own (its own platform
    // account). The one entering the city second is shown the one already there, with its name over
    // its head; the first is told of the second as it enters, and shows it at once.
    [Fact]
    public void TwoPlayersSeeEachOtherInTheCity()
    {
        using (PlayerGame g = new PlayerGame("city-players-test-"))
        {
            g.ToCity("Stroller");
            using (OtherPlayer other = new OtherPlayer("city-players-other-"))
            {
                other.ToCity(g, "Walker");
                other.Send("wait 60", "show");
                other.WaitFor(g, () => other.Output.Contains("UI Root/MenuNPCBillboard/") && other.Output.Contains(": Stroller"), "Stroller over Walker's city");

                g.WaitFor(() => g.Show().Contains(": Walker"), "Walker in Stroller's city");
                Assert.Contains("UI Root/MenuMainUI/m_heroNameLabel: Stroller", g.Show());
            }
        }
    }
}

/// <summary>
/// A second Player on a PlayerGame's server: the Player program in a process of its own (another
/// device: its own data folder, so its own platform account), over the game's resources, fed
/// commands on its standard input; what it prints is kept.
/// </summary>
public sealed class OtherPlayer : IDisposable
{
    readonly Process m_process;
    readonly StringBuilder m_output = new StringBuilder();
    readonly string m_data;

    public OtherPlayer(string prefix)
    {
        m_data = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        start.ArgumentList.Add(EngineLoop.ResourcesPath);
        start.ArgumentList.Add(m_data);
        m_process = Process.Start(start);
        m_process.OutputDataReceived += (s, e) => { lock (m_output) m_output.AppendLine(e.Data); };
        m_process.ErrorDataReceived += (s, e) => { };
        m_process.BeginOutputReadLine();
        m_process.BeginErrorReadLine();
    }

    public string Output { get { lock (m_output) return m_output.ToString(); } }

    public void Send(params string[] commands)
    {
        foreach (string c in commands)
            m_process.StandardInput.WriteLine(c);
        m_process.StandardInput.Flush();
    }

    /// <summary>Logs in, makes a role named name and enters the city; g's frames run meanwhile.</summary>
    public void ToCity(PlayerGame g, string name)
    {
        Send("wait 280", "click UI Root/MenuLogin/EnterGame", "wait 150", "type UI Root/MenuRole/m_NameInput " + name,
            "click UI Root/MenuRole/CreateRoleButton", "wait 60", "click UI Root/MenuRole/GameStartButton", "wait 300", "show");
        WaitFor(g, () => Output.Contains("UI Root/MenuMainUI/m_heroNameLabel: " + name), name + " in the city");
    }

    /// <summary>Runs g's frames until cond holds, a minute at most (this Player runs in real time).</summary>
    public void WaitFor(PlayerGame g, Func<bool> cond, string what)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!cond() && watch.Elapsed < TimeSpan.FromSeconds(60))
            g.Player.Frame();
        Assert.True(cond(), "timed out waiting for " + what + "\n" + Output);
    }

    public void Dispose()
    {
        try
        {
            m_process.Kill(true);
            m_process.WaitForExit(5000);
        }
        catch (Exception)
        {
        }
        try { Directory.Delete(m_data, true); } catch (Exception) { }
    }
}
