using System;
using Xunit;

public class BuyLimitTests
{
    // Entering the city opens the day's gift pack (the recharge list's card type 2) with
    // its price and its content; its buy button pays with real money: an order for the pack goes to
    // the billing, which answers unpaid, so no crystals come, the pack stays on offer and the button
    // waits out its count-down.
    [Fact]
    public void BuyLimitOnEnteringTheCity()
    {
        using (PlayerGame g = new PlayerGame("buylimit-test-"))
        {
            g.ToCity("Limiter");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuBuyLimit/m_lblNewPrice: 6"), "the gift pack");
            Assert.Contains("UI Root/MenuBuyLimit/m_tableEx/m_itemPrototype/labels1: x60", g.Show());
            Assert.Contains("Bound Crystal", g.Show());

            g.Run("click UI Root/MenuBuyLimit/BuyBtn", "wait 200");
            Assert.Contains("UI Root/MenuBuyLimit/m_lblBtnRemainTime:", g.Show());
            Assert.Contains("screen UI Root/MenuBuyLimit", g.Show());
            Assert.Contains("UI Root/MenuMainUI/m_blueCrystalLabel: 0", g.Show());
            Assert.Equal(0u, g.Role("Limiter").Crystal);
            // During the count-down the buy button is off: a second tap sends no second order.
            Assert.StartsWith("disabled object", g.Do("click UI Root/MenuBuyLimit/BuyBtn"));
        }
    }
}
