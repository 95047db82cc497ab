using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class TeamMatchTests
{
    // Job 32: the team match screen opens on the newest team copy with the fights left today
    // from the server's copy states; its match button enters the copy, which uses one, so the
    // screen opened again shows one fewer.
    [Fact]
    public void TeamMatchCountsFightsLeft()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "teammatch-test-");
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
