using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ArenaTests
{
    // Job 32: in the city, the local PvP screen opens with the player's own line; its rank
    // button asks the server for the in-group leaders and the rank screen shows one card a job,
    // the player's and another role's among them. The main screen's rank button opens the power
    // board with the server's roles; the team match screen opens with the player's line and closes.
    [Fact]
    public void ArenaAndRanksFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            int rst;
            server.Game.World.CreateRole(server.Game.World.Login("rival"), "Rival", (int)E_JOB_TYPE.MAGICIAN, out rst);
            Boot(server, "arena-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("arena" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Ar" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            GUIGlobalEventHandler.Instance().OpenLocalPvp();
            LocalPvpUI pvp = ComponentSingleton<LocalPvpUI>.Ins;
            FramesUntil(() => pvp.IsShow);
            Assert.Equal(name + " Lv" + MyPlayerInfo.Instance().Level, pvp.m_accessor.m_lblMyName.text);

            pvp.gameObject.SendMessage("BtnRankOnClick");
            LocalPvpRankUI rank = ComponentSingleton<LocalPvpRankUI>.Ins;
            FramesUntil(() => rank.IsShow && rank.m_accessor.m_itemEx.transform.childCount > 4);
            LocalPvpVisitor[] cards = rank.m_accessor.m_itemEx.GetComponentsInChildren<LocalPvpVisitor>();
            Assert.Equal(name, cards[(int)E_JOB_TYPE.WARRIOR].labels[4].text);
            Assert.Equal("Rival", cards[(int)E_JOB_TYPE.MAGICIAN].labels[4].text);
            Assert.True(cards[(int)E_JOB_TYPE.ARCHER].m_noBodyTs.gameObject.activeSelf);
            rank.gameObject.SendMessage("ExitUIOnClick");
            pvp.gameObject.SendMessage("BtnReturnOnClick");
            FramesUntil(() => !pvp.IsShow);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("ForceRankBtnOnClick");
            ForceRankUI force = ComponentSingleton<ForceRankUI>.Ins;
            FramesUntil(() => force.IsShow);
            ForceRankAccessor board = (ForceRankAccessor)typeof(ForceRankUI).GetField("_accessor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(force);
            FramesUntil(() => board.ForceWrapContent.transform.childCount > 1);
            ForceRankItem[] rows = board.ForceWrapContent.GetComponentsInChildren<ForceRankItem>();
            Assert.Equal(new[] { name, "Rival" }, Array.ConvertAll(rows, r => r.NameLabel.text));
            Frames(10);
            force.CloseOnClick();
            Assert.False(force.IsShow);

            WorldMapManager.Instance().OpenCopyTeamMatchMenu(true);
            TeamMatchUI team = ComponentSingleton<TeamMatchUI>.Ins;
            FramesUntil(() => team.IsShow && team.m_accessor.m_match_myInfo.labels[0].text == name);
            Assert.Equal("Lv" + MyPlayerInfo.Instance().Level, team.m_accessor.m_match_myInfo.labels[1].text);
            team.gameObject.SendMessage("BackButtonOnClick");
            FramesUntil(() => !team.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
