using System;
using System.Linq;
using Xunit;

public class ShopTests
{
    // A new role (1000 gold, no crystals). The main screen's store button opens the item
    // mall over the main screen; its blue crystal tab sells the healing potion at 10; its close
    // button leaves the main screen there. The golden castle's treasure button opens the gold store
    // with 10 draws a box: one wood box draw costs 100 gold and brings its prize; the silver box (paid
    // in crystals) is refused and takes nothing. The main screen's exchange button lists the
    // exchanges: without goblin ears the ruby's exchange is off; with 20 its button exchanges 10
    // for a ruby, which comes into the gem bag.
    [Fact]
    public void ItemMallGoldStoreAndExchange()
    {
        using (PlayerGame g = new PlayerGame("shop-test-"))
        {
            g.ToCity("Shopper");
            g.Run("click UI Root/MenuBuyLimit/CloseBtn", "click UI Root/MenuMainUI/ItemMallBtn");
            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuItemMall"), "the item mall");
            g.Run("wait 60", "click UI Root/MenuItemMall/m_upTagEx/m_itemPrototype[1]");
            g.WaitFor(() => g.Show().Contains("labels3: [00FF00]Healing Potion[-]"), "the blue crystal goods");
            Assert.Contains("m_itemPrototype[0]/labels1: 10", g.Show());
            g.Run("wait 60", "click UI Root/MenuItemMall/CloseBtn");
            g.WaitFor(() => !g.Show().Contains("screen UI Root/MenuItemMall"), "the mall closed");
            Assert.Contains("UI Root/MenuMainUI/m_heroNameLabel: Shopper", g.Show());

            g.Run("click UI Root/MenuMainUI/GoldenCastleBtn", "wait 30", "click UI Root/MenuGoldenCastle/GoldenTreasureBtn");
            g.WaitFor(() => g.Show().Contains("woodTimesLabel: [00ff00]10/10[-]"), "the gold store");
            g.Run("click UI Root/MenuGoldStore/Wood", "click UI Root/MenuGoldStore/Once");
            g.WaitFor(() => g.Show().Contains("woodTimesLabel: [00ff00]9/"), "the wood box draw");
            Assert.Contains("UI Root/MenuGoldStore/goldLabel: 900", g.Show());
            Assert.Equal(900, g.Role("Shopper").Gold);
            g.Run("click UI Root/MenuGoldStore/Silver", "click UI Root/MenuGoldStore/Once", "wait 30");
            Assert.Contains("silverTimesLabel: [00ff00]10/", g.Show());
            Assert.Contains("screen UI Root/MenuHintBoxEx", g.Show());
            Assert.Equal(900, g.Role("Shopper").Gold);
            g.Run("click UI Root/MenuHintBoxEx/m_IgnoreButton", "click UI Root/MenuGoldStore/Close", "wait 30",
                "click UI Root/MenuGoldenCastle/ExitGoldenCastleUI", "wait 30");

            g.Run("click UI Root/MenuMainUI/m_npcLabel/ExchangeBtn");
            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuExchangeInMainUI"), "the exchanges");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuExchangeInMainUI/ConvertTemplateParent/1/ConvertDesLabel:"), "the ruby's exchange");
            Assert.False(PlayerHost.Find("UI Root/MenuExchangeInMainUI/ConvertTemplateParent/1").GetComponent<OpenActivityConvertItem>().ConvertButton.isEnabled);

            // With 20 goblin ears the row's convert button makes the exchange: 10 ears go.
            g.Run("click UI Root/MenuExchangeInMainUI/CloseBtn", "wait 30", "gm @makeitem 4001 20 5");
            // (The wood box's prize, drawn at random, may be goblin ears too.)
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(4001) >= 20, "the goblin ears");
            int ears = BagManager.Instance().getItemTotalNum(4001);
            g.Run("click UI Root/MenuMainUI/m_npcLabel/ExchangeBtn");
            g.WaitFor(() => g.Show().Contains("ConvertTemplateParent/1/ConvertDesLabel: 5/5 exchanges left"), "the ruby's exchange on");
            g.Run("click UI Root/MenuExchangeInMainUI/ConvertTemplateParent/1/ConvertButton");
            g.WaitFor(() => g.Show().Contains("ConvertTemplateParent/1/ConvertDesLabel: 4/5 exchanges left"), "the exchange");
            Assert.Equal(ears - 10, BagManager.Instance().getItemTotalNum(4001));
            Assert.True(BagManager.Instance().getItemAllNum(1) == 0 && BagManager.Instance().getItemTotalNum(1) == 1, "the ruby in the gem bag");
        }
    }
}
