// Stands in for what the game server gives a role and keeps of its growth: its experience, and
// the levels it reaches by the experience table (Exp_mobile: a level's experience to the next);
// its action points (WorldPar MAX_AP, one back every AssetProperty.ADDONE_AP_SPAN seconds up to
// it, spent by the levels that cost them); and the grants of a reward (a table's row, a made
// item): gold (65535), crystals (65534), knowledge (65533) and experience (65530) as the role's
// data events, items into their bag (gems into the gem bag) and one got-item notice for them;
// what the bag has no room for comes by mail. The handler files call these under World.Lock and
// send what they return. Requests: the action points bought today and a buy (the AddAP table's row
// of the day's next buy, within the VIP table's buys a day); the day's free action points (one
// pickup in each of the windows 9-10, 12-13, 18-19 and 21-22 local time, WorldPar 10-13 points
// each) and when the next can be taken; the global events running (none: the stand-in runs none).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

public static class RewardHandlers
{
    public const uint GoldItem = 65535, CrystalItem = 65534, KnowledgeItem = 65533, ExpItem = 65530;

    private static long s_nextItemUID = 5000000;
    private static List<Dictionary<string, string>> s_exp, s_items, s_equips;
    /// <summary>Action point buys today, by role (the stand-in's day never ends).</summary>
    private static readonly ConditionalWeakTable<GameRole, int[]> s_apBuys = new ConditionalWeakTable<GameRole, int[]>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetAddActionPointStatusReq.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                lock (c.World.Lock)
                {
                    c.Send(new GCGetAddActionPointStatusRes { alreadyUseNum = (uint)Bought(c.Role)[0] });
                }
            }
        };
        s.Handlers[CGAddActionPointByCrystal.wCmd] = OnBuyActionPoints;
        s.Handlers[CGGetAddSixtyActionPointTime.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                lock (c.World.Lock)
                {
                    c.Send(new GCGetAddSixtyActionPointTime { nextAddSixtyPointTime = (ulong)new DateTimeOffset(NextPickup(c.Role)).ToUnixTimeSeconds() });
                }
            }
        };
        s.Handlers[CGAddActionPointTiming.wCmd] = OnPickActionPoints;
        s.Handlers[CGMobileQueryGlobalEventReq.wCmd] = (c, m) => { };
    }

    // The hours the free action point windows open (an hour each) and their WorldPar amounts.
    private static readonly int[] s_pickupHours = { 9, 12, 18, 21 };
    private static readonly E_WORLD_PAR[] s_pickupPars = { (E_WORLD_PAR)10, (E_WORLD_PAR)11, (E_WORLD_PAR)12, (E_WORLD_PAR)13 };
    /// <summary>The start of the last window whose action points the role took.</summary>
    private static readonly ConditionalWeakTable<GameRole, DateTime[]> s_pickups = new ConditionalWeakTable<GameRole, DateTime[]>();

    /// <summary>The start of the first window, today or tomorrow, that is not over and not taken.</summary>
    private static DateTime NextPickup(GameRole role)
    {
        DateTime now = DateTime.Now;
        DateTime taken = s_pickups.GetValue(role, r => new DateTime[1])[0];
        for (int day = 0; day < 2; day++)
        {
            foreach (int hour in s_pickupHours)
            {
                DateTime start = now.Date.AddDays(day).AddHours(hour);
                if (now <= start.AddHours(1) && start != taken)
                {
                    return start;
                }
            }
        }
        return now.Date.AddDays(2).AddHours(s_pickupHours[0]);
    }

    /// <summary>The open window's points once: added to the role's action points.</summary>
    private static void OnPickActionPoints(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> sent = new List<MsgBase>();
        GCAddActionPointTiming rst = new GCAddActionPointTiming();
        lock (c.World.Lock)
        {
            DateTime now = DateTime.Now, start = NextPickup(c.Role);
            int window = Array.IndexOf(s_pickupHours, start.Hour);
            uint add = ShopHandlers.WorldPar(s_pickupPars[window]);
            if (start <= now && add > 0)
            {
                s_pickups.GetValue(c.Role, r => new DateTime[1])[0] = start;
                sent.Add(GiveActionPoints(c.Role, add));
                rst.isSuccess = true;
            }
        }
        sent.ForEach(c.Send);
        c.Send(rst);
    }

    private static int[] Bought(GameRole role)
    {
        return s_apBuys.GetValue(role, r => new int[1]);
    }

    /// <summary>The next buy of the day: its AddAP row's crystals for its points.</summary>
    private static void OnBuyActionPoints(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> sent = new List<MsgBase>();
        GCAddActionPointByCrystal rst = new GCAddActionPointByCrystal { result = 1 };
        lock (c.World.Lock)
        {
            int[] buys = Bought(c.Role);
            Dictionary<string, string> row = ShopHandlers.Table("AddAP_mobile").Find(r => r["times"] == (buys[0] + 1).ToString());
            GCObjEventMobile paid;
            if (row != null && buys[0] < ShopHandlers.Vip0(VipPlusConfig.Type.ActionPointTimes) && (paid = ShopHandlers.Pay(c.Role, false, uint.Parse(row["cost_crystal"]))) != null)
            {
                sent.Add(paid);
                sent.Add(GiveActionPoints(c.Role, uint.Parse(row["add_ap"])));
                buys[0]++;
                rst.result = 0;
            }
        }
        sent.ForEach(c.Send);
        c.Send(rst);
    }

    internal static uint MaxActionPoints()
    {
        return ShopHandlers.WorldPar(E_WORLD_PAR.MAX_AP);
    }

    /// <summary>The role's action points now, the points come back since ApSince counted in.</summary>
    internal static uint ActionPoints(GameRole role)
    {
        uint max = MaxActionPoints();
        long back = (long)(DateTime.UtcNow - role.ApSince).TotalSeconds / AssetProperty.ADDONE_AP_SPAN;
        if (role.ActionPoints >= max)
        {
            role.ApSince = DateTime.UtcNow;
        }
        else if (back > 0)
        {
            role.ActionPoints = (uint)Math.Min(max, role.ActionPoints + back);
            role.ApSince = role.ActionPoints >= max ? DateTime.UtcNow : role.ApSince.AddSeconds(back * AssetProperty.ADDONE_AP_SPAN);
        }
        return role.ActionPoints;
    }

    /// <summary>Gives add action points: the data event that tells the client.</summary>
    internal static GCObjEventMobile GiveActionPoints(GameRole role, uint add)
    {
        uint have = ActionPoints(role);
        role.ActionPoints += add;
        return new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_ACTIVEHOOD, chgVal = (int)add, originVal = have };
    }

    /// <summary>Takes cost action points: the data event that tells the client, or null when the
    /// role hasn't them.</summary>
    internal static GCObjEventMobile SpendActionPoints(GameRole role, uint cost)
    {
        uint have = ActionPoints(role);
        if (have < cost)
        {
            return null;
        }
        role.ActionPoints -= cost;
        return new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_ACTIVEHOOD, chgVal = -(int)cost, originVal = have };
    }

    /// <summary>The experience a level takes to the next (the experience table's row; 0 past it).</summary>
    internal static uint LevelExp(int level)
    {
        s_exp = s_exp ?? ShopHandlers.Table("Exp_mobile");
        Dictionary<string, string> row = s_exp.Find(r => r["Level"] == level.ToString());
        return row == null ? 0 : uint.Parse(row["Exp"]);
    }

    /// <summary>num experience: a data event for each part of it (at each level it completes the
    /// experience starts again at 0, told by a data event; the table's last level takes no more),
    /// then one level-up to the new level with the achievements and titles of the levels passed.</summary>
    internal static void AddExp(GameConnection c, uint num, List<MsgBase> sent)
    {
        GameRole role = c.Role;
        int from = role.Level;
        while (num > 0)
        {
            uint need = LevelExp(role.Level);
            if (need == 0 || LevelExp(role.Level + 1) == 0)
            {
                break;
            }
            uint part = Math.Min(num, need - Math.Min(need, role.Exp));
            sent.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_EXP, chgVal = (int)part, originVal = role.Exp });
            role.Exp += part;
            num -= part;
            if (role.Exp >= need)
            {
                sent.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_EXP, chgVal = -(int)role.Exp, originVal = role.Exp });
                role.Exp = 0;
                role.Level++;
            }
        }
        if (role.Level > from)
        {
            sent.Add(new GCPlayerLevelUp { playerID = c.Account.PlayerID, curLevel = (byte)role.Level });
            sent.AddRange(AchievementHandlers.Changes(role, AchievementHandlers.Level, from, role.Level));
            sent.AddRange(TitleHandlers.Earned(role));
        }
    }

    /// <summary>Grants the (item, number) pairs to the connection's role, items into cell slot of
    /// their bag where it is free (-1: the first free cell): what to send, in order (the bag popup of
    /// the bagged items only when popup is set).</summary>
    internal static List<MsgBase> Grant(GameConnection c, IEnumerable<KeyValuePair<uint, uint>> items, int slot = -1, bool popup = true)
    {
        List<MsgBase> sent = new List<MsgBase>();
        List<KeyValuePair<uint, uint>> bagged = new List<KeyValuePair<uint, uint>>(), left = new List<KeyValuePair<uint, uint>>();
        GameRole role = c.Role;
        foreach (KeyValuePair<uint, uint> it in items)
        {
            if (it.Key == 0 || it.Value == 0)
            {
                continue;
            }
            if (it.Key == GoldItem)
            {
                sent.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GOLD, chgVal = (int)it.Value, originVal = (uint)role.Gold });
                role.Gold += it.Value;
            }
            else if (it.Key == CrystalItem)
            {
                sent.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_BLUECRYSTAL, chgVal = (int)it.Value, originVal = role.Crystal });
                role.Crystal += it.Value;
            }
            else if (it.Key == KnowledgeItem)
            {
                sent.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_SKILLPOINT, chgVal = (int)it.Value, originVal = role.Knowledge });
                role.Knowledge += it.Value;
            }
            else if (it.Key == ExpItem)
            {
                AddExp(c, it.Value, sent);
            }
            else
            {
                MsgBase given = Make(role, (ushort)it.Key, it.Value, slot);
                if (given == null)
                {
                    left.Add(it);
                    continue;
                }
                sent.Add(given);
                bagged.Add(it);
            }
        }
        if (popup && bagged.Count > 0)
        {
            GCGainItemDispNotiInBag noti = new GCGainItemDispNotiInBag();
            for (int i = 0; i < bagged.Count && i < noti.gainedItems.Length; i++)
            {
                noti.gainedItems[i].itemType = (ushort)bagged[i].Key;
                noti.gainedItems[i].itemNum = bagged[i].Value;
            }
            sent.Add(noti);
        }
        if (left.Count > 0)
        {
            sent.AddRange(MailHandlers.Post(role, left));
        }
        return sent;
    }

    /// <summary>Whether the bags have room for the items (onto their stacks or into free cells).</summary>
    internal static bool Fits(GameRole role, IEnumerable<KeyValuePair<uint, uint>> items)
    {
        Dictionary<int, int> cells = new Dictionary<int, int>();
        foreach (KeyValuePair<uint, uint> it in items)
        {
            if (it.Key == 0 || it.Value == 0 || it.Key == GoldItem || it.Key == CrystalItem || it.Key == KnowledgeItem || it.Key == ExpItem)
            {
                continue;
            }
            int bagType = BagOf((ushort)it.Key);
            List<ItemInMsg_CSharp> bag;
            role.Bags.TryGetValue(bagType, out bag);
            if (IsEquipment((ushort)it.Key) || bag == null || StackOf(bag, (ushort)it.Key, it.Value) < 0)
            {
                int size = SizeOf(role, bagType);
                int used = bag == null ? 0 : bag.Take(size).Count(x => x != null);
                cells[bagType] = (cells.ContainsKey(bagType) ? cells[bagType] : 0) + 1;
                if (used + cells[bagType] > size)
                {
                    return false;
                }
            }
        }
        return true;
    }

    internal static List<MsgBase> Grant(GameConnection c, uint item, uint num)
    {
        return Grant(c, new[] { new KeyValuePair<uint, uint>(item, num) });
    }

    internal static bool IsEquipment(ushort itemType)
    {
        s_equips = s_equips ?? ShopHandlers.Table("equip_mobile");
        return s_equips.Exists(r => r["ID"] == itemType.ToString());
    }

    /// <summary>The bag an item goes to: gems to the gem bag, elements (a signet's) to the element
    /// bag, the rest to the normal bag.</summary>
    internal static int BagOf(ushort itemType)
    {
        s_items = s_items ?? ShopHandlers.Table("item_mobile");
        Dictionary<string, string> row = s_items.Find(r => r["ID"] == itemType.ToString());
        return row != null && row["type"] == ((int)E_ITEM_TYPE.GEM).ToString() ? (int)BagType.Bag_Ruby
            : row != null && row["type"] == ((int)E_ITEM_TYPE.ELECOMS).ToString() ? (int)BagType.Bag_Element : (int)BagType.Bag_Normal;
    }

    /// <summary>The cells of the role's bag of that type.</summary>
    private static int SizeOf(GameRole role, int bagType)
    {
        return bagType == (int)BagType.Bag_Normal ? (int)role.UnlockedGrids : bagType == (int)BagType.Bag_Element ? BagManager.ELEMENT_NUM : BagManager.GEM_NUM;
    }

    /// <summary>The cell of the bag whose stack of the item takes num more (a stack holds up to the
    /// item table's max_superposition), or -1.</summary>
    private static int StackOf(List<ItemInMsg_CSharp> bag, ushort itemType, uint num)
    {
        uint cap = Cap(itemType);
        return bag.FindIndex(x => x != null && x.itemType == itemType && x.itemDurableOrNum + num <= cap);
    }

    /// <summary>The most of the item a cell holds: the item table's max_superposition (0 for an
    /// item not in it).</summary>
    internal static uint Cap(ushort itemType)
    {
        s_items = s_items ?? ShopHandlers.Table("item_mobile");
        Dictionary<string, string> row = s_items.Find(r => r["ID"] == itemType.ToString());
        return row == null ? 0 : uint.Parse(row["max_superposition"]);
    }

    /// <summary>Puts num of the item into its bag: onto a stack of it with room, else into cell slot
    /// when it is free (-1: the first free cell); a piece of equipment is a new item with its table's
    /// durability. The message that brings it to the client (an item come into the bag from outside),
    /// or null when the bag has no room or there is no such item.</summary>
    internal static GCMoveItemResponse Make(GameRole role, ushort itemType, uint num, int slot)
    {
        s_items = s_items ?? ShopHandlers.Table("item_mobile");
        Dictionary<string, string> equip = IsEquipment(itemType) ? s_equips.Find(r => r["ID"] == itemType.ToString()) : null;
        if (equip == null && s_items.Find(r => r["ID"] == itemType.ToString()) == null)
        {
            return null;
        }
        int bagType = BagOf(itemType);
        int size = SizeOf(role, bagType);
        List<ItemInMsg_CSharp> bag;
        if (!role.Bags.TryGetValue(bagType, out bag))
        {
            role.Bags[bagType] = bag = new List<ItemInMsg_CSharp>();
        }
        int at = equip == null ? StackOf(bag, itemType, num) : -1;
        if (at < 0)
        {
            int free = bag.IndexOf(null);
            at = slot >= 0 && slot < size && (slot >= bag.Count || bag[slot] == null) ? slot : free >= 0 ? free : bag.Count;
        }
        if (at >= size)
        {
            return null;
        }
        while (bag.Count <= at)
        {
            bag.Add(null);
        }
        ItemInMsg_CSharp item = bag[at];
        if (item == null)
        {
            bag[at] = item = new ItemInMsg_CSharp { itemUID = (ulong)Interlocked.Increment(ref s_nextItemUID), itemType = itemType };
            item.itemDurableOrNum = equip == null ? 0 : uint.Parse(equip["durability"]);
        }
        if (equip == null)
        {
            item.itemDurableOrNum += num;
        }
        return new GCMoveItemResponse
        {
            response = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, bagType = bagType,
            rgnSrc = (int)E_ITEMOP_REGION_CSharp.OUTER, itemSrc = new ItemInMsg_CSharp { itemUID = item.itemUID, itemType = itemType, itemDurableOrNum = num },
            rgnTgt = (int)E_ITEMOP_REGION_CSharp.BAG, slotTgt = (byte)at, itemTgt = item,
        };
    }
}
