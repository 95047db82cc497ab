using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class RedEnvelopeTests
{
    // Job 29: in the city, the main screen's opening events button opens the events; the red
    // envelope tag shows the table's envelope and what saving it costs; saving it takes a crystal,
    // and the button then takes the envelope's 1000 gold once.
    [Fact]
    public void RedEnvelopeInTheOpeningEvents()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The role's crystals, kept by the server: saving the envelope takes one.
        GameRole role = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                role = c.Account.Roles[c.Account.Roles.Count - 1];
                role.Crystal = 10;
            }
        };
        try
        {
            Boot(server, "envelope-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("renv" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Env" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("OpenActivityBtOnClick");
            OpenActivityUI ui = ComponentSingleton<OpenActivityUI>.Ins;
            OpenActivityVisitor tag = null;
            FramesUntil(() => (tag = ui.IsShow ? ui.m_accessor.m_LeftBtnWrapAssist.GetComponentsInChildren<OpenActivityVisitor>().FirstOrDefault(v => v.m_tagData != null && v.m_tagData.activityTagID == CarnivalHandlers.EnvelopeTag) : null) != null);
            UIEventListener.Get(tag.gameObject).onClick(tag.gameObject);
            UIVisitor red = ui.m_accessor.m_S8_red_envelope.GetComponent<UIVisitor>();
            Assert.Equal("Lucky Red Envelope", red.labels[3].text);
            Assert.StartsWith(string.Format(GUIHelper.ParseStringTable(1050621), "\\ue998", 1), ui.m_accessor.m_S8_lblBtn.text);

            // Saving the red envelope costs its crystal; the button then takes its reward.
            ui.gameObject.SendMessage("btnPutInOnClick", ui.m_accessor.m_S8_putInBtn.gameObject);
            FramesUntil(() => ui.m_accessor.m_S8_lblBtn.text == GUIHelper.ParseStringTable(1050320));
            Assert.Equal(9u, role.Crystal);
            long gold = MyPlayerInfo.Instance().MyAssetProperty.gold;
            ui.gameObject.SendMessage("btnPutInOnClick", ui.m_accessor.m_S8_putInBtn.gameObject);
            FramesUntil(() => ui.m_accessor.m_S8_lblBtn.text == GUIHelper.ParseStringTable(1050619));
            Assert.Equal(gold + 1000, (long)MyPlayerInfo.Instance().MyAssetProperty.gold);
        }
        finally
        {
            server.Stop();
        }
    }
}
