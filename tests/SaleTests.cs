using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class SaleTests
{
    static T[] Rows<T>(Transform table) where T : Component
    {
        return table.GetComponentsInChildren<T>().Where(v => v.transform.parent == table).ToArray();
    }

    // Job 24: the role starts with 100 crystals and 5 healing potions; another role's shop offers 3
    // rubies at 20. The main screen's sale button opens the sale screen with the role's own shop and
    // the other shop's offers; buying 2 rubies costs 40 crystals and leaves 1 on offer; 2 potions go
    // on the role's shelf at 15 each from the bag, and come off it back to the bag.
    [Fact]
    public void SaleListsBuysSellsAndWithdraws()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        lock (server.Game.World.Lock)
        {
            SaleHandlers.Shop trader = new SaleHandlers.Shop { Id = 100, Owner = 1, Name = "Trader" };
            trader.Shelves.items[0] = new ItemInMsg_CSharp { itemUID = 900, itemType = 3001, itemDurableOrNum = 3 };
            trader.Shelves.prices[0] = 20;
            trader.Shelves.leftTimes[0] = 3600;
            SaleHandlers.Shops(server.Game.World).Add(trader);
        }
        // The role the server keeps: its crystals and gold are checked there (a process that ran
        // earlier games applies the client's money events once a game).
        GameRole role = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                role = c.Account.Roles[c.Account.Roles.Count - 1];
                role.Crystal = 100;
                role.Bags[(int)BagType.Bag_Normal] = new List<ItemInMsg_CSharp> { new ItemInMsg_CSharp { itemUID = 501, itemType = 1001, itemDurableOrNum = 5 } };
            }
        };
        try
        {
            Boot(server, "sale-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("sale" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Sale" + Guid.NewGuid().ToString("N").Substring(0, 3);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            // Open: the own shop's name, the other shop and its offer.
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("SaleBtnOnClick", ComponentSingleton<MainUI>.Ins.gameObject);
            SaleUI ui = ComponentSingleton<SaleUI>.Ins;
            FramesUntil(() => ui.IsShow && ui.m_accessor.m_lblSellShopName.text == name);
            Frames(5);
            Assert.Single(Rows<SaleUIVisitor>(ui.m_accessor.m_shopItemsTrans));
            Assert.Equal("Trader", Rows<UIVisitor>(ui.m_accessor.m_shopGropTrans)[0].labels[0].text);
            SaleUIVisitor offer = Rows<SaleUIVisitor>(ui.m_accessor.m_shopItemsTrans)[0];
            Assert.Equal("3", offer.labels[0].text);
            Assert.Equal("20", offer.labels[1].text);

            // Buy 2: the offer keeps 1, the crystals drop by 40, the rubies are in the bag.
            UIEventListener.Get(offer.gameObject).onClick(offer.gameObject);
            UnionBuyItemUI buy = ComponentSingleton<UnionBuyItemUI>.Ins;
            Assert.True(buy.IsShow);
            UICamera.SimulateClick(buy.m_accessor.m_AddBtn);
            Assert.Equal("40", buy.m_accessor.m_PriceLabel.text);
            UICamera.SimulateClick(buy.m_accessor.m_OkBtn);
            FramesUntil(() => offer.labels[0].text == "1");
            Assert.Equal(60u, role.Crystal);
            Assert.Contains(BagManager.Instance().bagCells, c => c != null && c.Cfg.id == 3001 && c.Count == 2);

            // Put 2 potions on the shelf at 15: the shelf shows them, the bag keeps 3.
            ui.gameObject.SendMessage("SellTagOnClick", ui.m_accessor.m_sellTagTrans.gameObject);
            SaleUIVisitor potions = Rows<SaleUIVisitor>(ui.m_accessor.m_BagCellEx).First(v => v.Index == 0);
            UIEventListener.Get(potions.gameObject).onClick(potions.gameObject);
            ui.HandlerItemInfoUI(SaleItemData.e_SaleRegion.Mybag);
            DialogSaleUI dialog = ComponentSingleton<DialogSaleUI>.Ins;
            Assert.True(dialog.IsShow);
            dialog.gameObject.SendMessage("AddBtnOnClick");
            dialog.m_accessor.m_input.value = "15";
            dialog.gameObject.SendMessage("BuyButtonOnClick");
            SaleUIVisitor shelf = Rows<SaleUIVisitor>(ui.m_accessor.m_shopSellItemTrans)[0];
            FramesUntil(() => shelf.labels[2].text == "15");
            Assert.Equal("2", shelf.labels[1].text);
            Assert.Equal(3, BagManager.Instance().bagCells[0].Count);

            // Take them off: the shelf empties and the bag has all 5 again.
            UIEventListener.Get(shelf.gameObject).onClick(shelf.gameObject);
            ui.HandlerItemInfoUI(SaleItemData.e_SaleRegion.Shelve);
            FramesUntil(() => !shelf.sprites[0].gameObject.activeSelf);
            Assert.Equal(5, BagManager.Instance().bagCells[0].Count);

            ui.gameObject.SendMessage("CloseUIBtnOnClick", ui.gameObject);
            Assert.False(ui.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
