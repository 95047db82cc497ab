using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaleTests
{
    static T[] Rows<T>(Transform table) where T : Component
    {
        return table.GetComponentsInChildren<T>().Where(v => v.transform.parent == table).ToArray();
    }

    // A new role gets 100 crystals and 5 healing potions from the GM console; another
    // role's shop offers 3 rubies at 20. The main screen's sale button opens the sale screen with
    // the role's own shop and the other shop's offers; buying 2 rubies costs 40 crystals and leaves
    // 1 on offer; 2 potions go on the role's shelf at 15 each from the bag, and come off it back to
    // the bag; an Iron Sword goes on the shelf whole and leaves the bag.
    [Fact]
    public void SaleListsBuysSellsAndWithdraws()
    {
        using (PlayerGame game = new PlayerGame("sale-test-"))
        {
            lock (game.Server.Game.World.Lock)
            {
                SaleHandlers.Shop trader = new SaleHandlers.Shop { Id = 100, Owner = 1, Name = "Trader" };
                trader.Shelves.items[0] = new ItemInMsg_CSharp { itemUID = 900, itemType = 1, itemDurableOrNum = 3 };
                trader.Shelves.prices[0] = 20;
                trader.Shelves.leftTimes[0] = 3600;
                SaleHandlers.Shops(game.Server.Game.World).Add(trader);
            }
            string name = "Seller";
            game.ToCity(name);
            GameRole role = game.Role(name);
            game.Run("gm @makeitem 65534 100 0", "wait 2", "gm @makeitem 1001 5 0", "wait 2", "gm @makeitem 2005 1 2");
            game.WaitFor(() => MyPlayerInfo.Instance().MyAssetProperty.blue_crystal == 100 && BagManager.Instance().getItemTotalNum(1001) == 5 && BagManager.Instance().bagCells[2] != null, "the crystals, potions and sword");

            // Open: the own shop's name, the other shop and its offer.
            game.Run("click " + PlayerPath.Of(ComponentSingleton<MainUI>.Ins.m_accessor.SaleBtn.gameObject));
            SaleUI ui = ComponentSingleton<SaleUI>.Ins;
            game.WaitFor(() => ui.IsShow && ui.m_accessor.m_lblSellShopName.text == name, "the sale screen");
            game.Wait(5);
            Assert.Single(Rows<SaleUIVisitor>(ui.m_accessor.m_shopItemsTrans));
            Assert.Equal("Trader", Rows<UIVisitor>(ui.m_accessor.m_shopGropTrans)[0].labels[0].text);
            SaleUIVisitor offer = Rows<SaleUIVisitor>(ui.m_accessor.m_shopItemsTrans)[0];
            Assert.Equal("3", offer.labels[0].text);
            Assert.Equal("20", offer.labels[1].text);

            // Buy 2: the offer keeps 1, the crystals drop by 40, the rubies are in the bag.
            game.Run("click " + PlayerPath.Of(offer.gameObject));
            UnionBuyItemUI buy = ComponentSingleton<UnionBuyItemUI>.Ins;
            Assert.True(buy.IsShow);
            game.Run("click " + PlayerPath.Of(buy.m_accessor.m_AddBtn));
            Assert.Equal("40", buy.m_accessor.m_PriceLabel.text);
            game.Run("click " + PlayerPath.Of(buy.m_accessor.m_OkBtn));
            game.WaitFor(() => offer.labels[0].text == "1", "the purchase");
            Assert.Equal(60u, role.Crystal);
            Assert.Contains(BagManager.Instance().bagCells, c => c != null && c.Cfg.id == 1 && c.Count == 2);

            // Put 2 potions on the shelf at 15: the shelf shows them, the bag keeps 3.
            game.Run("click " + PlayerPath.Of(ui.m_accessor.m_sellTagTrans.gameObject));
            SaleUIVisitor potions = Rows<SaleUIVisitor>(ui.m_accessor.m_BagCellEx).First(v => v.Index == 0);
            game.Run("click " + PlayerPath.Of(potions.gameObject));
            ui.HandlerItemInfoUI(SaleItemData.e_SaleRegion.Mybag);
            DialogSaleUI dialog = ComponentSingleton<DialogSaleUI>.Ins;
            Assert.True(dialog.IsShow);
            game.Run("click " + PlayerPath.Of(dialog.GetWinObj()) + "/AddBtn", "type " + PlayerPath.Of(dialog.m_accessor.m_input.gameObject) + " 15", "click " + PlayerPath.Of(dialog.GetWinObj()) + "/BuyButton");
            SaleUIVisitor shelf = Rows<SaleUIVisitor>(ui.m_accessor.m_shopSellItemTrans)[0];
            game.WaitFor(() => shelf.labels[2].text == "15", "the shelf");
            Assert.Equal("2", shelf.labels[1].text);
            Assert.Equal(3, BagManager.Instance().bagCells[0].Count);

            // Take them off: the shelf empties and the bag has all 5 again.
            game.Run("click " + PlayerPath.Of(shelf.gameObject));
            ui.HandlerItemInfoUI(SaleItemData.e_SaleRegion.Shelve);
            game.WaitFor(() => !shelf.sprites[0].gameObject.activeSelf, "the shelf emptied");
            Assert.Equal(5, BagManager.Instance().bagCells[0].Count);

            // Put the sword on the shelf at 30: it is no longer in the bag.
            game.Run("click " + PlayerPath.Of(Rows<SaleUIVisitor>(ui.m_accessor.m_BagCellEx).First(v => v.Index == 2).gameObject));
            ui.HandlerItemInfoUI(SaleItemData.e_SaleRegion.Mybag);
            game.Run("type " + PlayerPath.Of(dialog.m_accessor.m_input.gameObject) + " 30", "click " + PlayerPath.Of(dialog.GetWinObj()) + "/BuyButton");
            game.WaitFor(() => shelf.labels[2].text == "30", "the sword on the shelf");
            Assert.Null(BagManager.Instance().bagCells[2]);

            game.Run("click " + PlayerPath.Of(ui.GetWinObj()) + "/CloseUIBtn");
            Assert.False(ui.IsShow);
        }
    }
}
