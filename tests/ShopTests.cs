using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ShopTests
{
    static T[] Rows<T>(Transform table) where T : Component
    {
        return table.GetComponentsInChildren<T>().Where(v => v.transform.parent == table).ToArray();
    }

    // Job 25: the role starts with 100 crystals and 1000 gold. The main screen's store button opens
    // the item mall; on its blue crystal tab the healing potion sells at 10: buying 2 takes 20
    // crystals and the potions come into the bag. The golden castle's treasure button opens the gold
    // store with 10 draws a box left; one wood box draw costs 100 gold, shows its prize and leaves 9.
    // The main screen's exchange button opens the exchanges: 10 goblin ears become a ruby.
    [Fact]
    public void ItemMallGoldStoreAndExchangeSell()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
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
                role.Bags[(int)BagType.Bag_Normal] = new List<ItemInMsg_CSharp> { new ItemInMsg_CSharp { itemUID = 601, itemType = 4001, itemDurableOrNum = 10 } };
            }
        };
        try
        {
            Boot(server, "shop-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("shop" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Shop" + Guid.NewGuid().ToString("N").Substring(0, 3);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            // The item mall: the blue crystal tab lists the potion; buy 2.
            GUIGlobalEventHandler.Instance().OpenStoreMenu();
            ItemMallUI mall = ComponentSingleton<ItemMallUI>.Ins;
            Assert.True(mall.IsShow);
            ItemMallUIAccessor macc = mall.GetWinObj().GetComponentInChildren<ItemMallUIAccessor>();
            ItemVisitor tab = macc.m_upTagEx.GetComponentsInChildren<ItemVisitor>().First(v => v.m_mallType == E_ItemMallType.BlueCrystal);
            UIEventListener.Get(tab.gameObject).onClick(tab.gameObject);
            Frames(5);
            ItemVisitor potion = mall.GetWinObj().GetComponentsInChildren<ItemVisitor>().First(v => v.labels.Length > 3 && v.labels[3].text.Contains("Healing Potion"));
            Assert.Equal("10", potion.labels[1].text);
            UIEventListener.Get(potion.m_tranInfo.gameObject).onClick(potion.m_tranInfo.gameObject);
            UnionBuyItemUI buy = ComponentSingleton<UnionBuyItemUI>.Ins;
            Assert.True(buy.IsShow);
            UICamera.SimulateClick(buy.m_accessor.m_AddBtn);
            Assert.Equal("20", buy.m_accessor.m_PriceLabel.text);
            UICamera.SimulateClick(buy.m_accessor.m_OkBtn);
            FramesUntil(() => role.Crystal == 80);
            FramesUntil(() => BagManager.Instance().bagCells.Any(c => c != null && c.Cfg.id == 1001 && c.Count == 2));
            mall.gameObject.SendMessage("CloseBtnOnClick");
            Assert.False(mall.IsShow);

            // The gold store: 10 wood box draws left; one draw for 100 gold.
            GUIGlobalEventHandler.Instance().openGoldenTreasureUI();
            GoldStoreUI store = ComponentSingleton<GoldStoreUI>.Ins;
            GoldStoreAccessor sacc = store.GetWinObj().GetComponentInChildren<GoldStoreAccessor>();
            FramesUntil(() => store.IsShow && sacc.woodTimesLabel.text.StartsWith("[00ff00]10/"));
            Assert.Equal("1000", sacc.goldLabel.text);
            store.gameObject.SendMessage("WoodOnClick");
            store.gameObject.SendMessage("OnceOnClick");
            FramesUntil(() => sacc.woodTimesLabel.text.StartsWith("[00ff00]9/"));
            Assert.Equal(900, role.Gold);
            Assert.True(ComponentSingleton<QTELateUI>.Ins.IsShow);
            Assert.Equal(3, BagManager.Instance().bagCells.First(c => c != null && c.Cfg.id == 1001).Count);
            store.gameObject.SendMessage("CloseOnClick");
            Assert.False(store.IsShow);

            // The exchange: 10 goblin ears for a ruby. Done once, the ears are gone and the
            // exchange can't be done again.
            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("ExchangeBtnOnClick");
            ExchangeInMainUI exchange = ComponentSingleton<ExchangeInMainUI>.Ins;
            ExchangeInMainUIAccessor eacc = exchange.GetWinObj().GetComponentInChildren<ExchangeInMainUIAccessor>();
            FramesUntil(() => eacc.ConvertTemplateParent.GetComponentsInChildren<OpenActivityConvertItem>().Any(i => i.name == "1"));
            OpenActivityConvertItem ears = eacc.ConvertTemplateParent.GetComponentsInChildren<OpenActivityConvertItem>().First(i => i.name == "1");
            Assert.True(ears.ConvertButton.isEnabled);
            ears.GetReard();
            FramesUntil(() => !ears.ConvertButton.isEnabled);
            Assert.DoesNotContain(BagManager.Instance().bagCells, c => c != null && c.Cfg.id == 4001);
            Assert.Contains(BagManager.Instance().bagCells, c => c != null && c.Cfg.id == 3001 && c.Count == 1);
            exchange.gameObject.SendMessage("CloseBtnOnClick");
            Assert.False(exchange.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
