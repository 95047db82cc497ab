using Xunit;

// Item links in chat, in a process of their own (run.sh runs each class in one): the chat's
// screens keep their state from one test to the next within a process.
public class ChatLinkTests
{
    // An item link: the equipment button lists the role's made sword and a tap on it sends its
    // link to the all-server tab; a long press on the link shows the sword's tip until the release.
    [Fact]
    public void LongPressOnAnItemLinkShowsItsTip()
    {
        using (PlayerGame g = new PlayerGame("chat-link-"))
        {
            g.ToCity("Linker");
            g.Run("gm @makeitem 2001 1 0");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuItemPopup/m_grid/Item00/labels0: [00FF00]Short Sword[-]"), "the made sword");
            g.Run("click UI Root/MenuChat/ChatButton", "click UI Root/MenuChat/EquipDisplay");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuChat/m_equipEX/m_itemPrototype") != null, "the equipment list");
            g.Run("click UI Root/MenuChat/m_equipEX/m_itemPrototype");
            string link = "UI Root/MenuChat/m_worldGrid/ChatLabel(Clone)/m_msgRoot/chatLink/m_msgRoot";
            g.WaitFor(() => g.Show().Contains(link + "/Short Sword: Short Sword"), "the sword's link");
            g.Run("press " + link, "wait 15");
            Assert.Contains("UI Root/MenuChat/m_equipShowRoot/ItemInfoPrab(Clone)/m_accessor/m_eqiuipmentinfo/m_powerLabel: 20", g.Show());
            g.Run("release", "wait 2");
            Assert.DoesNotContain("MenuChat/m_equipShowRoot/", g.Show());
        }
    }
}
