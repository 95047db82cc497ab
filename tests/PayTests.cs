using System;
using Xunit;

public class PayTests
{
    // The main screen's crystal "+" opens the recharge screen with the server's packs, their
    // crystals and prices; buying one opens an order, the platform's billing answers unpaid and the
    // server confirms nothing, so no crystals and no VIP come of it. The VIP screen's level 0 gift
    // is taken once: the answer says so and the gift's row (the job's award, its items, its gold)
    // is the role's; its button is off afterwards, as it is for VIP 1's gift.
    [Fact]
    public void RechargeEndsUnpaidAndTheVipGiftIsTakenOnce()
    {
        using (PlayerGame g = new PlayerGame("pay-test-"))
        {
            g.ToCity("Payer");
            g.Run("click UI Root/MenuMainUI/AddBlueCrystal");
            g.WaitFor(() => g.Show().Contains("m_PayBaglist5/labels0: 6480"), "the recharge packs");
            string pay = g.Show();
            Assert.Contains("UI Root/MenuGamePayUI/m_PayBaglist0/labels0: 60", pay);
            Assert.Contains("UI Root/MenuGamePayUI/m_PayBaglist0/labels2: [FF8A00]$[-]6.00", pay);
            Assert.Contains("UI Root/MenuGamePayUI/m_PayBaglist5/labels2: [FF8A00]$[-]648.00", pay);
            Assert.Contains("UI Root/MenuGamePayUI/progressLabel: 0/60", pay);

            g.Run("click UI Root/MenuGamePayUI/m_PayBaglist0/buttons0", "wait 300");
            Assert.Contains("UI Root/MenuGamePayUI/progressLabel: 0/60", g.Show());
            Assert.Contains("UI Root/MenuMainUI/m_blueCrystalLabel: 0", g.Show());

            g.Run("click UI Root/MenuGamePayUI/exitGamePayUI", "wait 30", "click UI Root/MenuMainUI/VIP");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuVip/VipProgressLabel: 0/60"), "the VIP screen");
            g.Run("click UI Root/MenuVip/OnceReward", "wait 10", "click UI Root/MenuVip/GetReward");
            g.WaitFor(() => g.Show().Contains("Gift claimed."), "the gift's answer");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_cionLabel: 2K"), "the gift's gold");
            Assert.Contains("MenuRapidEquip/m_lblName: [00FF00]Short Sword[-]", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "click UI Root/MenuVip/OnceReward", "wait 10");
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuVip/GetReward"));

            g.Run("click UI Root/MenuVip/RightArrow", "wait 10", "click UI Root/MenuVip/OnceReward", "wait 10");
            Assert.Contains("UI Root/MenuVip/SecondUITitleLabel: VIP 1", g.Show());
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuVip/GetReward"));

            // The gift's potions are in the bag (its second cell, after the sword).
            g.Run("click UI Root/MenuVip/CloseSecond", "click UI Root/MenuVip/Close", "wait 10", "click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuBag/m_bagTableEx/norbag_01", "wait 10");
            Assert.Contains("m_props_name: [00FF00]Healing Potion[-]", g.Show());
        }
    }
}
