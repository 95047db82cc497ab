// Stands in for the game server's equipment logic: another role's details and worn
// equipment for the look-up screen, strengthening (the EquipLevelup table), casting (the EquipCast
// table), decomposing into essence (the EquipDecompose table), setting gems into the holes of the
// EquipHole table and taking them out, compositing gems (the StoneComposite table), rerolling (the
// EquipBaptize table), the tables' gold paid, the equipment temple's sets (their skill choice,
// exercise and strengthen boxes by the Gather table), the strengthen rewards
// of the day (ForgingEquipReward: once each, when all five worn weapon and armour pieces are at
// its grade),
// each answered with the game's own reply message built from the request and the roles GameWorld
// keeps. Wearing and taking off, also into and out of the temple, go through BagHandlers' move.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class EquipHandlers
{
    /// <summary>GameRole.Bags key of the temple's cells: set * 5 + hole (EquipTempleManager).</summary>
    public const int TempleBag = 100;
    const int TempleHoles = 5;
    /// <summary>Unique ids of the items these handlers make.</summary>
    static long s_nextItemUID = 900000;

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetFriendDetailInfoReq.wCmd] = OnRoleDetail;
        s.Handlers[CGItemCastReq.wCmd] = OnCast;
        s.Handlers[CGItemDecomposeReq.wCmd] = OnDecompose;
        s.Handlers[CGItemUpReq.wCmd] = OnStrengthen;
        s.Handlers[CGMobileEquipGatherBaseInfoReq.wCmd] = OnTempleInfo;
        s.Handlers[CGItemStoneOperateReq.wCmd] = OnStoneOperate;
        s.Handlers[CGItemBaptizeReq.wCmd] = OnBaptize;
        s.Handlers[CGItemStoneCompositeReq.wCmd] = OnStoneComposite;
        s.Handlers[CGMobilePickItemUpRewardReq.wCmd] = OnPickStrengthReward;
        s.Handlers[CGMobileEquipGatherSelectSkillReq.wCmd] = OnTempleSkill;
        s.Handlers[CGMobileEquipGatherExerciseReq.wCmd] = OnTempleExercise;
        s.Handlers[CGMobileEquipGatherPickRewardReq.wCmd] = OnTemplePickReward;
    }

    /// <summary>The temple's state by role: the chosen set (255: none) and skill, each set's data.</summary>
    private static readonly ConditionalWeakTable<GameRole, DBEquipGatherInfo> s_temples = new ConditionalWeakTable<GameRole, DBEquipGatherInfo>();

    private static DBEquipGatherInfo Temple(GameRole role)
    {
        return s_temples.GetValue(role, r => new DBEquipGatherInfo { selectSetIndex = 255 });
    }

    // The temple's refusal (EMobileEquipGatherRst names only 0, success).
    const int TempleRefused = 1;
    // The jade an exercise takes (EquipTempleUI.JADEID); the first level of the exercise's locks
    // and of the strengthen boxes (EquipTempleUI.m_arrPropertyLevel: 7 to 13).
    const ushort Jade = 12010;
    const int FirstBoxLevel = 7;
    // The stars an exercise lights, one each (EquipTempleUI: nine are full).
    const int MaxStars = 9;

    /// <summary>The set's strength level: its five holes' lowest level, 0 while one is empty.</summary>
    private static int SetLevel(GameRole role, int set)
    {
        List<ItemInMsg_CSharp> temple = Bag(role, TempleBag);
        int level = int.MaxValue;
        for (int j = 0; j < TempleHoles; j++)
        {
            int cell = set * TempleHoles + j;
            level = Math.Min(level, cell < temple.Count && temple[cell] != null ? temple[cell].itemLev : 0);
        }
        return level;
    }

    /// <summary>The Gather table's row of a set (server index) at a level, or null.</summary>
    private static Dictionary<string, string> GatherRow(int set, int level)
    {
        return Table("Gather_mobile").Find(r => r["setID"] == (set + 1).ToString() && r["equipLevel"] == level.ToString());
    }

    /// <summary>The skill chosen: one of a set's skills in the Gather table, or the default (set
    /// 255); the result names them back.</summary>
    private static void OnTempleSkill(GameConnection c, byte[] m)
    {
        CGMobileEquipGatherSelectSkillReq req = Read(new CGMobileEquipGatherSelectSkillReq(), m);
        GCMobileEquipGatherSelectSkillRst rst = new GCMobileEquipGatherSelectSkillRst { setIndex = req.setIndex, skillId = req.skillId, rst = TempleRefused };
        lock (c.World.Lock)
        {
            if (req.setIndex == 255 || Table("Gather_mobile").Exists(r => r["setID"] == (req.setIndex + 1).ToString() && r["skillId"] == req.skillId.ToString()))
            {
                DBEquipGatherInfo info = Temple(c.Role);
                info.selectSetIndex = req.setIndex;
                info.selectedSkillId = req.skillId;
                rst.rst = 0;
            }
        }
        c.Send(rst);
    }

    /// <summary>An exercise of a set at level 7 or more: the gold and jade of its level's row and of
    /// each locked level's row (level 7 + lock) are paid and the set gains a star (its first attribute
    /// word, up to 9); the payments, the result and the set's data.</summary>
    private static void OnTempleExercise(GameConnection c, byte[] m)
    {
        CGMobileEquipGatherExerciseReq req = Read(new CGMobileEquipGatherExerciseReq(), m);
        GCMobileEquipGatherExerciseRst rst = new GCMobileEquipGatherExerciseRst { setIndex = req.setIndex, rst = TempleRefused };
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            int level = SetLevel(c.Role, req.setIndex);
            Dictionary<string, string> row = GatherRow(req.setIndex, level);
            uint gold = 0, jade = 0;
            for (int i = 0; row != null && i < req.lockInfo.Length; i++)
            {
                Dictionary<string, string> locked = req.lockInfo[i] ? GatherRow(req.setIndex, FirstBoxLevel + i) : null;
                if (locked != null)
                {
                    gold += uint.Parse(locked["lockCostGold"]);
                    jade += uint.Parse(locked["lockOneCostJade"]);
                }
            }
            List<ItemInMsg_CSharp> bag = Bag(c.Role, (int)BagType.Bag_Normal);
            if (row != null && level >= FirstBoxLevel && req.setIndex < Temple(c.Role).gatherSet.Length && Temple(c.Role).gatherSet[req.setIndex].attrs[0] < MaxStars)
            {
                gold += uint.Parse(row["costGold"]);
                jade += uint.Parse(row["costJade"]);
                if (c.Role.Gold >= gold && Count(bag, Jade) >= jade)
                {
                    sent.Add(ShopHandlers.Pay(c.Role, true, gold));
                    List<GCBagRemoveItemRes> taken = new List<GCBagRemoveItemRes>();
                    TakeItems(c, Jade, jade, taken);
                    sent.AddRange(taken);
                    Temple(c.Role).gatherSet[req.setIndex].attrs[0]++;
                    rst.rst = 0;
                }
            }
            sent.Add(rst);
            if (rst.rst == 0)
            {
                sent.Add(new GCMobileEquipGatherDataChangeNtf { setIndex = req.setIndex, data = Temple(c.Role).gatherSet[req.setIndex] });
            }
        }
        sent.ForEach(c.Send);
    }

    /// <summary>A strengthen box (levels 7 to 13) of a set at that level, once: the Gather row's
    /// rewards are granted, then the result.</summary>
    private static void OnTemplePickReward(GameConnection c, byte[] m)
    {
        CGMobileEquipGatherPickRewardReq req = Read(new CGMobileEquipGatherPickRewardReq(), m);
        GCMobileEquipGatherPickRewardRst rst = new GCMobileEquipGatherPickRewardRst { setIndex = req.setIndex, level = req.level, rst = TempleRefused };
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Dictionary<string, string> row = GatherRow(req.setIndex, req.level);
            SingleEquipGatherData set = req.setIndex < Temple(c.Role).gatherSet.Length ? Temple(c.Role).gatherSet[req.setIndex] : null;
            int bit = 1 << (req.level - FirstBoxLevel);
            if (row != null && set != null && req.level >= FirstBoxLevel && SetLevel(c.Role, req.setIndex) >= req.level && (set.pickRewardFlags & bit) == 0)
            {
                set.pickRewardFlags |= (byte)bit;
                List<KeyValuePair<uint, uint>> items = new List<KeyValuePair<uint, uint>>();
                for (int i = 1; i <= 3; i++)
                {
                    items.Add(new KeyValuePair<uint, uint>(uint.Parse(row["reward" + i + "_type"]), uint.Parse(row["reward" + i + "_num"])));
                }
                sent.AddRange(RewardHandlers.Grant(c, items));
                rst.rst = 0;
            }
        }
        sent.Add(rst);
        sent.ForEach(c.Send);
    }

    /// <summary>The strengthen rewards taken, by role: bit i is the i-th row of the role's job.</summary>
    private static readonly ConditionalWeakTable<GameRole, uint[]> s_strengthRewards = new ConditionalWeakTable<GameRole, uint[]>();

    /// <summary>A ForgingEquipReward row of the role's job once, when the five worn weapon and
    /// armour cells (0-4) all hold pieces strengthened to its grade: its items are granted, then the
    /// rewards taken and the result go out.</summary>
    private static void OnPickStrengthReward(GameConnection c, byte[] m)
    {
        CGMobilePickItemUpRewardReq req = Read(new CGMobilePickItemUpRewardReq(), m);
        GCMobilePickItemUpRewardRst rst = new GCMobilePickItemUpRewardRst { rewardId = req.rewardId, pickRst = 1 };
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            List<Dictionary<string, string>> rows = Table("ForgingEquipReward_mobile").FindAll(r => r["Job"] == c.Role.Job.ToString());
            int index = rows.FindIndex(r => r["ID"] == req.rewardId.ToString());
            List<ItemInMsg_CSharp> worn = Bag(c.Role, (int)BagType.EquipBlob);
            int minLevel = int.MaxValue;
            for (int i = 0; i <= (int)E_UI_ITEMS_EQUIP.Shoes; i++)
            {
                minLevel = Math.Min(minLevel, i < worn.Count && worn[i] != null ? worn[i].itemLev : -1);
            }
            uint[] taken = s_strengthRewards.GetValue(c.Role, r => new uint[1]);
            if (index < 0 || minLevel < int.Parse(rows[index]["ForgingGrade"]))
            {
                rst.pickRst = 1;
            }
            else if ((taken[0] >> index & 1) != 0)
            {
                rst.pickRst = 2;
            }
            else
            {
                taken[0] |= 1u << index;
                List<KeyValuePair<uint, uint>> items = new List<KeyValuePair<uint, uint>>();
                for (int i = 1; i <= 3; i++)
                {
                    if (rows[index]["Item" + i + "ID"] != "0")
                    {
                        items.Add(new KeyValuePair<uint, uint>(uint.Parse(rows[index]["Item" + i + "ID"]), uint.Parse(rows[index]["Item" + i + "Num"])));
                    }
                }
                sent.AddRange(RewardHandlers.Grant(c, items));
                sent.Add(new GCMobileItemUpRewardInfo { pickFlags = taken[0] });
                rst.pickRst = 0;
            }
        }
        sent.ForEach(c.Send);
        c.Send(rst);
    }

    /// <summary>Composites the gem of the gem bag's cell into its StoneComposite row's higher gem,
    /// low_stone_num gems and the row's gold each time (a batch as often as the cell, the purse and
    /// the named cell's room below item_mobile's max_superposition allow), into the cell the client
    /// named (empty, or a stack of the higher gem): the low gem's cell with its new count and the
    /// gold paid go first, then the result with the higher gem.</summary>
    private static void OnStoneComposite(GameConnection c, byte[] m)
    {
        CGItemStoneCompositeReq req = Read(new CGItemStoneCompositeReq(), m);
        GCItemStoneCompositeRst rst = new GCItemStoneCompositeRst { region = (int)BagType.Bag_Ruby, slot = req.newHighLevelStoneslot, itemRst = (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_ITEM_NOT_EXIST };
        GCBagRemoveItemRes taken = null;
        GCObjEventMobile paid = null;
        List<Dictionary<string, string>> rows = Table("StoneComposite_mobile");
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> gems = Bag(c.Role, (int)BagType.Bag_Ruby);
            ItemInMsg_CSharp gem = req.slot < gems.Count ? gems[req.slot] : null;
            Dictionary<string, string> row = gem == null ? null : rows.Find(r => r["low_stone_id"] == gem.itemType.ToString());
            while (gems.Count <= req.newHighLevelStoneslot)
            {
                gems.Add(null);
            }
            ItemInMsg_CSharp high = gems[req.newHighLevelStoneslot];
            if (gem != null && row == null)
            {
                rst.itemRst = (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_CANNOT;
            }
            else if (row != null && high != null && high.itemType.ToString() != row["high_stone_id"])
            {
                rst.itemRst = (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_NO_FREE_SLOT;
            }
            else if (row != null && gem.itemDurableOrNum < uint.Parse(row["low_stone_num"]))
            {
                rst.itemRst = (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_NO_ENOUGH_LOW_STONE;
            }
            else if (row != null && c.Role.Gold < long.Parse(row["gold_fixed_cost"]))
            {
                rst.itemRst = (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_NO_ENOUGH_GOLD;
            }
            else if (row != null)
            {
                uint low = uint.Parse(row["low_stone_num"]), gold = uint.Parse(row["gold_fixed_cost"]);
                uint room = RewardHandlers.Cap(ushort.Parse(row["high_stone_id"])) - (high == null ? 0 : high.itemDurableOrNum);
                uint times = req.batchFlag ? (uint)Math.Min(Math.Min(gem.itemDurableOrNum / low, room), gold == 0 ? long.MaxValue : c.Role.Gold / gold) : 1;
                taken = BagHandlers.Take(c, (int)BagType.Bag_Ruby, req.slot, times * low);
                paid = ShopHandlers.Pay(c.Role, true, times * gold);
                if (high == null)
                {
                    gems[req.newHighLevelStoneslot] = high = new ItemInMsg_CSharp { itemUID = (ulong)System.Threading.Interlocked.Increment(ref s_nextItemUID), itemType = ushort.Parse(row["high_stone_id"]) };
                }
                high.itemDurableOrNum += times;
                rst.item = high;
                rst.itemRst = (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_SUCCEED;
            }
        }
        if (taken != null)
        {
            c.Send(taken);
            c.Send(paid);
        }
        c.Send(rst);
    }

    const ushort Puncher = 133; // StrengthenManager.PUNCHER_ID

    /// <summary>Opens a locked hole of the item (its EquipHole row: the first default_hole holes are
    /// open, maxHole in all; the record's itemHoleFlags marks the others opened), taking one puncher;
    /// sets the gem of the gem bag's cell stoneId into an open hole of the item (the record's
    /// itemStone; the hole's stone type is the gem's sub type), taking the gem and binding the item
    /// (a gem already in the hole goes back to the gem bag first, as a take-out's does);
    /// or takes the hole's gem out onto its stack in the gem bag, or its first free cell, as a grant
    /// does (sent as a pick-up; refused when the gem bag has no room). The returned gem's, the
    /// puncher's or the gem cell's new count goes before the result.</summary>
    private static void OnStoneOperate(GameConnection c, byte[] m)
    {
        CGItemStoneOperateReq req = Read(new CGItemStoneOperateReq(), m);
        GCItemStoneOperateRst rst = new GCItemStoneOperateRst { region = req.region, slot = req.slot, itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_CANNOT };
        MsgBase moved = null, back = null;
        List<Dictionary<string, string>> holes = Table("EquipHole_mobile");
        List<Dictionary<string, string>> items = Table("item_mobile");
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> cells = Bag(c.Role, req.region == (int)E_ITEMOP_REGION_CSharp.EQUIP ? (int)BagType.EquipBlob : (int)BagType.Bag_Normal);
            ItemInMsg_CSharp item = req.slot < cells.Count ? cells[req.slot] : null;
            Dictionary<string, string> row = item == null ? null : holes.Find(r => r["id"] == item.itemType.ToString());
            List<ItemInMsg_CSharp> gems = Bag(c.Role, (int)BagType.Bag_Ruby);
            bool open = row != null && (req.holeIdx < int.Parse(row["default_hole"]) || ((item.itemHoleFlags >> req.holeIdx) & 1) == 1);
            if (row != null && !open && req.opreateType == (int)ItemStoneOperateType.ITEM_STONE_OPERATE_HOLE && req.holeIdx < int.Parse(row["maxHole"]))
            {
                int puncher = BagHandlers.Cell(c.Role, Puncher);
                rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_NO_ENOUGH_HOLE_ITEM;
                if (puncher >= 0)
                {
                    moved = BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)puncher, 1);
                    item.itemHoleFlags |= (byte)(1 << req.holeIdx);
                    rst.item = item;
                    rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_SUCCEED;
                }
            }
            else if (!open)
            {
                rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_NO_HOLE;
            }
            else
            {
                ushort[] stones = item.itemStone;
                ItemInMsg_CSharp gem = req.stoneId < gems.Count ? gems[req.stoneId] : null;
                Dictionary<string, string> gemRow = gem == null ? null : items.Find(r => r["ID"] == gem.itemType.ToString());
                string holeType = row["holeStoneTypeList"].Split(';')[req.holeIdx];
                if (req.opreateType == (int)ItemStoneOperateType.ITEM_STONE_OPERATE_INLAY && gemRow == null)
                {
                    rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_NO_ENOUGH_STONE;
                }
                else if (req.opreateType == (int)ItemStoneOperateType.ITEM_STONE_OPERATE_INLAY && gemRow["sub_type"] == holeType)
                {
                    // With no room in the gem bag for the gem the hole holds, the inlay is refused.
                    rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_DETACHED_STONE_TO_BAG_ERROR;
                    if (stones[req.holeIdx] == 0 || (back = RewardHandlers.Make(c.Role, stones[req.holeIdx], 1, -1)) != null)
                    {
                        stones[req.holeIdx] = gem.itemType;
                        item.itemFlags |= BagHandlers.Bound;
                        moved = BagHandlers.Take(c, (int)BagType.Bag_Ruby, req.stoneId, 1);
                        rst.item = item;
                        rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_SUCCEED;
                    }
                }
                else if (req.opreateType == (int)ItemStoneOperateType.ITEM_STONE_OPERATE_DETACH && stones[req.holeIdx] != 0)
                {
                    rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_DETACHED_STONE_TO_BAG_ERROR;
                    if ((moved = RewardHandlers.Make(c.Role, stones[req.holeIdx], 1, -1)) != null)
                    {
                        stones[req.holeIdx] = 0;
                        rst.item = item;
                        rst.itemRst = (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_SUCCEED;
                    }
                }
            }
        }
        if (back != null)
        {
            c.Send(back);
        }
        if (moved != null)
        {
            c.Send(moved);
        }
        c.Send(rst);
    }

    /// <summary>Rerolls the item for its EquipBaptize row (quality and equipment level), taking
    /// the row's essence (the cells it came from go first); the item record carries no attached
    /// attributes, so the item comes back as it was, bound.</summary>
    private static void OnBaptize(GameConnection c, byte[] m)
    {
        const uint Essence = 130; // BagManager.ID_STIVE
        CGItemBaptizeReq req = Read(new CGItemBaptizeReq(), m);
        GCItemBaptizeRst rst = new GCItemBaptizeRst { region = req.region, slot = req.slot, itemRst = (int)ItemBaptizeRst.ITEM_BAPTIZE_ITEM_NOT_EXIST };
        List<GCBagRemoveItemRes> taken = new List<GCBagRemoveItemRes>();
        GCObjEventMobile paid = null;
        List<Dictionary<string, string>> rows = Table("EquipBaptize_mobile");
        List<Dictionary<string, string>> equips = Table("equip_mobile");
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> cells = Bag(c.Role, req.region == (int)E_ITEMOP_REGION_CSharp.EQUIP ? (int)BagType.EquipBlob : (int)BagType.Bag_Normal);
            ItemInMsg_CSharp item = req.slot < cells.Count ? cells[req.slot] : null;
            Dictionary<string, string> equip = item == null ? null : equips.Find(r => r["ID"] == item.itemType.ToString());
            Dictionary<string, string> row = equip == null ? null : rows.Find(r => r["quality"] == equip["quality"] && r["level"] == equip["level_limit"]);
            if (item != null && row == null)
            {
                rst.itemRst = (int)ItemBaptizeRst.ITEM_BAPTIZE_CAN_NOT;
            }
            else if (row != null && Count(Bag(c.Role, (int)BagType.Bag_Normal), Essence) < uint.Parse(row["cost_stive"]))
            {
                rst.itemRst = (int)ItemBaptizeRst.ITEM_BAPTIZE_NO_ENOUGH_STIVE;
            }
            else if (row != null && c.Role.Gold < long.Parse(row["cost_gold"]))
            {
                rst.itemRst = (int)ItemBaptizeRst.ITEM_BAPTIZE_NO_ENOUGH_GOLD;
            }
            else if (row != null)
            {
                TakeItems(c, Essence, uint.Parse(row["cost_stive"]), taken);
                paid = ShopHandlers.Pay(c.Role, true, uint.Parse(row["cost_gold"]));
                item.itemFlags |= BagHandlers.Bound;
                rst.item = item;
                rst.itemRst = (int)ItemBaptizeRst.ITEM_BAPTIZE_SUCCEED;
            }
        }
        foreach (GCBagRemoveItemRes t in taken)
        {
            c.Send(t);
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    /// <summary>Strengthens the item in the cell by the EquipLevelup row of its quality, equipment
    /// level and level, for the row's essence (the cells it came from go first): it goes up with
    /// the chance the client chose (in 1/10000), else down to the row's fail level.</summary>
    private static void OnStrengthen(GameConnection c, byte[] m)
    {
        const uint Essence = 130; // BagManager.ID_STIVE
        CGItemUpReq req = Read(new CGItemUpReq(), m);
        GCItemUpRst rst = new GCItemUpRst { region = req.region, slot = req.slot, itemUpRst = (int)ItemUpRst.ITEM_UP_CAN_NOT };
        List<GCBagRemoveItemRes> taken = new List<GCBagRemoveItemRes>();
        GCObjEventMobile paid = null;
        List<Dictionary<string, string>> rows = Table("EquipLevelup_mobile");
        List<Dictionary<string, string>> equips = Table("equip_mobile");
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> cells = Bag(c.Role, req.region == (int)E_ITEMOP_REGION_CSharp.EQUIP ? (int)BagType.EquipBlob : (int)BagType.Bag_Normal);
            ItemInMsg_CSharp item = req.slot < cells.Count ? cells[req.slot] : null;
            Dictionary<string, string> equip = item == null ? null : equips.Find(r => r["ID"] == item.itemType.ToString());
            Dictionary<string, string> row = equip == null ? null : rows.Find(r => r["quality"] == equip["quality"] && r["equip_level"] == equip["level_limit"] && r["current_level"] == item.itemLev.ToString());
            if (equip != null && row == null)
            {
                rst.itemUpRst = (int)ItemUpRst.ITEM_UP_MAX_LEV;
            }
            else if (row != null && Count(Bag(c.Role, (int)BagType.Bag_Normal), Essence) < uint.Parse(row["soul_cost"]))
            {
                rst.itemUpRst = (int)ItemUpRst.ITEM_UP_NO_ENOUGH_SOUL;
            }
            else if (row != null && c.Role.Gold < long.Parse(row["gold_fixed_cost"]))
            {
                rst.itemUpRst = (int)ItemUpRst.ITEM_UP_NO_ENOUGH_GOLD;
            }
            else if (row != null)
            {
                TakeItems(c, Essence, uint.Parse(row["soul_cost"]), taken);
                paid = ShopHandlers.Pay(c.Role, true, uint.Parse(row["gold_fixed_cost"]));
                bool up = Random.Shared.Next(10000) < req.probAdd;
                item.itemLev = ushort.Parse(row[up ? "success_level" : "fail_level"]);
                rst.itemUpRst = (int)(up ? ItemUpRst.ITEM_UP_SUCCEED : ItemUpRst.ITEM_UP_FAIL);
                rst.item = item;
            }
        }
        foreach (GCBagRemoveItemRes t in taken)
        {
            c.Send(t);
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    /// <summary>Breaks the bag item in the cell into the essence the EquipDecompose table gives for
    /// its quality and level requirement (as BagManager's preview reads it): the cell empties, its
    /// gems go into the gem cells the client named, the essence joins the cell the client named
    /// within the unlocked cells (each sent as a pick-up into its bag), then the essence got and
    /// the result.</summary>
    private static void OnDecompose(GameConnection c, byte[] m)
    {
        const ushort Essence = 130; // BagManager.ID_STIVE
        CGItemDecomposeReq req = Read(new CGItemDecomposeReq(), m);
        GCItemDecomposeRst rst = new GCItemDecomposeRst { region = req.region, slot = req.slot, rst = (int)ItemDecomposeRst.ITEM_DECOMPOSE_ITEM_NOT_EXIST };
        GCBagRemoveItemRes removed = null;
        GCMoveItemResponse got = null;
        List<MsgBase> gems = null;
        uint num = 0;
        List<Dictionary<string, string>> rows = Table("EquipDecompose_mobile");
        List<Dictionary<string, string>> equips = Table("equip_mobile");
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag = Bag(c.Role, (int)BagType.Bag_Normal);
            ItemInMsg_CSharp item = req.region == (int)E_ITEMOP_REGION_CSharp.BAG && req.slot < bag.Count ? bag[req.slot] : null;
            Dictionary<string, string> equip = item == null ? null : equips.Find(r => r["ID"] == item.itemType.ToString());
            Dictionary<string, string> row = equip == null ? null : rows.Find(r => r["quality"] == equip["quality"] && r["level"] == equip["level_limit"]);
            if (item != null && row == null)
            {
                rst.rst = (int)ItemDecomposeRst.ITEM_DECOMPOSE_CAN_NOT;
            }
            else if (row != null && (req.stiveSlot >= c.Role.UnlockedGrids || (req.stiveSlot < bag.Count && bag[req.stiveSlot] != null && bag[req.stiveSlot].itemType != Essence)))
            {
                rst.rst = (int)ItemDecomposeRst.ITEM_DECOMPOSE_BAG_NO_ENOUGH_SPACE;
            }
            else if (row != null)
            {
                gems = BagHandlers.Gems(c.Role, item, req.detachStoneSlots);
                removed = BagHandlers.Take(c, (int)BagType.Bag_Normal, req.slot, uint.MaxValue);
                num = uint.Parse(row["num"]);
                while (bag.Count <= req.stiveSlot)
                {
                    bag.Add(null);
                }
                ItemInMsg_CSharp cell = bag[req.stiveSlot];
                if (cell == null)
                {
                    bag[req.stiveSlot] = cell = new ItemInMsg_CSharp { itemUID = (ulong)System.Threading.Interlocked.Increment(ref s_nextItemUID), itemType = Essence };
                }
                cell.itemDurableOrNum += num;
                got = new GCMoveItemResponse { response = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, bagType = (int)BagType.Bag_Normal, rgnSrc = (int)E_ITEMOP_REGION_CSharp.OUTER, rgnTgt = (int)E_ITEMOP_REGION_CSharp.BAG, slotTgt = req.stiveSlot, itemSrc = cell, itemTgt = cell };
                rst.rst = (int)ItemDecomposeRst.ITEM_DECOMPOSE_SUCCEED;
            }
        }
        if (removed != null)
        {
            c.Send(removed);
            gems.ForEach(c.Send);
            c.Send(got);
            c.Send(new GCMobileNewItemDecomposed { newItemType = Essence, newItemNum = num });
        }
        c.Send(rst);
    }

    /// <summary>The temple's sets (as many as the Gather table has), none chosen (255), all on one
    /// page; then each set's five holes from the role's temple cells.</summary>
    private static void OnTempleInfo(GameConnection c, byte[] m)
    {
        int sets = 0;
        foreach (Dictionary<string, string> row in Table("Gather_mobile"))
        {
            sets = Math.Max(sets, int.Parse(row["setID"]));
        }
        GCMobileEquipGatherBaseInfoRst info = new GCMobileEquipGatherBaseInfoRst { isEnd = true };
        List<GCMobileEquipGatherEquipInfoRst> holes = new List<GCMobileEquipGatherEquipInfoRst>();
        lock (c.World.Lock)
        {
            info.baseInfo = Temple(c.Role);
            List<ItemInMsg_CSharp> temple = Bag(c.Role, TempleBag);
            for (int i = 0; i < sets && i < info.baseInfo.gatherSet.Length; i++)
            {
                GCMobileEquipGatherEquipInfoRst set = new GCMobileEquipGatherEquipInfoRst { setIndex = (byte)i };
                for (int j = 0; j < set.equipList.Length; j++)
                {
                    int cell = i * TempleHoles + j;
                    set.equipList[j] = cell < temple.Count && temple[cell] != null ? temple[cell] : new ItemInMsg_CSharp();
                }
                holes.Add(set);
            }
        }
        c.Send(info);
        foreach (GCMobileEquipGatherEquipInfoRst set in holes)
        {
            c.Send(set);
        }
    }

    /// <summary>The rows of a table in src/Resources, each a column -> cell map.</summary>
    private static List<Dictionary<string, string>> Table(string name)
    {
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv"));
        string[] head = lines[0].Split(',');
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int j = 0; j < head.Length && j < cells.Length; j++)
            {
                row[head[j]] = cells[j];
            }
            rows.Add(row);
        }
        return rows;
    }

    private static List<ItemInMsg_CSharp> Bag(GameRole r, int bagType)
    {
        List<ItemInMsg_CSharp> bag;
        return r != null && r.Bags.TryGetValue(bagType, out bag) ? bag : new List<ItemInMsg_CSharp>();
    }

    private static long Count(List<ItemInMsg_CSharp> bag, uint itemType)
    {
        long n = 0;
        foreach (ItemInMsg_CSharp it in bag)
        {
            if (it != null && it.itemType == itemType)
            {
                n += it.itemDurableOrNum;
            }
        }
        return n;
    }

    /// <summary>Takes num of an item from the normal bag: the cells' new counts, to send.</summary>
    private static void TakeItems(GameConnection c, uint itemType, uint num, List<GCBagRemoveItemRes> taken)
    {
        List<ItemInMsg_CSharp> bag = Bag(c.Role, (int)BagType.Bag_Normal);
        for (int i = 0; i < bag.Count && num > 0; i++)
        {
            if (bag[i] != null && bag[i].itemType == itemType)
            {
                uint n = Math.Min(num, bag[i].itemDurableOrNum);
                num -= n;
                taken.Add(BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)i, n));
            }
        }
    }

    /// <summary>Casts the item in the cell into the table's new item, for the table's fragments
    /// (the fragments' cells with their new counts go first), when its level and the purse reach
    /// the row's.</summary>
    private static void OnCast(GameConnection c, byte[] m)
    {
        CGItemCastReq req = Read(new CGItemCastReq(), m);
        GCItemCastRst rst = new GCItemCastRst { region = req.region, slot = req.slot, itemRst = (int)ItemCastRst.ITEM_CAST_ITEM_NOT_EXIST };
        List<GCBagRemoveItemRes> taken = new List<GCBagRemoveItemRes>();
        GCObjEventMobile paid = null;
        List<Dictionary<string, string>> rows = Table("EquipCast_mobile");
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> cells = Bag(c.Role, req.region == (int)E_ITEMOP_REGION_CSharp.EQUIP ? (int)BagType.EquipBlob : (int)BagType.Bag_Normal);
            ItemInMsg_CSharp item = req.slot < cells.Count ? cells[req.slot] : null;
            Dictionary<string, string> row = item == null ? null : rows.Find(r => uint.Parse(r["ID"]) == item.itemType);
            List<ItemInMsg_CSharp> bag = Bag(c.Role, (int)BagType.Bag_Normal);
            if (row == null)
            {
                rst.itemRst = (int)ItemCastRst.ITEM_CAST_CANNOT;
            }
            else if (item.itemLev < uint.Parse(row["enchantlvl"]))
            {
                rst.itemRst = (int)ItemCastRst.ITEM_CAST_NO_ENOUGH_ITEM_LEVEL;
            }
            else if (Count(bag, uint.Parse(row["fragment1"])) < uint.Parse(row["num1"]))
            {
                rst.itemRst = (int)ItemCastRst.ITEM_CAST_NO_ENOUGH_ITEM1;
            }
            else if (uint.Parse(row["fragment2"]) != 0 && Count(bag, uint.Parse(row["fragment2"])) < uint.Parse(row["num2"]))
            {
                rst.itemRst = (int)ItemCastRst.ITEM_CAST_NO_ENOUGH_ITEM2;
            }
            else if (c.Role.Gold < long.Parse(row["goldnum"]))
            {
                rst.itemRst = (int)ItemCastRst.ITEM_CAST_NO_ENOUGH_GOLD;
            }
            else
            {
                TakeItems(c, uint.Parse(row["fragment1"]), uint.Parse(row["num1"]), taken);
                if (uint.Parse(row["fragment2"]) != 0)
                {
                    TakeItems(c, uint.Parse(row["fragment2"]), uint.Parse(row["num2"]), taken);
                }
                paid = ShopHandlers.Pay(c.Role, true, uint.Parse(row["goldnum"]));
                item.itemType = ushort.Parse(row["newID"]);
                rst.item = item;
                rst.itemRst = (int)ItemCastRst.ITEM_CAST_SUCCEED;
            }
        }
        foreach (GCBagRemoveItemRes t in taken)
        {
            c.Send(t);
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    private static GameRole FindRole(GameWorld world, ulong id)
    {
        foreach (GameAccount a in world.Accounts.Values)
        {
            GameRole r = a.Roles.Find(x => x.ID == id);
            if (r != null)
            {
                return r;
            }
        }
        return null;
    }

    /// <summary>The looked-up role's name, level, job and the 8 cells of its equipment bag.</summary>
    private static void OnRoleDetail(GameConnection c, byte[] m)
    {
        CGGetFriendDetailInfoReq req = Read(new CGGetFriendDetailInfoReq(), m);
        GCGetFriendDetailInfoRst rst = new GCGetFriendDetailInfoRst();
        lock (c.World.Lock)
        {
            GameRole r = FindRole(c.World, req.targetId);
            if (r == null)
            {
                return;
            }
            rst.remoteInfo = QualifyingHandlers.InfoOf(r);
        }
        c.Send(rst);
    }
}
