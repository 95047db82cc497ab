using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class WorldBossTests
{
    // Job 34, the world boss: the city opens the world boss screen, whose rows come from the
    // server's boss list and the world boss table; the open boss's enter button joins its fight,
    // which loads the boss's level under the boss fight policy with the table's boss in it; the
    // exit button, once confirmed, leaves for the city.
    [Fact]
    public void WorldBossFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "wboss-test-");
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
