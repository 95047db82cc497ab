using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class EquipTempleTests
{
    // Job 11: a level 5 warrior carries a bound +5 knight sword; the temple menu opens
    // (GUIGlobalEventHandler.OpenEquipTempleMenu) with the server's five sets, each named after its level;
    // the first room opens its set, the weapon hole offers the sword, and picking it puts it in
    // the set, on the server too; the removal takes it back into the bag.
    [Fact]
    public void TempleSetTakesAndGivesBackTheSword()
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
                mine.Level = 5;
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 801, itemType = 2006, itemLev = 5, itemDurableOrNum = 100, itemFlags = 1 };
                mine.Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        try
        {
            Boot(server, "temple-test-");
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

            // The set panel's prefab holds five holes (head, clothes, weapon, gloves, shoes) and
            // seven strengthening rows: the blank placeholder prefab is given them.
            EquipGatherAccessor shape = ((GameObject)Resources.Load("GUIPrefabs/EquipGather")).GetComponent<EquipGatherAccessor>();
            EquipTempleVisitor[] holes = shape.m_equipHoleEx.GetComponentsInChildren<EquipTempleVisitor>();
            for (int i = 5; i < holes.Length; i++)
                UnityEngine.Object.DestroyImmediate(holes[i].gameObject);
            EquipTempleVisitor[] rows = shape.m_strengthenInfoEx.GetComponentsInChildren<EquipTempleVisitor>();
            for (int i = 7; i < rows.Length; i++)
                UnityEngine.Object.DestroyImmediate(rows[i].gameObject);

            GUIHelper.OpenAndRefreshMainUI(false);
            Frames(10);
            GUIGlobalEventHandler.Instance().OpenEquipTempleMenu();
            Frames(30);
            EquipTempleUI temple = ComponentSingleton<EquipTempleUI>.Ins;
            Assert.True(temple.IsShow);
            EquipGatherAccessor gather = temple.m_accessor.m_equipGatherRoot.GetComponentInChildren<EquipGatherAccessor>();
            EquipTempleVisitor room = Array.Find(temple.m_accessor.m_roomEx.GetComponentsInChildren<EquipTempleVisitor>(), v => v.indexStr == "TempleRoom_" && v.Index == 0);
            Assert.StartsWith("Lv 5 ", room.labels[0].text);
            Assert.Equal(5, EquipTempleManager.Instance().TemplateDataList.Length);

            // The room opens its set; the weapon hole (third) offers the removal and the sword.
            UIEventListener.Get(room.gameObject).onClick(room.gameObject);
            EquipTempleVisitor weaponHole = gather.m_equipHoleEx.GetComponentsInChildren<EquipTempleVisitor>()[2];
            UIEventListener.Get(weaponHole.gameObject).onClick(weaponHole.gameObject);
            EquipTempleVisitor[] picks = Array.FindAll(gather.m_selectEx.GetComponentsInChildren<EquipTempleVisitor>(), v => v.EquipHoleIndex == 2);
            Assert.Equal(2, picks.Length);
            EquipTempleVisitor sword = Array.Find(picks, v => v.Index == 1);
            Assert.Equal("+5", sword.labels[0].text);

            // Picking the sword (bound, so no prompt) moves it into the set's weapon cell.
            UIEventListener.Get(sword.gameObject).onClick(sword.gameObject);
            EquipTempleData set = EquipTempleManager.Instance().TemplateDataList[0];
            FramesUntil(() => set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon] != null);
            Assert.Equal(2006u, set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon].Cfg.id);
            Assert.Null(BagManager.Instance().bagCells[0]);
            Assert.Equal(801ul, mine.Bags[EquipHandlers.TempleBag][(int)E_UI_ITEMS_EQUIP.Weapon].itemUID);
            Assert.Null(mine.Bags[(int)BagType.Bag_Normal][0]);

            // The removal pick takes it off into the first free bag cell.
            GUIGlobalEventHandler.Instance().EquipGatherUnEquipReq(set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon]);
            FramesUntil(() => set.arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon] == null);
            Assert.Equal(2006u, BagManager.Instance().bagCells[0].Cfg.id);
            Assert.Equal(801ul, mine.Bags[(int)BagType.Bag_Normal][0].itemUID);
            Assert.Null(mine.Bags[EquipHandlers.TempleBag][(int)E_UI_ITEMS_EQUIP.Weapon]);
        }
        finally
        {
            server.Stop();
        }
    }
}
