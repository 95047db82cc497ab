using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class RefineGemTests
{
    // Job 10: a level 10 role (the gem opening level: the common page asks whether the
    // strengthen page's Inlay button is open) opens the common page, then the forging menu on the
    // iron sword (+1) from the bag. Its inlay tab shows the
    // sword's three holes (the first open, EquipHole table) and the ruby that fits them in the
    // gem bag; the ruby is set into the first hole, on the server too, taking one of the two.
    // The reforge tab shows the EquipBaptize row's costs (1 essence of 1 owned, 100 gold); the
    // reroll takes the essence, on the server too, and the page shows 0 of 1.
    [Fact]
    public void InlayAndReforge()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        GameRole mine = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                mine = c.Account.Roles[c.Account.Roles.Count - 1];
                mine.Level = 10;
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 711, itemType = 2005, itemLev = 1, itemDurableOrNum = 100 };
                bag[1] = new ItemInMsg_CSharp { itemUID = 712, itemType = 130, itemDurableOrNum = 1 };
                mine.Bags[(int)BagType.Bag_Normal] = bag;
                mine.Bags[(int)BagType.Bag_Ruby] = new List<ItemInMsg_CSharp> { new ItemInMsg_CSharp { itemUID = 713, itemType = 3001, itemDurableOrNum = 2 } };
            }
        };
        try
        {
            Boot(server, "refinegem-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("gem" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster mon in new List<Monster>(ActorManager.Instance().Monsters.Values))
                mon.SubtractHP(null, mon.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Gem" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            Frames(10);
            GUIGlobalEventHandler.Instance().OpenForgingMenu();
            StrengthenUI stren = ComponentSingleton<StrengthenUI>.Ins;
            Assert.True(stren.IsShow);
            UIItem sword = stren.CurSelectionItem_Left;
            Assert.Same(BagManager.Instance().bagCells[0], sword);
            List<UIVisitor> tabs = new List<UIVisitor>(stren.m_accessor.m_buttonsEX.GetComponentsInChildren<UIVisitor>());

            UICamera.SimulateClick(tabs.Find(t => t.Index == 1).gameObject);
            StrengthenGemSlot[] holes = stren.m_accessor.m_Inlay_GemsTabelEx.GetComponentsInChildren<StrengthenGemSlot>();
            Assert.Equal(3, holes.Length);
            Assert.True(holes[0].IsUnLocked);
            Assert.False(holes[1].IsUnLocked);
            GUIBagItemSlot[] gems = stren.m_accessor.m_leftEquipmentsController.m_GemBagTableEX.GetComponentsInChildren<GUIBagItemSlot>();
            UIItem ruby = gems[0].RealItem;
            Assert.Equal(3001u, ruby.Cfg.id);
            Assert.Null(gems[1].RealItem);

            GUIGlobalEventHandler.Instance().InlayReplaceGem(sword, 0, ruby);
            FramesUntil(() => sword.GemSlots[0].GemID == 3001);
            holes = stren.m_accessor.m_Inlay_GemsTabelEx.GetComponentsInChildren<StrengthenGemSlot>();
            Assert.Equal(3001u, holes[0].RealItem.Cfg.id);
            Assert.Equal(1, BagManager.Instance().gemCells[0].Count);
            Assert.Equal(1u, mine.Bags[(int)BagType.Bag_Ruby][0].itemDurableOrNum);

            UICamera.SimulateClick(tabs.Find(t => t.Index == 3).gameObject);
            Assert.Equal("[FFECB4]1/1[-]", stren.m_accessor.m_Reforg_MaterialCostLabel.text);
            Assert.Equal("100", stren.m_accessor.m_Reforg_CoinCostLabel.text);
            GUIGlobalEventHandler.Instance().ReforgEquipment(sword, new int[0], 0);
            FramesUntil(() => stren.m_accessor.m_Reforg_MaterialCostLabel.text == "[FF0000]0/1[-]");
            Assert.Null(mine.Bags[(int)BagType.Bag_Normal][1]);
        }
        finally
        {
            server.Stop();
        }
    }
}
