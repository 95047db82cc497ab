using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class LocalPvpTests
{
    // Job 32: in the arena's opening hours (the server's clock says 15:00), the local PvP screen
    // shows the server's ten challenges; its match button finds the rival, the duel level loads,
    // the rival falls, the server's verdict counts the win and the player is back in the city on
    // the PvP screen. After three wins the first chest is claimed from the server.
    [Fact]
    public void LocalPvpDuelsAndChest()
    {
        ArenaHandlers.ClockOffset = DateTime.Today.AddHours(15) - DateTime.Now;
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            int rst;
            server.Game.World.CreateRole(server.Game.World.Login("rival"), "Rival", (int)E_JOB_TYPE.MAGICIAN, out rst);
            Boot(server, "localpvp-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("lpvp" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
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
            Assert.Equal("10/10", pvp.m_accessor.m_lblChallengeCnt.text);

            for (int duel = 1; duel <= 3; duel++)
            {
                pvp.gameObject.SendMessage("BtnMatchOnClick");
                if (duel == 1)
                {
                    FramesUntil(() => pvp.m_accessor.m_matchUI.m_rivalInfo.labels[0].text == "Rival");
                }
                FramesUntil(() => InState(EGameState.Play) && ((GamePolicyPVP)GameStatePlay.Instance().GamePolicy).FightBegin
                    && ActorManager.Instance().GetRemotePlayer(GameInfo.Instance().PVPOpponentID) != null
                    && ActorManager.Instance().GetRemotePlayer(GameInfo.Instance().PVPOpponentID).IsInitialized);
                RemotePlayer rival = ActorManager.Instance().GetRemotePlayer(GameInfo.Instance().PVPOpponentID);
                rival.SubtractHP(ActorManager.Instance().LocalPlayer, rival.ActorData.MaxHP);
                FramesUntil(() => InState(EGameState.City) && pvp.IsShow);
                Frames(30);
                Assert.Equal((10 - duel) + "/10", pvp.m_accessor.m_lblChallengeCnt.text);
                Assert.StartsWith(duel.ToString(), pvp.m_accessor.m_lblMyWinCnt.text);
            }

            UICamera.SimulateClick(pvp.m_accessor.m_btnAwardBoxs[0].gameObject);
            FramesUntil(() => GameInfo.Instance().localPvpInfo.prizeProgess == 3);
            Assert.Null(UIEventListener.Get(pvp.m_accessor.m_btnAwardBoxs[0].gameObject).onClick);
        }
        finally
        {
            ArenaHandlers.ClockOffset = TimeSpan.Zero;
            server.Stop();
        }
    }
}
