using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class MailTests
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

    // Job 22: a new role reaches the city with two system mails (announced by GCMobileNewMailNtf);
    // the main screen's mail button opens MailUI over the list the server pages in; reading the
    // reward mail shows the reason's text and its attachments; picking them makes the server pay
    // the gold, and the picked mail is deleted on the server and from the screen.
    [Fact]
    public void MailListReadPickDelete()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "mail-test-");
            FramesUntil(EGameState.Login);
            GUIGlobalEventHandler.Instance().StartBtnOnClick("mail" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(EGameState.SelectRole);
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(EGameState.Play);
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Mailer" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(EGameState.City);
            Frames(30);
            Assert.True(MailManager.Instance().HasNew);

            GUIGlobalEventHandler.Instance().OpenMailMenu();
            Frames(30);
            MailAccessor ui = ComponentSingleton<MailUI>.Ins.m_accessor;
            Assert.Equal("2/100", ui.m_mailSpaceValue.text);
            UIVisitor[] rows = ui.m_mailFilesEX.GetComponentsInChildren<UIVisitor>();
            Assert.Equal(new[] { "Reward", "Welcome" }, rows.Select(r => r.labels[1].text).OrderBy(t => t));
            UIVisitor reward = rows.Single(r => r.labels[1].text == "Reward");
            Assert.Equal("System", reward.labels[0].text);

            GUIGlobalEventHandler.Instance().RequestOpenMail(reward.Index);
            Frames(30);
            Assert.Contains("Your reward: 500.", ui.m_mailC_data.text);
            Assert.Contains("Healing Potion", ui.m_mailC_data.text);
            Assert.True(ui.m_btnRecvMail.gameObject.activeSelf);

            GameRole role = server.Game.World.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
            long gold = role.Gold;
            // What a click on the receive button sends the screen (GUIHelper.RegistUIEvents).
            ComponentSingleton<MailUI>.Ins.gameObject.SendMessage("BtnRecvMailOnClick", ui.m_btnRecvMail.gameObject);
            Frames(30);
            Assert.Equal(gold + 500, role.Gold);
            Assert.Equal("1/100", ui.m_mailSpaceValue.text);
            Assert.Equal("Welcome", ui.m_mailFilesEX.GetComponentsInChildren<UIVisitor>().Single().labels[1].text);

            // The exit button's call.
            GUIGlobalEventHandler.Instance().CloseMailMenu();
            Assert.False(ComponentSingleton<MailUI>.Ins.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }

    // A page of the mail list holds MsgType.MAIL_COUNT_PER_PAGE briefs and must fit the buffer MComm
    // decrypts each message into (MAX_MSG_SIZE, the size agreed with the server).
    [Fact]
    public void MailListPageFitsWhatMCommReceives()
    {
        int max = (int)typeof(MComm).GetField("MAX_MSG_SIZE", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        Assert.True(new GCMobileGetMailListRst().GetMsgLen() <= max);
    }
}
