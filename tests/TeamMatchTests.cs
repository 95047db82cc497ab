using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class TeamMatchTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
            Frames(1);
        Assert.True(done());
    }

    static bool InState(EGameState state)
    {
        return GameDirector.Instance() != null && GameDirector.Instance().CurGameState != null && GameDirector.Instance().CurGameState.GetGameState() == state;
    }

    // Job 32: the team match screen opens on the newest team copy with the fights left today
    // from the server's copy states; its match button enters the copy, which uses one, so the
    // screen opened again shows one fewer.
    [Fact]
    public void TeamMatchCountsFightsLeft()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "teammatch-test-" + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(data, "Resources"), src = TablesTests.ResourcesDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(res, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(f).Replace(":" + ServerStub.DefaultHttpPort + "/", ":" + server.HttpPort + "/"));
        }
        try
        {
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
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("team" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Tm" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            WorldMapManager.Instance().OpenCopyTeamMatchMenu(true);
            TeamMatchUI team = ComponentSingleton<TeamMatchUI>.Ins;
            FramesUntil(() => team.IsShow && team.m_accessor.m_FihgtCount.text == "3");
            team.gameObject.SendMessage("MatchTeamBtnOnClick");
            FramesUntil(() => InState(EGameState.Play) && GameInfo.Instance().LevelID == 1101);
            FramesUntil(() => ActorManager.Instance().LocalPlayer != null);
            Frames(30);
            NetworkProxy.SendLeaveCopyRequest();
            FramesUntil(() => InState(EGameState.City));
            Frames(60);
            WorldMapManager.Instance().OpenCopyTeamMatchMenu(true);
            FramesUntil(() => team.IsShow && team.m_accessor.m_FihgtCount.text == "2");
        }
        finally
        {
            server.Stop();
        }
    }

    // The copy states (twenty levels) and the level states (fifty a packet) must each fit the
    // client's 512-byte message buffer.
    [Fact]
    public void LevelStatesFitAMessage()
    {
        Assert.True(new GCCopyLevelStatusRes().GetMsgLen() <= 512);
        Assert.True(new GCGetPlayerLevelState().GetMsgLen() <= 512);
    }
}
