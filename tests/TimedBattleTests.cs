using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class TimedModeTests
{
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
        try
        {
            Boot(server, "timed-test-");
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
