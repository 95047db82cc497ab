using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class DevilSquareTests
{
    // Job 34, the devil square: the city's devil square entry (the routine/daily task button)
    // opens the entrance screen with the server's tries left; its start button spends a try and
    // enters the square's level under the devil square policy. The client kills the first wave
    // (the level summons the next); when the square's time is up the server's reward reply shows
    // the clearing screen with the waves beaten and the prize, and its button closes it; the
    // battle screen's exit leads back to the city, where the entrance screen shows one try fewer.
    [Fact]
    public void SquareFromTheEntranceScreen()
    {
        DevilSquareHandlers.FightSeconds = 8;
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "square-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("dsq" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Dsq" + Guid.NewGuid().ToString("N").Substring(0, 5));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().SetDevilSquareOpen();
            DevilSquareEntranceUI entrance = ComponentSingleton<DevilSquareEntranceUI>.Ins;
            Assert.True(entrance.IsShow);
            FramesUntil(() => entrance.m_visitor.labels[0].text.StartsWith("3/"));

            GameObject start = entrance.m_visitor.buttons[0].gameObject;
            UIEventListener.Get(start).onClick(start);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyDevilSquare>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(ELevelType.DevilSquare, GameInfo.Instance().LevelType);
            FramesUntil(() => ActorManager.Instance().Monsters.Count == 8);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);

            LevelClearingUI result = ComponentSingleton<LevelClearingUI>.Ins;
            FramesUntil(() => result.IsShow && result.m_accessor.m_Kills.text == "1");
            Assert.Equal(1u, ((GamePolicyDevilSquare)GameStatePlay.Instance().GamePolicy).DefeatWaves);
            Assert.Equal("100", result.m_accessor.m_DropItems[0].labels[0].text);
            UIEventListener.Get(result.m_accessor.m_GetRewardBtn).onClick(result.m_accessor.m_GetRewardBtn);
            Assert.False(result.IsShow);
            // The battle screen's exit button, confirmed.
            GUIGlobalEventHandler.Instance().ExitLevel();
            FramesUntil(() => InState(EGameState.City));
            Frames(30);
            GUIGlobalEventHandler.Instance().SetDevilSquareOpen();
            FramesUntil(() => ComponentSingleton<DevilSquareEntranceUI>.Ins.m_visitor.labels[0].text.StartsWith("2/"));
        }
        finally
        {
            DevilSquareHandlers.FightSeconds = 0;
            server.Stop();
        }
    }
}
