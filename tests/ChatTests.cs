using System;
using System.Linq;
using System.Threading;
using Xunit;

public class ChatTests
{
    // The chat button opens the big chat panel on the all-server tab; a send with nothing
    // typed is refused (1017003); two typed lines, the second after the three seconds' cooldown,
    // come back from the server's chat under the role's name on the all-server tab and on the
    // main screen's chat line; a line from the GM console has no join link. With a horn (item
    // 12011) the horn button's line, after the cooldown, goes out on the world channel and comes
    // back on the tab; the horn is used up.
    [Fact]
    public void TwoTypedLinesOnTheAllServerTab()
    {
        using (PlayerGame g = new PlayerGame("chat-test-"))
        {
            g.ToCity("Talker");
            g.Run("gm LevelUp(30)", "wait 30", "click UI Root/MenuChat/ChatButton", "click UI Root/MenuChat/SendBtn", "wait 5");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Type a message first.", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "type UI Root/MenuChat/m_input hello world", "click UI Root/MenuChat/SendBtn", "wait 30");
            // The cooldown runs on the clock.
            Thread.Sleep(3100);
            g.Run("wait 2", "type UI Root/MenuChat/m_input second line", "click UI Root/MenuChat/SendBtn", "wait 30");
            string[] shown = g.Show().Split('\n');
            Assert.Equal(new[] { "hello world", "second line" }, Lines(shown, "MenuChat/m_worldGrid/", "/m_msgRoot/").Select(x => x.Substring(x.LastIndexOf(']') + 1)));
            Assert.Equal(new[] { "[FFECB4]Talker[-]", "[FFECB4]Talker[-]" }, Lines(shown, "MenuChat/m_worldGrid/", "/m_nameRoot/"));
            Assert.Equal(2, Lines(shown, "MenuChat/m_simpleWorldRoot/", "/m_simpleWorldlabel").Count(x => x.StartsWith("[FFECB4]Talker[-]:")));

            // A line the GM console sends (no command of the server's) carries no join link.
            g.Run("gm @hello");
            g.WaitFor(() => g.Show().Contains("@hello"), "the console's line");
            Assert.DoesNotContain("Join", Lines(g.Show().Split('\n'), "MenuChat/m_worldGrid/", "/"));

            g.Run("gm @makeitem 12011 1 0");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(12011) == 1, "the horn");
            Thread.Sleep(3100);
            g.Run("wait 2", "click UI Root/MenuChat/HornBtn", "type UI Root/MenuChat/m_hornInput shout", "click UI Root/MenuChat/SendBtn");
            g.WaitFor(() => Lines(g.Show().Split('\n'), "MenuChat/m_worldGrid/", "/m_msgRoot/").Any(x => x.EndsWith("shout")), "the horn's world line");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(12011) == 0, "the horn used up");
        }
    }

    // The channel tabs: the private tab makes private talk the channel; the union tab is refused
    // without a union (1017006) and the channel stays; the all-server tab brings it back.
    [Fact]
    public void TabsSwitchTheChannel()
    {
        using (PlayerGame g = new PlayerGame("chat-tabs-"))
        {
            g.ToCity("Talker");
            ChatUI chat = ComponentSingleton<ChatUI>.Ins;
            g.Run("click UI Root/MenuChat/ChatButton", "click UI Root/MenuChat/m_tags/PrivateTag", "wait 5");
            Assert.Equal(E_ChatType.Private, chat.CurTagType);
            g.Run("click UI Root/MenuChat/m_tags/UnionTag", "wait 5");
            Assert.Contains("UI Root/MenuHintBox/m_MSGLabel: You are not in a guild.", g.Show());
            Assert.Equal(E_ChatType.Private, chat.CurTagType);
            g.Run("click UI Root/MenuChat/m_tags/WorldTag", "wait 5");
            Assert.Equal(E_ChatType.AllServer, chat.CurTagType);
        }
    }

    // Private talk, two Players on one server: Talker taps Listener's name on an all-server line,
    // picks private chat in the name's menu and sends; the line shows in Talker's conversation
    // with Listener and, once Listener opens its conversation with Talker, in Listener's.
    [Fact]
    public void PrivateLineToAnotherRole()
    {
        using (PlayerGame g = new PlayerGame("chat-private-"))
        {
            g.ToCity("Talker");
            using (OtherPlayer other = new OtherPlayer("chat-private-other-"))
            {
                other.ToCity(g, "Listener");
                other.Send("click UI Root/MenuChat/ChatButton", "wait 10", "type UI Root/MenuChat/m_input hi there", "click UI Root/MenuChat/SendBtn");
                g.Run("click UI Root/MenuChat/ChatButton");
                other.WaitFor(g, () => g.Show().Contains("[FFECB4]Listener[-]"), "Listener's line");
                g.Run("click UI Root/MenuChat/m_worldGrid/ChatLabel(Clone)/m_nameRoot", "click UI Root/MenuChat/ChatOption(Clone)/m_privateChatBtn",
                    "type UI Root/MenuChat/m_input psst", "click UI Root/MenuChat/SendBtn");
                other.WaitFor(g, () => g.Show().Contains("m_PrivateChatDetailRoot/"), "Talker's private line");
                string[] shown = g.Show().Split('\n');
                Assert.Contains("UI Root/MenuChat/m_PrivateTitleLabel: Talking with Listener", g.Show());
                Assert.Equal(new[] { "psst" }, Lines(shown, "MenuChat/m_PrivateChatDetailRoot/", "/m_msgRoot/"));

                other.Send("click UI Root/MenuChat/m_tags/PrivateTag", "click UI Root/MenuChat/m_PrivateChatEX/m_itemPrototype", "wait 5", "show");
                other.WaitFor(g, () => other.Output.Contains("m_PrivateTitleLabel: Talking with Talker"), "Listener's conversation");
                // The conversation's lines may take a few more frames of the Listener's: it shows again until they do.
                for (int i = 0; i < 10 && !LastShow(other.Output).Contains("m_PrivateChatDetailRoot/"); i++)
                {
                    int shows = other.Output.Split(new[] { "screen UI Root/Camera" }, StringSplitOptions.None).Length;
                    other.Send("wait 15", "show");
                    other.WaitFor(g, () => other.Output.Split(new[] { "screen UI Root/Camera" }, StringSplitOptions.None).Length > shows, "the Listener's next show");
                }
                shown = LastShow(other.Output).Split('\n');
                Assert.Equal(new[] { "psst" }, Lines(shown, "MenuChat/m_PrivateChatDetailRoot/", "/m_msgRoot/"));
            }
        }
    }

    // What the last "show" printed (each starts with the first UI root's camera).
    static string LastShow(string output)
    {
        return output.Substring(Math.Max(0, output.LastIndexOf("screen UI Root/Camera")));
    }

    // The text of the shown lines at paths holding both parts.
    static string[] Lines(string[] shown, string under, string part)
    {
        return shown.Where(l => l.Contains(under) && l.Contains(part)).Select(l => l.Substring(l.IndexOf(": ") + 2).TrimEnd('\r')).ToArray();
    }
}
