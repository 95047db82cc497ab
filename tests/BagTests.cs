using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class BagTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(EGameState state)
    {
        for (int i = 0; i < 3000 && (GameDirector.Instance() == null || GameDirector.Instance().CurGameState == null || GameDirector.Instance().CurGameState.GetGameState() != state); i++)
            Frames(1);
        Assert.Equal(state, GameDirector.Instance().CurGameState.GetGameState());
    }

    // Job 8: the role the server made holds potions and gems; in the city the bag screen opens
    // (GUIGlobalEventHandler.OpenCommonSystemMenu, as the main screen's button) with the server's list in
    // its cells, and its use, sell, sort and open-cell buttons go to the server and back.
    [Fact]
    public void BagListsUsesSellsSortsAndOpensCells()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The new role starts with 2 rubies in cell 0, 5 healing potions in cell 3 and 22 bag pieces in cell 10.
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 501, itemType = 3001, itemDurableOrNum = 2 };
                bag[3] = new ItemInMsg_CSharp { itemUID = 502, itemType = 1001, itemDurableOrNum = 5 };
                bag[10] = new ItemInMsg_CSharp { itemUID = 503, itemType = 12012, itemDurableOrNum = 22 };
                c.Account.Roles[c.Account.Roles.Count - 1].Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "bag-test-");
            FramesUntil(EGameState.Login);
            GUIGlobalEventHandler.Instance().StartBtnOnClick("bag" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(EGameState.SelectRole);
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(EGameState.Play);
            Frames(60);
            foreach (Monster mon in new List<Monster>(ActorManager.Instance().Monsters.Values))
                mon.SubtractHP(null, mon.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Bag" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(EGameState.City);
            Frames(30);

            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            Frames(30);
            Assert.True(ComponentSingleton<BagUI>.Ins.IsShow);
            UIItem potion = BagManager.Instance().bagCells[3];
            Assert.Equal(1001u, potion.Cfg.id);
            Assert.Equal(5, potion.Count);
            UIItem ruby = BagManager.Instance().bagCells[0];
            Assert.Equal(3001u, ruby.Cfg.id);

            // The item tip of a clicked cell.
            BagUI bagUI = ComponentSingleton<BagUI>.Ins;
            bagUI.ItemClickEvent(potion);
            Frames(10);
            Assert.Contains("Healing Potion", bagUI.mItemInfo.m_accessor.m_props_name.text);

            // Use one potion: the server's remaining count comes back into the cell.
            GUIGlobalEventHandler.Instance().UsePros(potion, false);
            Frames(10);
            Assert.Equal(4, BagManager.Instance().bagCells[3].Count);

            // Sell the rubies: the cell empties.
            GUIGlobalEventHandler.Instance().SellItem(new UIItem[] { ruby });
            Frames(10);
            Assert.Null(BagManager.Instance().bagCells[0]);

            // Tap the first locked cell (40 of the 40 unlocked): it costs the 22 pieces, and the next
            // locked cell asks 23.
            UIVisitor first = Array.Find(bagUI.m_accessor.GetComponentsInChildren<UIVisitor>(), v => v.indexStr == "z_AddBagItem" && v.Index == 40);
            Assert.Equal("22", first.labels[0].text);
            UICamera.SimulateClick(first.gameObject);
            Frames(10);
            Assert.Null(BagManager.Instance().bagCells[10]);
            Assert.Equal("23", Array.Find(bagUI.m_accessor.GetComponentsInChildren<UIVisitor>(), v => v.indexStr == "z_AddBagItem" && v.Index == 41).labels[0].text);

            // Drag the potions to cell 7, then sort: they come back to the first cell, on the server too.
            GUIGlobalEventHandler.Instance().ItemPositionChange(E_ITEMOP_REGION_CSharp.BAG, 3, E_ITEMOP_REGION_CSharp.BAG, 7);
            Frames(10);
            Assert.Same(potion, BagManager.Instance().bagCells[7]);
            Assert.Null(BagManager.Instance().bagCells[3]);
            GUIGlobalEventHandler.Instance().RequestCleanUpBag();
            Frames(10);
            Assert.Equal(1001u, BagManager.Instance().bagCells[0].Cfg.id);
            Assert.Null(BagManager.Instance().bagCells[7]);
            BagManager.Instance().cleanAndRequestBagItems();
            Frames(10);
            Assert.Equal(4, BagManager.Instance().bagCells[0].Count);
        }
        finally
        {
            server.Stop();
        }
    }
}
