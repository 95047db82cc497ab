using UnityEngine;
using Xunit;

public class EquipTests
{
    const string Bag = "UI Root/MenuBag";
    const string Rapid = "UI Root/MenuMainUI/m_rapidEquipRoot/MenuRapidEquip";

    static UIItem Worn(E_UI_ITEMS_EQUIP slot) { return BagManager.Instance().equipCells[(int)slot]; }

    // The GM console's item maker gives the new warrior a short sword and leather armour;
    // the quick-equip panel offers the sword and wears it (after the bind prompt's OK), on the
    // server too, and offers the armour next, which its close button skips; the bag shows the
    // sword in its slot and the armour's use button wears it; the attribute button opens the
    // attribute screen; dragging the sword onto a bag cell takes it off (the attack shown drops)
    // and dragging it back onto its slot wears it again without the bind prompt (it is bound);
    // another class's staff is refused with the reason.
    [Fact]
    public void WearTakeOffQuickEquipAndAttributes()
    {
        using (PlayerGame g = new PlayerGame("equip-test-"))
        {
            g.ToCity("Wearer");
            g.Run("gm @makeitem 2001 1 0", "wait 5", "gm @makeitem 2101 1 1");
            g.WaitFor(() => BagManager.Instance().bagCells[1] != null, "the made items");
            g.WaitFor(() => g.Show().Contains(Rapid + "/m_lblName: ") && g.Show().Contains("Short Sword"), "the quick-equip panel");
            Assert.Contains(Rapid + "/m_lblPowerSpan: 20\n", g.Show());
            g.Run("click " + Rapid + "/BtnEquip", "wait 2", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => Worn(E_UI_ITEMS_EQUIP.Weapon) != null, "the worn sword");
            Assert.Equal(2001u, Worn(E_UI_ITEMS_EQUIP.Weapon).Cfg.id);
            Assert.Null(BagManager.Instance().bagCells[0]);
            lock (g.Server.Game.World.Lock)
                Assert.Equal(2001u, g.Role("Wearer").Bags[(int)BagType.EquipBlob][0].itemType);
            g.WaitFor(() => g.Show().Contains("Leather Armour"), "the armour offered");
            g.Run("click " + Rapid + "/BtnClose", "wait 2");
            Assert.DoesNotContain("screen " + Rapid, g.Show());

            // The bag: the worn sword is in its slot; the armour's use button wears it.
            g.Run("click UI Root/MenuMainUI/HeroIconBtn");
            g.WaitFor(() => g.Show().Contains("screen " + Bag), "the bag");
            GUIEquipmentSlot weapon = PlayerHost.Find(Bag + "/m_Equip/Weapon").GetComponent<GUIEquipmentSlot>();
            g.WaitFor(() => weapon.RealItem != null && weapon.RealItem.Cfg.id == 2001, "the sword in its slot");
            g.Run("click " + Bag + "/m_bagTableEx/norbag_01", "wait 10", "click " + Bag + "/UsePropsBtn", "wait 2", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => Worn(E_UI_ITEMS_EQUIP.Clothes) != null, "the worn armour");
            Assert.Equal(2101u, PlayerHost.Find(Bag + "/m_Equip/Clothes").GetComponent<GUIEquipmentSlot>().RealItem.Cfg.id);

            // The attribute button opens the attribute screen with the role's values.
            g.Run("click " + Bag + "/AttributeBtn", "wait 5");
            string attrs = g.Show();
            Assert.Contains("UI Root/MenuRoleAttributes/m_attributes0: 1\n", attrs);
            Assert.Contains("UI Root/MenuRoleAttributes/m_attributes1: 300\n", attrs);
            int attackWorn = Attack();
            g.Run("click UI Root/MenuRoleAttributes/CloseBtn", "wait 5");
            Assert.DoesNotContain("screen UI Root/MenuRoleAttributes", g.Show());

            // Dragging the sword onto a bag cell takes it off; the attack shown drops. Dragged
            // back onto its slot, it is worn again.
            g.Run("drag " + Bag + "/m_Equip/Weapon " + Bag + "/m_bagTableEx/norbag_05");
            g.WaitFor(() => Worn(E_UI_ITEMS_EQUIP.Weapon) == null && BagManager.Instance().bagCells[5] != null, "the sword in the bag");
            Assert.Equal(2001u, BagManager.Instance().bagCells[5].Cfg.id);
            lock (g.Server.Game.World.Lock)
                Assert.Null(g.Role("Wearer").Bags[(int)BagType.EquipBlob][0]);
            g.Run("click " + Bag + "/AttributeBtn", "wait 5");
            Assert.True(Attack() < attackWorn);
            // Worn once, the sword is bound: wearing it again asks nothing.
            g.Run("click UI Root/MenuRoleAttributes/CloseBtn", "drag " + Bag + "/m_bagTableEx/norbag_05 " + Bag + "/m_Equip/Weapon", "wait 2");
            Assert.DoesNotContain("screen UI Root/MenuMSGBox", g.Show());
            g.WaitFor(() => Worn(E_UI_ITEMS_EQUIP.Weapon) != null, "the sword worn again");
            Assert.Null(BagManager.Instance().bagCells[5]);

            // A magician's staff dragged onto the weapon slot is refused, and says why.
            g.Run("gm @makeitem 2002 1 6");
            g.WaitFor(() => BagManager.Instance().bagCells[6] != null, "the staff");
            g.Run("drag " + Bag + "/m_bagTableEx/norbag_06 " + Bag + "/m_Equip/Weapon", "wait 2");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Your class cannot use this item.", g.Show());
            Assert.Equal(2001u, Worn(E_UI_ITEMS_EQUIP.Weapon).Cfg.id);
        }
    }

    static int Attack()
    {
        return int.Parse(PlayerHost.Find("UI Root/MenuRoleAttributes/m_attributes3").GetComponent<UILabel>().text);
    }
}
