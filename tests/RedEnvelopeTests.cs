using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RedEnvelopeTests
{
    // A new role gets 10 crystals from the GM console; the main screen's opening events
    // button opens the events; the red envelope tag shows the table's envelope and what saving it
    // costs (the bound crystal's icon); saving it takes a crystal, and the button then takes the
    // envelope's 1000 crystals once.
    [Fact]
    public void RedEnvelopeInTheOpeningEvents()
    {
        using (PlayerGame game = new PlayerGame("envelope-test-"))
        {
            game.ToCity("Enveloper");
            GameRole role = game.Role("Enveloper");
            game.Run("gm @makeitem 65534 10 0");
            game.WaitFor(() => MyPlayerInfo.Instance().MyAssetProperty.blue_crystal == 10, "the crystals");

            game.Run("click UI Root/MenuMainUI/OpenActivityBt");
            OpenActivityUI ui = ComponentSingleton<OpenActivityUI>.Ins;
            OpenActivityVisitor tag = null;
            game.WaitFor(() => (tag = ui.IsShow ? ui.m_accessor.m_LeftBtnWrapAssist.GetComponentsInChildren<OpenActivityVisitor>().FirstOrDefault(v => v.m_tagData != null && v.m_tagData.activityTagID == CarnivalHandlers.EnvelopeTag) : null) != null, "the envelope tag");
            game.Run("click " + PlayerPath.Of(tag.gameObject));
            UIVisitor red = ui.m_accessor.m_S8_red_envelope.GetComponent<UIVisitor>();
            Assert.Equal("Lucky Red Envelope", red.labels[3].text);
            Assert.StartsWith(string.Format(GUIHelper.ParseStringTable(1050621), "\\ue999", 1), ui.m_accessor.m_S8_lblBtn.text);

            // Saving the red envelope costs its crystal; the button then takes its reward.
            game.Run("click " + PlayerPath.Of(ui.GetWinObj()) + "/btnPutIn");
            game.WaitFor(() => ui.m_accessor.m_S8_lblBtn.text == GUIHelper.ParseStringTable(1050320), "the saved envelope");
            Assert.Equal(9u, role.Crystal);
            game.Run("click " + PlayerPath.Of(ui.GetWinObj()) + "/btnPutIn");
            game.WaitFor(() => ui.m_accessor.m_S8_lblBtn.text == GUIHelper.ParseStringTable(1050619), "the envelope taken");
            game.Wait(10);
            Assert.Equal(9u + 1000, MyPlayerInfo.Instance().MyAssetProperty.blue_crystal);
        }
    }
}
