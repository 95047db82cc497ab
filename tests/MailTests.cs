using System;
using System.Linq;
using Xunit;

public class MailTests
{
    // Job 22: a new role reaches the city with two system mails; the main screen's mail button
    // opens the list (senders and titles from the mail reason table); the take button before any
    // mail is read takes nothing; a tap on the reward mail's row reads it: the reason's text and
    // its attachments; its take button makes the server pay the gold and put the potions in the
    // bag, and the taken mail is deleted from the list; the bag shows the potions.
    [Fact]
    public void ReadTakeDelete()
    {
        using (PlayerGame g = new PlayerGame("mail-test-"))
        {
            g.ToCity("Mailer");
            g.Run("click UI Root/MenuMainUI/MailBtn", "wait 30");
            string list = g.Show();
            Assert.Contains("UI Root/MenuMail/m_mailFilesEX/00/labels1: Welcome", list);
            Assert.Contains("UI Root/MenuMail/m_mailFilesEX/01/labels0: System", list);
            Assert.Contains("UI Root/MenuMail/m_mailFilesEX/01/labels1: Reward", list);
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 2/100", list);

            // Take before any mail is read: nothing to take.
            long gold = g.Role("Mailer").Gold;
            g.Run("click UI Root/MenuMail/m_btnRecvMail/BtnRecvMail", "wait 30");
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 2/100", g.Show());
            Assert.Equal(gold, g.Role("Mailer").Gold);

            g.Run("click UI Root/MenuMail/m_mailFilesEX/01", "wait 30");
            string read = g.Show();
            Assert.Contains("UI Root/MenuMail/m_mailC_data: Your reward: 500.", read);
            Assert.Contains("Healing Potion[-]5", read);

            g.Run("click UI Root/MenuMail/m_btnRecvMail/BtnRecvMail", "wait 30");
            string taken = g.Show();
            Assert.Equal(gold + 500, g.Role("Mailer").Gold);
            Assert.Equal(gold + 500, (long)MyPlayerInfo.Instance().MyAssetProperty.gold);
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 1/100", taken);
            Assert.DoesNotContain("m_mailFilesEX/01/", taken);
            Assert.Contains("UI Root/MenuMail/m_mailFilesEX/00/labels1: Welcome", taken);

            Assert.Equal(5u, g.Role("Mailer").Bags[(int)BagType.Bag_Normal].Single(x => x != null && x.itemType == 1001).itemDurableOrNum);

            // The bag shows the new potions.
            g.Run("click UI Root/MenuMail/ExitBtn", "wait 10", "click UI Root/MenuMainUI/HeroIconBtn", "wait 30");
            Assert.Contains("UI Root/MenuBag/m_itemInfoRoot/ItemInfoPrab(Clone)/m_accessor/m_props_name: [00FF00]Healing Potion[-]", g.Show());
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
