using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class LevelFailureTests
{
    // Job 7, a level lost: in level 1101 the player dies and takes the reborn screen's exit (its
    // countdown's end takes the same button) back to the city; entered again, the server's clock
    // for the copy runs out: its time-out message box's OK leaves the copy for the city.
    [Fact]
    public void LevelLostByDeathAndByTime()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "failure-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("fail" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Fal" + Guid.NewGuid().ToString("N").Substring(0, 5));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("MapButtonOnClick");
            GUIGlobalEventHandler.Instance().EnterLevelFromWorldMap(1101, WorldMapManager.ELevelNandu.normal);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null);
            Frames(30);
            Assert.Equal(600f, GameInfo.Instance().LevelTimeLimit);
            LocalPlayer me = ActorManager.Instance().LocalPlayer;
            me.SubtractHP(null, me.ActorData.MaxHP);
            FramesUntil(() => ComponentSingleton<RebornUI>.Ins.IsShowAndActive());
            ComponentSingleton<RebornUI>.Ins.gameObject.SendMessage("ExitBtnOnClick");
            FramesUntil(() => InState(EGameState.City));
            Assert.False(ComponentSingleton<RebornUI>.Ins.IsShowAndActive());
            Frames(30);

            BattleHandlers.CopyTimeLimit = 2;
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("MapButtonOnClick");
            GUIGlobalEventHandler.Instance().EnterLevelFromWorldMap(1101, WorldMapManager.ELevelNandu.normal);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null);
            Assert.Equal(2f, GameInfo.Instance().LevelTimeLimit);
            MSGBoxUI box = ComponentSingleton<MSGBoxUI>.Ins;
            FramesUntil(() => box.IsShowAndActive() && box.delegateOnOK != null);
            Assert.True(InState(EGameState.Play));
            UIEventListener.Get(box.m_accessor.m_OkBtn).onClick(box.m_accessor.m_OkBtn);
            FramesUntil(() => InState(EGameState.City));
        }
        finally
        {
            BattleHandlers.CopyTimeLimit = 600;
            server.Stop();
        }
    }
}
