using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class TimedModeTests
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

    // (Not "TimedBattleTests": run.sh's filter for BattleTests would take this class too.)
    // Job 34, the kingdom (dungeon) boss: the main screen's golden castle button opens the castle
    // screen; its dungeon tab shows the server's bosses, and the boss's fight button pays the
    // cost and enters the boss's lair, where the boss fight policy keeps the server's damage
    // ranking on the battle screen; the exit button, once confirmed, leaves for the city.
    [Fact]
    public void DungeonBossFromTheGoldenCastle()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "timed-test-" + Guid.NewGuid().ToString("N"));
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
            GUIGlobalEventHandler.Instance().StartBtnOnClick("timed" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Tim" + Guid.NewGuid().ToString("N").Substring(0, 5));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            MainUI main = ComponentSingleton<MainUI>.Ins;
            UIEventListener.Get(main.m_accessor.GoldenCastleBtn).onClick(main.m_accessor.GoldenCastleBtn);
            GoldenCastleUI castle = ComponentSingleton<GoldenCastleUI>.Ins;
            Assert.True(castle.IsShow);
            GUIGlobalEventHandler.Instance().RequestDungeonBossInfo();
            // The tab's panel is built under the castle screen when the server's answer comes.
            FramesUntil(() => castle.m_accessor.m_jungeonPanel.childCount == 1);
            DungeonUI dungeon = castle.m_accessor.m_jungeonPanel.GetChild(0).GetComponent<DungeonUI>();
            Assert.Single(dungeon.DungonList);
            DungeonBossData boss = dungeon.DungonList[0];
            Assert.Equal("Goblin Overlord", boss.BossName);
            Assert.Equal(DUNGEON_TYPE.CAN_COMBAT, boss.DungeonType);
            Assert.Equal(500, boss.GoldCost);
            Assert.Equal(1f, boss.BloodPercent);

            dungeon.gameObject.SendMessage("EnterFighting", dungeon.gameObject);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1 && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyGlobalBoss>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(2, GameInfo.Instance().DungeonBossID);
            BattleHUIAccessor hud = ComponentSingleton<BattleHUDUI>.Ins.m_accessor;
            FramesUntil(() => hud.m_lblSelfRank_desc.text == "0[0%]");
            Assert.Equal(MyPlayerInfo.Instance().Name, hud.m_arrRankInfoVisitor[0].labels[1].text);
            Assert.Equal("1.", hud.m_arrRankInfoVisitor[0].labels[0].text);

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
