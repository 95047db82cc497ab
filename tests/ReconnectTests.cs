using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ReconnectTests
{
    // Job 36: in the city the server stand-in drops the connection; the client reconnects by
    // itself (Reconnector, MComm) and carries on.
    [Fact]
    public void ReconnectsAfterALostConnection()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "reconnect-test-" + Guid.NewGuid().ToString("N"));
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
            new GameObject("SDKManager_Tw").AddComponent<SDKManager_Tw>();
            new GameObject("GameDirector").AddComponent<GameDirector>();
            FramesUntil(() => InState(EGameState.Login));
            // The login screen's enter button signs in with the platform SDK (the account a
            // reconnect logs in with again), then enters.
            GUIGlobalEventHandler.Instance().SDKEnterGame();
            if (!InState(EGameState.SelectRole))
                GUIGlobalEventHandler.Instance().SDKEnterGame();
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Recon" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The server drops the connection. The client sees it gone and reconnects (its wait
            // for the old link runs out first, the reconnector's ten seconds), logs in again with
            // the platform account, selects its role and is back in the city at full speed.
            server.Game.DropConnections();
            FramesUntil(() => TSingleton<Reconnector>.Instance().IsInConnect());
            Assert.Equal(0.1f, Time.timeScale);
            FramesUntil(() => !TSingleton<Reconnector>.Instance().IsInConnect());
            Assert.True(MComm.CommIns.IsConnected());
            Assert.Equal(1f, Time.timeScale);
            Assert.True(InState(EGameState.City));

            // It carries on over the new connection: a screen asks the server and shows its reply.
            GUIHelper.OpenAndRefreshMainUI(false);
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("ScoopMineBtnOnClick");
            ScoopMineUI mine = ComponentSingleton<ScoopMineUI>.Ins;
            FramesUntil(() => mine.IsShow);
            MineAccessor acc = (MineAccessor)typeof(ScoopMineUI).GetField("m_accessor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mine);
            FramesUntil(() => acc.m_ExplainLabel.text == "Treasure map 1");
        }
        finally
        {
            server.Stop();
        }
    }
}
