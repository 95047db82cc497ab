using System.Linq;
using Xunit;

public class EquipTempleTests
{
    const string Gather = "UI Root/MenuEquipTemple/m_equipGatherRoot/EquipGather(Clone)";

    // A level 5 warrior (the GM console's LevelUp and item maker) carries a +5 knight
    // sword; the hero icon's frame and its temple button open the temple with the server's five
    // sets, each named after its level; the first room opens its set, the weapon hole offers the
    // removal and the sword, and picking the sword puts it in the set's weapon hole, on the server
    // too; the hole's removal entry takes it back into the bag. The set's other four pieces and
    // the sword, raised to +7, then complete it and choose its skill; an exercise pays the +7 row's
    // gold and jade (made by the item maker) and lights a star; the +7 strengthen box gives its reward.
    [Fact]
    public void TempleSetTakesAndGivesBackTheSword()
    {
        using (PlayerGame g = new PlayerGame("temple-test-"))
        {
            g.ToCity("Templar");
            g.Run("gm LevelUp(5)", "wait 5", "gm @makeitem 2006 1 0");
            g.WaitFor(() => BagManager.Instance().bagCells[0] != null, "the sword");
            g.Run("gm @setequiplevel 0 5", "wait 10");
            g.Run("gm @makeitem 2102 1 1", "wait 5", "gm @makeitem 2103 1 2", "wait 5", "gm @makeitem 2104 1 3", "wait 5", "gm @makeitem 2105 1 4", "wait 5", "gm @makeitem 12010 30 5");
            g.WaitFor(() => BagManager.Instance().bagCells[5] != null, "the armour and jade");
            g.Run("gm @setequiplevel 1 7", "wait 5", "gm @setequiplevel 2 7", "wait 5", "gm @setequiplevel 3 7", "wait 5", "gm @setequiplevel 4 7", "wait 10");
            g.Run("click UI Root/MenuItemPopup/CloseBtn", "click UI Root/MenuMainUI/HeroIconBtn", "wait 30", "click UI Root/MenuCommon/m_ButtonEx/Common_06");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuEquipTemple/m_roomEx/TempleRoom_00/labels0: Lv 5 "), "the temple's rooms");
            Assert.Equal(5, EquipTempleManager.Instance().TemplateDataList.Length);

            // The room opens its set; the weapon hole (third) offers the removal and the sword.
            g.Run("click UI Root/MenuEquipTemple/m_roomEx/TempleRoom_00", "wait 10");
            Assert.Contains(Gather + "/m_lblTopRoomInfo: Lv 5 ", g.Show());
            g.Run("click " + Gather + "/m_equipHoleEx/EquipTempleVisitor2", "wait 10");
            string picks = g.Show();
            Assert.Contains(Gather + "/m_selectEx/m_itemPrototype[1]/labels0: +5\n", picks);
            Assert.DoesNotContain("m_selectEx/m_itemPrototype[2]", picks);

            // Picking the (unbound) sword asks first, then moves it into the set's weapon hole.
            g.Run("click " + Gather + "/m_selectEx/m_itemPrototype[1]", "wait 2");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: The equipment will become bound. Go on?", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_OkBtn");
            EquipTempleData set = EquipTempleManager.Instance().TemplateDataList[0];
            g.WaitFor(() => set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon] != null, "the sword in the set");
            g.Wait(5);
            Assert.Contains(Gather + "/m_equipHoleEx/EquipTempleVisitor2/labels0: +5\n", g.Show());
            Assert.Equal(2006u, set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon].Cfg.id);
            Assert.Null(BagManager.Instance().bagCells[0]);
            lock (g.Server.Game.World.Lock)
            {
                Assert.Equal(2006u, g.Role("Templar").Bags[EquipHandlers.TempleBag][(int)E_UI_ITEMS_EQUIP.Weapon].itemType);
                Assert.Null(g.Role("Templar").Bags[(int)BagType.Bag_Normal][0]);
            }

            // The removal pick takes it off into the first free bag cell.
            g.Run("click " + Gather + "/m_equipHoleEx/EquipTempleVisitor2", "wait 10", "click " + Gather + "/m_selectEx/m_itemPrototype[0]");
            g.WaitFor(() => set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon] == null, "the sword out of the set");
            Assert.Equal(2006u, BagManager.Instance().bagCells[0].Cfg.id);
            lock (g.Server.Game.World.Lock)
                Assert.Null(g.Role("Templar").Bags[EquipHandlers.TempleBag][(int)E_UI_ITEMS_EQUIP.Weapon]);

            // The knight's helm, mail, gauntlets and boots (+7, made with the sword) and the sword,
            // raised to +7, fill the five holes: the set is complete, at its lowest level +7.
            g.Run("gm @setequiplevel 0 7", "wait 10");
            for (int hole = 0; hole < 5; hole++)
            {
                g.Run("click " + Gather + "/m_equipHoleEx/EquipTempleVisitor" + hole, "wait 10", "click " + Gather + "/m_selectEx/m_itemPrototype[1]", "wait 2", "click UI Root/MenuMSGBox/m_OkBtn");
                g.WaitFor(() => set.arrEquip.Count(x => x != null) == hole + 1, "hole " + hole);
            }
            g.Wait(10);
            string full = g.Show();
            Assert.Contains(Gather + "/m_lowestLbl: +7\n", full);
            Assert.Contains(Gather + "/m_lblJadeCost: 30/10\n", full);
            Assert.Contains(Gather + "/m_lblGoldCost: 1K/1K\n", full);

            // Its skill is the only unlocked one in the skill list: the list's down arrow moves onto
            // a locked skill and the up arrow comes back, with no error.
            g.Run("click UI Root/MenuEquipTemple/m_skillDownArrow", "wait 10", "click UI Root/MenuEquipTemple/m_skillUpArrow", "wait 10");
            Assert.Null(UnityEngine.EngineLoop.LastException);

            // The exercise pays 1000 gold and 10 jade and lights the first star (5% return).
            g.Run("click " + Gather + "/m_modifyBtn");
            g.WaitFor(() => EquipTempleManager.Instance().TemplateDataList[0].stars == 1, "the star");
            g.Wait(10);
            string exercised = g.Show();
            Assert.Contains(Gather + "/m_lblJadeCost: 20/10\n", exercised);
            Assert.Contains(Gather + "/m_lblGoldCost: 0/1K\n", exercised);
            Assert.Contains(Gather + "/m_lbAttrReturnStar: 5%\n", exercised);

            // The open +7 box gives the row's reward, which the popup shows.
            g.Run("click " + Gather + "/m_strengthenInfoEx/EquipTempleVisitor0/buttons0");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuItemPopup/m_grid/Item00/labels0: [00FF00]Healing Potion[-]\n"), "the box's reward");

            // A second sword (+8) replaces the +7 in the weapon hole, and comes out again by the
            // removal: each sword keeps its own cell and level (equipment never stacks).
            g.Run("click UI Root/MenuItemPopup/CloseBtn", "gm @makeitem 2006 1 1");
            g.WaitFor(() => BagManager.Instance().bagCells[1] != null, "the second sword");
            g.Run("gm @setequiplevel 1 8", "wait 10");
            g.Run("click " + Gather + "/m_equipHoleEx/EquipTempleVisitor2", "wait 10", "click " + Gather + "/m_selectEx/m_itemPrototype[1]", "wait 2", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => BagManager.Instance().bagCells[1].itemMsgRef.itemLev == 7, "the +7 back in the bag");
            g.Run("click " + Gather + "/m_equipHoleEx/EquipTempleVisitor2", "wait 10", "click " + Gather + "/m_selectEx/m_itemPrototype[0]");
            g.WaitFor(() => set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon] == null, "the +8 out of the set");
            Assert.Contains(BagManager.Instance().bagCells, x => x != null && x.itemMsgRef.itemLev == 8);
        }
    }
}
