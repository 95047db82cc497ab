using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class GoldenCastleWarTests
{
    // Job 34, the golden castle war: the main screen's golden castle button opens the castle
    // screen with the server's hall (held by a union, its war on); the castle page shows the
    // holder, and the start button enters the war's level under the golden castle policy. When
    // the war's time is up the server ends it with the hall held: the result screen shows the
    // attacker's loss, and its button leaves for the city, where the castle screen opens again.
    [Fact]
    public void WarFromTheCastleScreen()
    {
        TimedHandlers.WarSeconds = 8;
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "castle-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("war" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("War" + Guid.NewGuid().ToString("N").Substring(0, 5));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            MainUI main = ComponentSingleton<MainUI>.Ins;
            UIEventListener.Get(main.m_accessor.GoldenCastleBtn).onClick(main.m_accessor.GoldenCastleBtn);
            GoldenCastleUI castle = ComponentSingleton<GoldenCastleUI>.Ins;
            Assert.True(castle.IsShow);
            FramesUntil(() => GameInfo.Instance().GoldenHallInfo != null);
            Assert.Equal("Iron Wolves", GameInfo.Instance().GoldenHallInfo.goldenHallInfo.guardUnionName);
            Assert.False(GameInfo.Instance().IsGoldenGuarder);
            UIEventListener.Get(castle.m_accessor.openCastleBtn).onClick(castle.m_accessor.openCastleBtn);
            UIVisitor war = castle.m_accessor.m_OnWarUI.GetComponent<UIVisitor>();
            Assert.Equal("Iron Wolves", war.labels[0].text);
            Assert.Equal("100.00%", war.labels[3].text);

            UIEventListener.Get(castle.m_accessor.StartWarBtn).onClick(castle.m_accessor.StartWarBtn);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyGoldenCastle>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(ELevelType.GoldenCastle, GameInfo.Instance().LevelType);

            GoldenCastleResultUI result = ComponentSingleton<GoldenCastleResultUI>.Ins;
            FramesUntil(() => result.IsShow && result.m_accessor.losroot.gameObject.activeSelf);
            Assert.False(result.m_accessor.winroot.gameObject.activeSelf);
            GameObject leave = result.m_accessor.m_ResultVisitor.buttons[0].gameObject;
            UIEventListener.Get(leave).onClick(leave);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);
            Assert.True(ComponentSingleton<GoldenCastleUI>.Ins.IsShow);
        }
        finally
        {
            TimedHandlers.WarSeconds = 1800;
            server.Stop();
        }
    }
}
