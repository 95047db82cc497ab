using System.Linq;
using System.Threading;
using Xunit;

public class BagTests
{
    const string Bag = "UI Root/MenuBag";
    const string Cells = Bag + "/m_bagTableEx/";

    static UIItem Cell(int i) { return BagManager.Instance().bagCells[i]; }

    // The GM console's item maker gives the role 5 healing potions in cell 3 and 22 bag
    // pieces in cell 10; the main screen's hero icon opens the bag with the server's list in its
    // cells; a click on a cell shows its item's tip (a potion has no gem level); the use button uses a potion, the first locked
    // cell opens for the pieces, a drag moves the potions, the sort button sorts, and the sell tab
    // sells the cell a tap ticks for its price: each goes to the server and back. A drag onto a
    // stack of the same item fills it up to the item's cap (99) and leaves the rest in its cell.
    [Fact]
    public void BagListsUsesOpensMovesSortsAndSells()
    {
        using (PlayerGame g = new PlayerGame("bag-test-"))
        {
            g.ToCity("Bagger");
            g.Run("gm @makeitem 1001 5 3", "wait 5", "gm @makeitem 12012 22 10");
            g.WaitFor(() => Cell(10) != null, "the made items");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn");
            g.WaitFor(() => g.Show().Contains("screen " + Bag), "the bag");
            Assert.Equal(1001u, Cell(3).Cfg.id);
            Assert.Equal(5, Cell(3).Count);

            g.Run("click " + Cells + "norbag_03", "wait 10");
            string tip = g.Show();
            Assert.Contains("/m_props_name: [00FF00]Healing Potion[-]", tip);
            Assert.Contains("/m_props_typeLabel: Type: \n", tip);
            g.Run("click " + Bag + "/UsePropsBtn");
            g.WaitFor(() => Cell(3).Count == 4, "the used potion");

            // The first locked cell (40 of the 40 open) costs the 22 pieces; the next asks 23.
            Assert.Contains("/z_AddBagItem40/labels0: 22\n", g.Show());
            g.Run("click " + Bag + "/z_AddBagItem40");
            g.WaitFor(() => Cell(10) == null, "the opened cell");
            Assert.Contains("/z_AddBagItem41/labels0: 23\n", g.Show());
            // With no piece left, the next cell offers to buy its 23 from the mall.
            g.Run("click " + Cells + "z_AddBagItem41", "wait 10");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Buy 23 Bag Piece to open the bag cells?\n", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_CancelBtn", "wait 5");

            // Drag the potions to cell 7, then sort: they come back to the first cell, on the server too.
            UIItem potion = Cell(3);
            g.Run("drag " + Cells + "norbag_03 " + Cells + "norbag_07");
            g.WaitFor(() => Cell(7) == potion && Cell(3) == null, "the moved potions");
            g.Run("click " + Bag + "/CleanUpBagBtn");
            g.WaitFor(() => Cell(7) == null && Cell(0) != null, "the sorted bag");
            g.WaitFor(() => { lock (g.Server.Game.World.Lock) { ItemInMsg_CSharp first = g.Role("Bagger").Bags[(int)BagType.Bag_Normal][0]; return first != null && first.itemType == 1001; } }, "the server's sorted bag");
            Assert.Equal(1001u, Cell(0).Cfg.id);
            Assert.Equal(4, Cell(0).Count);
            lock (g.Server.Game.World.Lock)
                Assert.Equal(1001u, g.Role("Bagger").Bags[(int)BagType.Bag_Normal][0].itemType);

            // The sell tab: a tap on the potions' cell ticks them (a second untaps), the sell button sells them.
            g.Run("click " + Bag + "/m_rightTags/BagSellTag", "click " + Cells + "norbag_00", "click " + Cells + "norbag_00");
            Assert.Contains("/m_SellSelectedCount: 0 selected\n", g.Show());
            g.Run("click " + Cells + "norbag_00");
            Assert.Contains("/m_SellSelectedCount: 1 selected\n", g.Show());
            g.Run("click " + Bag + "/SellBtn");
            g.WaitFor(() => Cell(0) == null, "the sold potions");
            lock (g.Server.Game.World.Lock)
                Assert.Null(g.Role("Bagger").Bags[(int)BagType.Bag_Normal][0]);

            // A ticked sword sells as one piece at its price (80), not by its durability.
            g.Run("gm @makeitem 2005 1 5");
            g.WaitFor(() => Cell(5) != null, "the made sword");
            g.Run("click " + Cells + "norbag_05");
            Assert.Contains("/m_SellCount: 80\n", g.Show());

            // 49 potions dropped on 60 fill them to the stack's 99; the other 10 stay in their cell.
            g.Run("click " + Bag + "/m_rightTags/BagInfoTag", "gm @makeitem 1001 60 0", "wait 5", "gm @makeitem 1001 49 1");
            g.WaitFor(() => Cell(1) != null, "the made potions");
            g.Run("drag " + Cells + "norbag_01 " + Cells + "norbag_00");
            g.WaitFor(() => Cell(0).Count == 99 && Cell(1) != null && Cell(1).Count == 10, "the filled stack");
            lock (g.Server.Game.World.Lock)
                Assert.Equal(new uint[] { 99, 10 }, g.Role("Bagger").Bags[(int)BagType.Bag_Normal].Take(2).Select(x => x.itemDurableOrNum));

            // The tip of the 10 potions: its batch toggle and its own use button use them all.
            g.Run("click " + Cells + "norbag_01", "wait 10", "click " + Bag + "/m_itemInfoRoot/ItemInfoPrab(Clone)/m_accessor/m_props_batchToggle", "click " + Bag + "/m_itemInfoRoot/ItemInfoPrab(Clone)/m_accessor/m_props_useBtn");
            g.WaitFor(() => Cell(1) == null, "the potions used at once");

            // The sale pays the four potions' price (10 each): the gold store shows 1000 + 40.
            g.Run("click UI Root/MenuCommon/BackIconBtn", "wait 30", "click UI Root/MenuMainUI/GoldenCastleBtn", "wait 30", "click UI Root/MenuGoldenCastle/openGoldenTreasureBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuGoldStore/goldLabel: 1040\n"), "the sale's gold");
        }
    }

    // A second sort within the five seconds after the last one is refused whole: the
    // moved potions stay in their cell, as they do on the server.
    [Fact]
    public void SortWithinItsPauseLeavesTheCellsAsOnTheServer()
    {
        using (PlayerGame g = new PlayerGame("bag-sort-test-"))
        {
            g.ToCity("Sorter");
            g.Run("gm @makeitem 1001 5 3");
            g.WaitFor(() => Cell(3) != null, "the made potions");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn");
            g.WaitFor(() => g.Show().Contains("screen " + Bag), "the bag");
            // The pause runs on the clock, and a sort earlier in this process may still be in it.
            Thread.Sleep(5100);
            g.Run("click " + Bag + "/CleanUpBagBtn");
            g.WaitFor(() => Cell(3) == null && Cell(0) != null && Cell(0).Cfg.id == 1001, "the sorted bag");
            g.Run("drag " + Cells + "norbag_00 " + Cells + "norbag_07");
            g.WaitFor(() => Cell(7) != null && Cell(0) == null, "the moved potions");
            g.Run("click " + Bag + "/CleanUpBagBtn", "wait 30");
            Assert.NotNull(Cell(7));
            Assert.Equal(1001u, Cell(7).Cfg.id);
            lock (g.Server.Game.World.Lock)
                Assert.Equal(1001u, g.Role("Sorter").Bags[(int)BagType.Bag_Normal][7].itemType);
            // The pause is let run out, so the next sort in this process goes through.
            Thread.Sleep(5100);
        }
    }
}
