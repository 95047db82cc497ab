using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class WorldBossTests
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

    // Job 34, the world boss: the city opens the world boss screen, whose rows come from the
    // server's boss list and the world boss table; the open boss's enter button joins its fight,
    // which loads the boss's level under the boss fight policy with the table's boss in it; the
    // exit button, once confirmed, leaves for the city.
    [Fact]
    public void WorldBossFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "wboss-test-" + Guid.NewGuid().ToString("N"));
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
            GUIGlobalEventHandler.Instance().StartBtnOnClick("wb" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Wb" + Guid.NewGuid().ToString("N").Substring(0, 5));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenWorldBossMenu();
            WorldBossUI ui = ComponentSingleton<WorldBossUI>.Ins;
            Assert.True(ui.IsShow);
            // The table's first child is its row prototype; the boss's row is added after it.
            FramesUntil(() => ui.m_accessor.m_itemEx.transform.childCount == 2);
            UIVisitor row = ui.m_accessor.m_itemEx.transform.GetChild(1).GetComponent<UIVisitor>();
            Assert.Equal("Goblin King", row.labels[0].text);
            Assert.Equal("20:00~20:30", row.labels[3].text);
            Assert.Equal(GUIHelper.ParseStringTable(1050864), row.labels[8].text);

            GameObject enter = row.buttons[0].gameObject;
            Assert.Equal("1", enter.name);
            UIEventListener.Get(enter).onClick(enter);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1 && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyGlobalBoss>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(ELevelType.WorldBoss, GameInfo.Instance().LevelType);
            Assert.Equal(1, GameInfo.Instance().WorldBossID);
            foreach (Monster m in ActorManager.Instance().Monsters.Values)
                Assert.Equal(3, m.MonsterCfg.ID);

            ComponentSingleton<MainBattleUI>.Ins.gameObject.SendMessage("ExitBattleButtonOnClick");
            MSGBoxUI box = ComponentSingleton<MSGBoxUI>.Ins;
            UIEventListener.Get(box.m_accessor.m_OkBtn).onClick(box.m_accessor.m_OkBtn);
            FramesUntil(() => InState(EGameState.City));
        }
        finally
        {
            server.Stop();
        }
    }
}
