using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class EquipTests
{
    // Job 9: the new warrior carries a short sword and leather armour; in the city the quick-equip
    // panel offers the sword and wears it, the bag screen shows it in its slot and wears the armour
    // with its use button, the attribute button opens the attribute screen, taking the sword off
    // puts it back in the bag, and looking up another role shows its worn equipment.
    [Fact]
    public void WearTakeOffQuickEquipAttributesAndRoleInfo()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        GameAccount otherAccount = server.Game.World.Login("equip-other");
        int rst;
        GameRole other = server.Game.World.CreateRole(otherAccount, "Other" + Guid.NewGuid().ToString("N").Substring(0, 4), (int)E_JOB_TYPE.WARRIOR, out rst);
        other.Level = 12;
        other.Bags[(int)BagType.EquipBlob] = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[8]);
        other.Bags[(int)BagType.EquipBlob][0] = new ItemInMsg_CSharp { itemUID = 900, itemType = 2001, itemDurableOrNum = 100 };
        GameRole mine = null;
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                mine = c.Account.Roles[c.Account.Roles.Count - 1];
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 601, itemType = 2001, itemDurableOrNum = 100 };
                bag[1] = new ItemInMsg_CSharp { itemUID = 602, itemType = 2101, itemDurableOrNum = 100 };
                mine.Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "equip-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("equip" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster mon in new List<Monster>(ActorManager.Instance().Monsters.Values))
                mon.SubtractHP(null, mon.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Equip" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            // Quick equip: the panel offers the sword; its button (after the bind prompt's OK)
            // wears it, on the server too, and the armour is offered next; its close button skips it.
            GUIHelper.OpenAndRefreshMainUI(false);
            RapidEquipUI rapid = ComponentSingleton<RapidEquipUI>.Ins;
            FramesUntil(() => rapid.IsShow && rapid.m_accessor.m_lblName.text.Contains("Short Sword"));
            Assert.Equal("20", rapid.m_accessor.m_lblPowerSpan.text);
            rapid.gameObject.SendMessage("BtnEquipOnClick", rapid.m_accessor.m_btnRapidEquip.gameObject);
            MSGBoxUI box = ComponentSingleton<MSGBoxUI>.Ins;
            Assert.True(box.IsShow);
            box.gameObject.SendMessage("OkOnClick", box.gameObject);
            FramesUntil(() => BagManager.Instance().equipCells[0] != null);
            Assert.Equal(2001u, BagManager.Instance().equipCells[0].Cfg.id);
            Assert.Null(BagManager.Instance().bagCells[0]);
            Assert.Equal(601ul, mine.Bags[(int)BagType.EquipBlob][0].itemUID);
            FramesUntil(() => rapid.IsShow && rapid.m_accessor.m_lblName.text.Contains("Leather Armour"));
            rapid.gameObject.SendMessage("BtnCloseOnClick", rapid.m_accessor.m_btnClose.gameObject);
            Assert.False(rapid.IsShow);

            // The bag screen: the worn sword is in its slot; the armour's use button wears it.
            GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            Frames(30);
            BagUI bagUI = ComponentSingleton<BagUI>.Ins;
            Assert.True(bagUI.IsShow);
            // The prefab's equipment slots carry their slot types from the editor; the blank
            // placeholder's are given them here, and the bag tab asks for the bag again.
            GUIEquipmentSlot[] slots = bagUI.m_accessor.m_Equip.GetComponentsInChildren<GUIEquipmentSlot>();
            for (int i = 0; i < slots.Length; i++)
                slots[i].m_EquipmentSlotType = i < 8 ? (E_UI_ITEMS_EQUIP)i : E_UI_ITEMS_EQUIP.None;
            GUIGlobalEventHandler.Instance().RequestBag(BagUI.E_Tag.Normal);
            Assert.Equal(2001u, bagUI.EquipmentField.GetItem(E_UI_ITEMS_EQUIP.Weapon).Cfg.id);
            bagUI.ItemClickEvent(BagManager.Instance().bagCells[1]);
            bagUI.UseBtnOnClick();
            Assert.True(box.IsShow);
            box.gameObject.SendMessage("OkOnClick", box.gameObject);
            FramesUntil(() => BagManager.Instance().equipCells[2] != null);
            Assert.Equal(2101u, bagUI.EquipmentField.GetItem(E_UI_ITEMS_EQUIP.Clothes).Cfg.id);
            Assert.Equal(602ul, mine.Bags[(int)BagType.EquipBlob][2].itemUID);

            // The attribute button opens the attribute screen with the role's values.
            bagUI.gameObject.SendMessage("AttributeBtnOnClick");
            Frames(5);
            RoleAttributeUI attrs = ComponentSingleton<RoleAttributeUI>.Ins;
            Assert.True(attrs.IsShow);
            Assert.Equal("1", attrs.m_accessor.m_attributes[0].text);
            Assert.Equal("100", attrs.m_accessor.m_attributes[1].text);
            int attackWorn = int.Parse(attrs.m_accessor.m_attributes[3].text);

            // Dragging the sword onto a bag cell takes it off; the attack shown drops; the
            // attribute screen's close button closes it.
            bagUI.NormalBag.GetSlot(5).Drop(bagUI.EquipmentField.GetEquipmentSlot(E_UI_ITEMS_EQUIP.Weapon));
            FramesUntil(() => BagManager.Instance().equipCells[0] == null);
            Assert.Equal(2001u, BagManager.Instance().bagCells[5].Cfg.id);
            Assert.Null(bagUI.EquipmentField.GetItem(E_UI_ITEMS_EQUIP.Weapon));
            Assert.Null(mine.Bags[(int)BagType.EquipBlob][0]);
            bagUI.gameObject.SendMessage("AttributeBtnOnClick");
            Frames(5);
            Assert.True(int.Parse(attrs.m_accessor.m_attributes[3].text) < attackWorn);
            attrs.gameObject.SendMessage("CloseBtnOnClick");
            Assert.False(attrs.IsShow);

            // Looking up another role shows its name, level and worn sword.
            GUIGlobalEventHandler.Instance().SetLookForEquip(other.ID);
            RoleInfoUI info = ComponentSingleton<RoleInfoUI>.Ins;
            FramesUntil(() => info.IsShow && info.m_accessor.FriendName.text == other.Name);
            Assert.Equal("LV.12", info.m_accessor.FriendLevel.text);
            Assert.Equal("sword01", info.m_accessor.m_equipments[0].sprites[0].spriteName);
            Assert.False(info.m_accessor.m_equipments[1].sprites[0].enabled);
            info.gameObject.SendMessage("RoleInfoCloseBtnOnClick");
            Assert.False(info.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
