using System;
using UnityEngine;
using Xunit;

public class ForgingTests
{
    // A new role gets a short sword (raised to +1), 6 goblin ears and a necklace from the
    // GM console; the main screen's golden castle button and the castle's cast button open the
    // cast screen listing the sword with the 5 ears and 100 gold the table asks; its upgrade button
    // casts it into an iron sword, on the server too, taking 5 ears; the list then has nothing left
    // to cast, and the close button closes the screen. The necklace is then decomposed into
    // essence, and the essence strengthens the iron sword.
    [Fact]
    public void CastDecomposeStrengthen()
    {
        using (PlayerGame game = new PlayerGame("forging-test-"))
        {
            game.ToCity("Forger");
            GameRole mine = game.Role("Forger");
            game.Run("gm @makeitem 2001 1 0", "wait 10", "gm @setequiplevel 0 1", "wait 2", "gm @makeitem 4001 6 3", "wait 2", "gm @makeitem 2201 1 5");
            game.WaitFor(() => BagManager.Instance().bagCells[0] != null && BagManager.Instance().bagCells[0].Level == 1 && BagManager.Instance().bagCells[5] != null && BagManager.Instance().getItemAllNum(4001) == 6, "the made items");

            MainUI main = ComponentSingleton<MainUI>.Ins;
            game.Run("click " + PlayerPath.Of(main.m_accessor.GoldenCastleBtn), "wait 10");
            game.Run("click " + PlayerPath.Of(ComponentSingleton<GoldenCastleUI>.Ins.m_accessor.CastleFeteBtn));
            EquipCastUI cast = ComponentSingleton<EquipCastUI>.Ins;
            Assert.True(cast.IsShow);
            EquipCastAccessor ui = cast.m_accessor;
            Assert.Equal("+1", ui.fromLevelLabel.text);
            Assert.Equal("sword01", ui.fromIconSprite.spriteName);
            Assert.Equal("sword02", ui.toIconSprite.spriteName);
            Assert.Equal("5", ui.upNumLabel.text);
            Assert.Equal("6", ui.upOwnLabel.text);
            Assert.False(ui.downNumLabel.enabled);
            Assert.Equal("100", ui.costLabel.text);
            Assert.True(ui.upgradeButton.isEnabled);

            game.Run("click " + PlayerPath.Of(cast.GetWinObj()) + "/upgradeButton");
            game.WaitFor(() => BagManager.Instance().bagCells[0].Cfg.id == 2005, "the cast");
            Assert.Equal(1, BagManager.Instance().bagCells[3].Count);
            Assert.Equal(2005, mine.Bags[(int)BagType.Bag_Normal][0].itemType);
            Assert.Equal(1u, mine.Bags[(int)BagType.Bag_Normal][3].itemDurableOrNum);
            Assert.True(ui.noEquipUpgrade.activeSelf);

            game.Run("click " + PlayerPath.Of(cast.GetWinObj()) + "/CloseBtn");
            Assert.False(cast.IsShow);

            // The bag's decompose tab, a tap on the necklace's cell (quality 2, level 1: the tab
            // predicts 2 essence) and the decompose button break it into those 2 essence: the result
            // screen lists them, the necklace's cell empties and the essence fills the first
            // free cell, on the server too; the result's confirm button closes it.
            game.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuBag/m_rightTags/BagDecomposeTag");
            game.Run("click UI Root/MenuBag/m_bagTableEx/norbag_05", "wait 2");
            Assert.Equal("2", ComponentSingleton<BagUI>.Ins.m_accessor.m_DecomposeCount.text);
            game.Run("click UI Root/MenuBag/Decomposition");
            EquipDecomposeUI decompose = ComponentSingleton<EquipDecomposeUI>.Ins;
            game.WaitFor(() => decompose.IsShow, "the decomposition");
            UIVisitor got = decompose.m_accessor.m_TableEx.GetComponentsInChildren<UIVisitor>()[0];
            Assert.Equal("2", got.labels[0].text);
            Assert.Equal("essence", got.sprites[1].spriteName);
            Assert.Null(BagManager.Instance().bagCells[5]);
            Assert.Equal(130u, BagManager.Instance().bagCells[1].Cfg.id);
            Assert.Equal(2, BagManager.Instance().bagCells[1].Count);
            Assert.Null(mine.Bags[(int)BagType.Bag_Normal][5]);
            Assert.Equal(2u, mine.Bags[(int)BagType.Bag_Normal][1].itemDurableOrNum);
            game.Run("click " + PlayerPath.Of(decompose.GetWinObj()) + "/BtnConfirm");
            Assert.False(decompose.IsShow);

            // The forging menu's strengthen page: the iron sword (+1) is chosen, with its next
            // level, the essence it costs against the 2 owned and a 90-100% chance; the max button
            // takes the chance to 100% and the strengthen button raises it to +2, on the server
            // too, for one essence; the page then shows the next step against the essence left.
            game.Run("click UI Root/MenuCommon/m_ButtonEx/Common_04");
            StrengthenUI stren = ComponentSingleton<StrengthenUI>.Ins;
            Assert.True(stren.IsShow);
            Assert.Equal(2005u, stren.CurSelectionItem_Left.Cfg.id);
            Assert.Equal("[FFECB4]2/1[-]", stren.m_accessor.m_Strengthen_soul_costLabel.text);
            game.Run("click " + PlayerPath.Of(stren.GetWinObj()) + "/StrenthenMaxBtn", "click " + PlayerPath.Of(stren.GetWinObj()) + "/StrengthenBtn");
            game.WaitFor(() => stren.CurSelectionItem_Left.Level == 2, "the strengthening");
            Assert.Same(BagManager.Instance().bagCells[0], stren.CurSelectionItem_Left);
            Assert.Equal(2, mine.Bags[(int)BagType.Bag_Normal][0].itemLev);
            Assert.Equal(1, BagManager.Instance().bagCells[1].Count);
            Assert.Equal(1u, mine.Bags[(int)BagType.Bag_Normal][1].itemDurableOrNum);
            game.WaitFor(() => stren.m_accessor.m_Strengthen_soul_costLabel.text == "[FFECB4]1/1[-]", "the next step");

            // The inlay page: the sword's locked second hole (the first tap shows the gem bag),
            // tapped with no puncher, shows the server's refusal; with one in the bag, it opens for
            // the puncher.
            string slot = PlayerPath.Of(stren.GetWinObj()) + "/m_Inlay_GemsTabelEx/GemSlot_1";
            game.Run("click " + PlayerPath.Of(stren.GetWinObj()) + "/m_buttonsEX/Forging_01", "wait 10", "click " + slot, "wait 10", "click " + slot);
            game.WaitFor(() => game.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Not enough punchers."), "the refusal");
            game.Run("gm @makeitem 1 2 0", "wait 10", "gm @makeitem 133 1 7", "wait 10", "click UI Root/MenuItemPopup/CloseBtn", "click " + slot);
            game.WaitFor(() => !PlayerHost.Find(slot).GetComponent<StrengthenGemSlot>().m_lockSprite.enabled, "the hole opened");
            Assert.Equal(0, BagManager.Instance().getItemTotalNum(133));

            // A ruby dragged onto it is still there after a new login (the item record carries the
            // opened hole and its gem); tapped, it comes out onto the ruby left in its cell.
            game.Run("drag UI Root/MenuStrengthen/m_leftEquipmentsController/m_GemBagTableEX/0 " + slot);
            game.WaitFor(() => BagManager.Instance().gemCells[0].Count == 1, "the inlay");
            game.Run("click UI Root/MenuCommon/BackIconBtn", "wait 30");
            game.EnterAgain();
            game.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null, "the city");
            game.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 10", "click UI Root/MenuCommon/m_ButtonEx/Common_04", "click UI Root/MenuStrengthen/m_buttonsEX/Forging_01", "wait 10");
            StrengthenGemSlot hole = PlayerHost.Find(slot).GetComponent<StrengthenGemSlot>();
            Assert.True(hole.IsUnLocked);
            Assert.Equal(1u, hole.RealItem.Cfg.id);
            game.Run("click " + slot, "wait 10", "click " + slot);
            game.WaitFor(() => BagManager.Instance().gemCells[0].Count == 2, "the ruby taken out");
            Assert.Null(BagManager.Instance().gemCells[1]);

            // A tapped ruby goes into the first hole; a fine ruby tapped then takes its place there,
            // the ruby going back to its cell.
            game.Run("gm @makeitem 9 1 1", "wait 10", "click UI Root/MenuStrengthen/m_leftEquipmentsController/m_GemBagTableEX/0");
            game.WaitFor(() => BagManager.Instance().gemCells[0].Count == 1 && BagManager.Instance().gemCells[1] != null, "the ruby in the first hole");
            game.Run("click UI Root/MenuStrengthen/m_leftEquipmentsController/m_GemBagTableEX/1");
            // The bag's moves come before the inlay's answer, which sets the hole.
            Func<StrengthenGemSlot> first = () => PlayerHost.Find(PlayerPath.Of(stren.GetWinObj()) + "/m_Inlay_GemsTabelEx/GemSlot_0").GetComponent<StrengthenGemSlot>();
            game.WaitFor(() => BagManager.Instance().gemCells[0].Count == 2 && BagManager.Instance().gemCells[1] == null && first().RealItem.Cfg.id != 1u, "the ruby replaced");
            Assert.Equal(9u, first().RealItem.Cfg.id);

            // Set again, the sword decomposed from the bag's decompose tab: its ruby comes back.
            game.Run("drag UI Root/MenuStrengthen/m_leftEquipmentsController/m_GemBagTableEX/0 " + slot);
            game.WaitFor(() => BagManager.Instance().gemCells[0].Count == 1, "the ruby set");
            game.Run("click UI Root/MenuCommon/m_ButtonEx/Common_00", "wait 10", "click UI Root/MenuBag/m_rightTags/BagDecomposeTag", "click UI Root/MenuBag/m_bagTableEx/norbag_00", "wait 2", "click UI Root/MenuBag/Decomposition");
            game.WaitFor(() => BagManager.Instance().bagCells[0] == null && BagManager.Instance().gemCells[0].Count == 2, "the ruby back");
        }
    }
}
