using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class NewbieTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(EGameState state)
    {
        for (int i = 0; i < 3000 && (GameDirector.Instance() == null || GameDirector.Instance().CurGameState == null || GameDirector.Instance().CurGameState.GetGameState() != state); i++)
            Frames(1);
        Assert.Equal(state, GameDirector.Instance().CurGameState.GetGameState());
    }

    // Job 5: a new account logs in, and the role screen's newbie button (EnterNewBieGuide) loads
    // level 2100 on the simulated server; its script summons the monsters, the simulated server
    // answers the level's requests, and clearing it asks for a name, creates the role on the game
    // server and enters the city. The servers are the stand-ins, on ports of their own.
    [Fact]
    public void NewbieLevelRunsOnTheSimulatedServer()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "newbie-test-");
            FramesUntil(EGameState.Login);
            GUIGlobalEventHandler.Instance().StartBtnOnClick("newbie" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(EGameState.SelectRole);

            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(EGameState.Play);
            for (int i = 0; i < 300 && ActorManager.Instance().Monsters.Count < 2; i++)
                Frames(1);
            Frames(30);
            Assert.IsType<GamePolicyNewbie>(GameStatePlay.Instance().GamePolicy);
            Assert.True(MComm.CommIns.UseSimServer);
            Assert.Equal(2, ActorManager.Instance().Monsters.Count);
            // The simulated server answered the bag request, which took the waiting spinner down.
            Assert.False(ComponentSingleton<UILoadingUI>.Ins.IsShowAndActive());

            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            Assert.True(ComponentSingleton<LevelClearingUI>.Ins.IsShow);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            Assert.True(ComponentSingleton<CreateNameUI>.Ins.IsShow);
            Assert.False(MComm.CommIns.UseSimServer);

            GUIGlobalEventHandler.Instance().CreateName("Hero" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(EGameState.City);
            Assert.NotEqual(0ul, MyPlayerInfo.Instance().RoleID);
        }
        finally
        {
            server.Stop();
        }
    }
}
