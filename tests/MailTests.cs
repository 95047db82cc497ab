using System;
using System.Linq;
using Xunit;

public class MailTests
{
    // A reward that finds no room in the bag (40 cells, each holding a sword the GM
    // console made) comes by mail: the day's sign-in with a full bag. The main screen's mail button
    // opens the list (senders and titles from the mail reason table) beside the welcome mail; the
    // take button before any mail is read takes nothing; a tap on the reward mail's row reads it:
    // the reason's text and its attachments, which the full bag refuses to take (the full-bag
    // text); once a sword is worn (the quick-equip panel) its take button puts the potions into the
    // freed cell, and the taken mail is deleted from the list.
    [Fact]
    public void ReadTakeDelete()
    {
        using (PlayerGame g = new PlayerGame("mail-test-"))
        {
            g.ToCity("Mailer");
            for (int i = 0; i < 40; i++)
                g.Run("gm @makeitem 2001 1 " + i, "wait 2");
            g.WaitFor(() => BagManager.Instance().bagCells.Count(c => c != null) == 40, "a full bag");
            g.Run("click UI Root/MenuMainUI/SignSysBtn", "wait 30", "click UI Root/MenuSignSys/Sign");
            g.WaitFor(() => MailManager.Instance().HasNew, "the reward mail");
            Assert.Equal(0, BagManager.Instance().getItemTotalNum(1001));
            g.Run("click UI Root/MenuSignSys/Close", "click UI Root/MenuMainUI/MailBtn", "wait 30");
            string list = g.Show();
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 2/100", list);
            Assert.Contains("/labels1: Welcome", list);
            string reward = list.Split('\n').Single(l => l.Contains("/labels1: Reward"));
            string row = reward.Trim().Substring(0, reward.Trim().IndexOf("/labels1"));
            Assert.Contains(row + "/labels0: System", list);

            // Take before any mail is read: nothing to take.
            g.Run("click UI Root/MenuMail/m_btnRecvMail/BtnRecvMail", "wait 30");
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 2/100", g.Show());

            g.Run("click " + row, "wait 30");
            string read = g.Show();
            Assert.Contains("UI Root/MenuMail/m_mailC_data: Your reward is attached.", read);
            Assert.Contains("Healing Potion[-]5", read);
            // Taking it while the bag is full is refused: the full-bag text, the mail stays.
            g.Run("click UI Root/MenuMail/m_btnRecvMail/BtnRecvMail");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Your bag has no room for the attachments. Clear some space first."), "the refusal");
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 2/100", g.Show());

            g.Run("click UI Root/MenuMail/ExitBtn", "wait 10", "click UI Root/MenuMainUI/m_rapidEquipRoot/MenuRapidEquip/BtnEquip", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => BagManager.Instance().equipCells[0] != null, "the sword worn");
            g.Run("click UI Root/MenuMainUI/MailBtn", "wait 30", "click " + row, "wait 30", "click UI Root/MenuMail/m_btnRecvMail/BtnRecvMail", "wait 30");
            string taken = g.Show();
            Assert.Contains("UI Root/MenuMail/m_mailSpaceValue: 1/100", taken);
            Assert.DoesNotContain("/labels1: Reward", taken);
            Assert.Contains("/labels1: Welcome", taken);
            Assert.Equal(5, BagManager.Instance().getItemTotalNum(1001));
            lock (g.Server.Game.World.Lock)
                Assert.Equal(5u, g.Role("Mailer").Bags[(int)BagType.Bag_Normal].Single(x => x != null && x.itemType == 1001).itemDurableOrNum);
        }
    }
}
