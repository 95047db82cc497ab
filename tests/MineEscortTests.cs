using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class MineEscortTests
{
    static System.Collections.Generic.List<string> Rows(MineAccessor acc)
    {
        System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
        foreach (UIVisitor v in acc.m_infoTablego.GetComponentsInChildren<UIVisitor>())
            rows.Add(v.labels[0].text);
        return rows;
    }

    // Job 30: from the city, the treasure hunt screen shows the server's mining state, starts
    // mining and takes what the basket holds; the escort screen shows the day's escorts and
    // takes and gives back a cart.
    [Fact]
    public void MineAndEscortFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "mine-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("mine" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Mine" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The main screen's treasure hunt button opens the mine screen with the server's
            // state: idle, its map's yield every ten minutes and what it may find.
            GUIHelper.OpenAndRefreshMainUI(false);
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("ScoopMineBtnOnClick");
            ScoopMineUI mine = ComponentSingleton<ScoopMineUI>.Ins;
            FramesUntil(() => mine.IsShow);
            MineAccessor acc = (MineAccessor)typeof(ScoopMineUI).GetField("m_accessor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mine);
            FramesUntil(() => Rows(acc).Contains("May find"));
            Assert.Equal("Treasure map 1", acc.m_ExplainLabel.text);
            Assert.Contains("100 every ten minutes", Rows(acc));
            Assert.Contains("50 every ten minutes", Rows(acc));

            // Its start button starts mining (the stand-in counts it an hour and half a minute old): the screen
            // shows the time mined and the basket's six periods of coins, experience and finds.
            MineEscortHandlers.HeadStart = 3630;
            UICamera.SimulateClick(acc.m_StartMineBtn);
            FramesUntil(() => Rows(acc).Contains("More waits past the basket."));
            Assert.Contains("3", Rows(acc));
            Assert.StartsWith("Mined for 1h", acc.m_workTimeLabel.text);
            Assert.Contains("600", Rows(acc));
            Assert.Contains("300", Rows(acc));

            // Its stop button takes the basket: the role has the coins and the mine is idle again.
            UICamera.SimulateClick(acc.m_StopMineBtn);
            FramesUntil(() => Rows(acc).Contains("May find"));
            GameRole role = null;
            foreach (GameAccount a in server.Game.World.Accounts.Values)
                role = a.Roles[0];
            Assert.Equal(1600, role.Gold);
            mine.gameObject.SendMessage("quitMineOnClick");

            // The routine tasks' escort link opens the escort screen with the day's escorts,
            // plunders and crystal escorts left, as the server keeps them.
            GUIGlobalEventHandler.Instance().QuickLinksTask(28);
            EscortDartCarUI escort = ComponentSingleton<EscortDartCarUI>.Ins;
            EscortAccessor e = escort.m_accessor;
            FramesUntil(() => escort.IsShow && e.m_EscorTimesLabel.text == "3/3");
            Assert.Equal("3/3", e.m_plundercountLabel.text);
            Assert.Equal("Crystal escorts: 1/1", e.m_crystalescortTimesLabel.text);

            // Its escort button asks the server for a cart: the lowest tier's, whose reward the
            // selection panel shows; the panel's cancel button gives it back and closes the panel.
            UICamera.SimulateClick(e.m_Escortbtn);
            FramesUntil(() => e.m_escortitem1label.text.Contains("Experience[ffecb4]*500"));
            Assert.True(e.m_HaveEscortRoot.activeSelf);
            UICamera.SimulateClick(e.m_Cancelbtn);
            FramesUntil(() => e.m_SelectPanel.transform.localPosition.x == 2000);
        }
        finally
        {
            server.Stop();
            MineEscortHandlers.HeadStart = 0;
        }
    }
}
