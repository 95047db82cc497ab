using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RefineGemTests
{
    // A new role reaches level 10 (the gem opening level: the common page asks whether the
    // strengthen page's Inlay button is open) from the experience the GM console makes, and gets an
    // iron sword (+1), an essence and five rubies (into the gem bag) from it. From the bag it opens
    // the common page's forging menu on the sword. Its inlay tab shows the sword's three holes (the
    // first open, EquipHole table) and the ruby that fits them in the gem bag; a tap on the ruby
    // sets it into the first hole, on the server too, taking one of the five. The gem fusion tab's
    // button fuses three of the four left into a fine ruby (StoneComposite row) in the first free
    // gem cell for 100 gold, on the server too. The reforge tab shows
    // the EquipBaptize row's costs (1 essence of 1 owned, 100 gold); its button (no bind prompt:
    // the inlay bound the sword) takes the essence, on the server too, and the page shows 0 of 1.
    [Fact]
    public void InlayFuseAndReforge()
    {
        using (PlayerGame game = new PlayerGame("refinegem-test-"))
        {
            game.ToCity("Gemmer");
            GameRole mine = game.Role("Gemmer");
            game.Run("gm @makeitem 65530 28500 0", "wait 2", "gm @makeitem 2005 1 0", "wait 10", "gm @setequiplevel 0 1", "wait 2", "gm @makeitem 130 1 1", "wait 2", "gm @makeitem 1 5 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Level == 10 && BagManager.Instance().bagCells[0] != null && BagManager.Instance().bagCells[0].Level == 1
                && BagManager.Instance().bagCells[1] != null && BagManager.Instance().gemCells[0] != null, "level 10 and the made items");

            game.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuCommon/m_ButtonEx/Common_04");
            StrengthenUI stren = ComponentSingleton<StrengthenUI>.Ins;
            Assert.True(stren.IsShow);
            UIItem sword = stren.CurSelectionItem_Left;
            Assert.Same(BagManager.Instance().bagCells[0], sword);
            List<UIVisitor> tabs = new List<UIVisitor>(stren.m_accessor.m_buttonsEX.GetComponentsInChildren<UIVisitor>());

            game.Run("click " + PlayerPath.Of(tabs.Find(t => t.Index == 1).gameObject));
            StrengthenGemSlot[] holes = stren.m_accessor.m_Inlay_GemsTabelEx.GetComponentsInChildren<StrengthenGemSlot>();
            Assert.Equal(3, holes.Length);
            Assert.True(holes[0].IsUnLocked);
            Assert.False(holes[1].IsUnLocked);
            GUIBagItemSlot[] gems = stren.m_accessor.m_leftEquipmentsController.m_GemBagTableEX.GetComponentsInChildren<GUIBagItemSlot>();
            UIItem ruby = gems[0].RealItem;
            Assert.Equal(1u, ruby.Cfg.id);
            Assert.Null(gems[1].RealItem);

            game.Run("click " + PlayerPath.Of(gems[0].gameObject), "wait 2", "click UI Root/MenuMSGBox/m_OkBtn");
            game.WaitFor(() => sword.GemSlots[0].GemID == 1, "the inlay");
            holes = stren.m_accessor.m_Inlay_GemsTabelEx.GetComponentsInChildren<StrengthenGemSlot>();
            Assert.Equal(1u, holes[0].RealItem.Cfg.id);
            Assert.Equal(4, BagManager.Instance().gemCells[0].Count);
            Assert.Equal(4u, mine.Bags[(int)BagType.Bag_Ruby][0].itemDurableOrNum);

            long gold = mine.Gold;
            game.Run("click " + PlayerPath.Of(tabs.Find(t => t.Index == 2).gameObject), "click " + PlayerPath.Of(stren.GetWinObj()) + "/GemSynthesisBtn");
            game.WaitFor(() => BagManager.Instance().gemCells[1] != null, "the fusion");
            Assert.Equal(9u, BagManager.Instance().gemCells[1].Cfg.id);
            Assert.Equal(1, BagManager.Instance().gemCells[0].Count);
            Assert.Same(BagManager.Instance().gemCells[0], stren.CurSelectionGem);
            Assert.Equal(9, mine.Bags[(int)BagType.Bag_Ruby][1].itemType);
            Assert.Equal(gold - 100, mine.Gold);

            game.Run("click " + PlayerPath.Of(tabs.Find(t => t.Index == 3).gameObject));
            Assert.Equal("[FFECB4]1/1[-]", stren.m_accessor.m_Reforg_MaterialCostLabel.text);
            Assert.Equal("100", stren.m_accessor.m_Reforg_CoinCostLabel.text);
            game.Run("click " + PlayerPath.Of(stren.GetWinObj()) + "/ReforgingBtn", "wait 2");
            Assert.DoesNotContain("screen UI Root/MenuMSGBox", game.Show());
            game.WaitFor(() => stren.m_accessor.m_Reforg_MaterialCostLabel.text == "[FF0000]0/1[-]", "the reforge");
            Assert.Null(mine.Bags[(int)BagType.Bag_Normal][1]);
        }
    }
}
