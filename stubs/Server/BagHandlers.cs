// Stands in for the game server's bag logic: moving, using, selling (removing, for the
// items' sell_price), sorting
// and unlocking cells of the role's bags kept in GameRole.Bags, each answered with the game's
// own reply message built from the request. The bag list itself is answered in GameHandlers.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameHandlers;

public static class BagHandlers
{
    const int Success = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS;
    const ushort BagPiece = 12012; // BagManager.ID_BAG_PIECE
    /// <summary>itemFlags bit 0: the item is bound to the role (UIItem.checkBind).</summary>
    internal const byte Bound = 1;

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMoveItemRequest.wCmd] = OnMove;
        s.Handlers[CGUseItemRequest.wCmd] = OnUse;
        s.Handlers[CGBagRemoveItemReq.wCmd] = OnRemove;
        s.Handlers[CGUnlockBagGrid.wCmd] = OnUnlock;
        s.Handlers[CGStartCleanBagReq.wCmd] = (c, m) => { };
        s.Handlers[CGCleanBag.wCmd] = OnCleanBag;
        s.Handlers[CGEndCleanBagReq.wCmd] = (c, m) => c.Send(new GCEndCleanBagRes { result = (int)RunItemErrorCode_CSharp.Clean_SUCCESS });
        // The server sends the role's guardian state (GuardianHandlers) as the role enters the world,
        // which the bag screen reads when it opens; the stand-in sends it with the normal bag's
        // mark, asked for at that moment (BagManager.init beside RegistGetDatasEvent).
        Action<GameConnection, byte[]> mark = s.Handlers[CGReceiveBagMark.wCmd];
        s.Handlers[CGReceiveBagMark.wCmd] = (c, m) =>
        {
            mark(c, m);
            if (c.Role != null && Read(new CGReceiveBagMark(), m).bagType == (int)BagType.Bag_Normal)
            {
                c.Send(GuardianHandlers.Info(c));
            }
        };
    }

    /// <summary>The grid of a bag, grown to hold the slot; null without a role.</summary>
    private static List<ItemInMsg_CSharp> Grid(GameConnection c, int bagType, int slot)
    {
        if (c.Role == null)
        {
            return null;
        }
        List<ItemInMsg_CSharp> bag;
        if (!c.Role.Bags.TryGetValue(bagType, out bag))
        {
            c.Role.Bags[bagType] = bag = new List<ItemInMsg_CSharp>();
        }
        while (bag.Count <= slot)
        {
            bag.Add(null);
        }
        return bag;
    }

    private static ItemInMsg_CSharp OrEmpty(ItemInMsg_CSharp item)
    {
        return item ?? new ItemInMsg_CSharp();
    }

    /// <summary>A drag between two cells (bag or worn equipment): a stack of the same item fills
    /// the target up to the item's cap and the rest stays in the source cell; a full stack on
    /// either side, and anything else (equipment too: it never stacks), swaps; an item worn becomes
    /// bound; a piece put into the temple gives its gems back to the gem bag (sent after the
    /// reply). itemSrc is the dragged item afterwards, itemTgt the other.</summary>
    private static void OnMove(GameConnection c, byte[] m)
    {
        CGMoveItemRequest req = Read(new CGMoveItemRequest(), m);
        int srcBag = req.rgnSrc == (int)E_ITEMOP_REGION_CSharp.EQUIP ? (int)BagType.EquipBlob : req.rgnSrc == (int)E_ITEMOP_REGION_CSharp.TEMPLE ? EquipHandlers.TempleBag : req.bagType;
        int tgtBag = req.rgnTgt == (int)E_ITEMOP_REGION_CSharp.EQUIP ? (int)BagType.EquipBlob : req.rgnTgt == (int)E_ITEMOP_REGION_CSharp.TEMPLE ? EquipHandlers.TempleBag : req.bagType;
        GCMoveItemResponse rst = new GCMoveItemResponse { bagType = req.bagType, rgnSrc = req.rgnSrc, slotSrc = req.slotSrc, rgnTgt = req.rgnTgt, slotTgt = req.slotTgt };
        List<MsgBase> gems = new List<MsgBase>();
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> from = Grid(c, srcBag, req.slotSrc), to = Grid(c, tgtBag, req.slotTgt);
            ItemInMsg_CSharp src = from == null ? null : from[req.slotSrc];
            if (src == null)
            {
                rst.response = (int)RunItemErrorCode_CSharp.TYPE_BAG_GRID_EMPTY;
            }
            else
            {
                ItemInMsg_CSharp tgt = to[req.slotTgt];
                uint cap = RewardHandlers.Cap(src.itemType);
                if (tgt != null && tgt != src && tgt.itemType == src.itemType && !RewardHandlers.IsEquipment(src.itemType) && srcBag != (int)BagType.EquipBlob && tgtBag != (int)BagType.EquipBlob
                    && src.itemDurableOrNum < cap && tgt.itemDurableOrNum < cap)
                {
                    uint num = Math.Min(src.itemDurableOrNum, cap - tgt.itemDurableOrNum);
                    tgt.itemDurableOrNum += num;
                    src.itemDurableOrNum -= num;
                    if (src.itemDurableOrNum == 0)
                    {
                        from[req.slotSrc] = null;
                    }
                }
                else
                {
                    from[req.slotSrc] = tgt;
                    to[req.slotTgt] = src;
                }
                if (tgtBag == (int)BagType.EquipBlob)
                {
                    src.itemFlags |= Bound;
                }
                if (tgtBag == EquipHandlers.TempleBag)
                {
                    gems = Gems(c.Role, src, null);
                }
                rst.response = Success;
                rst.itemSrc = src;
                rst.itemTgt = OrEmpty(tgt);
            }
        }
        c.Send(rst);
        gems.ForEach(c.Send);
    }

    /// <summary>Uses usedNum of the stack: the cell's new count, then the use result.</summary>
    private static void OnUse(GameConnection c, byte[] m)
    {
        CGUseItemRequest req = Read(new CGUseItemRequest(), m);
        GCBagRemoveItemRes left = Take(c, req.bagType, req.itemPosInBag, req.usedNum);
        c.Send(left);
        c.Send(new GCMobileUseItemRes { rst = left.nErrorCode });
    }

    /// <summary>Sells (removes) the whole stack in the cell: its table's sell_price for each of
    /// the stack (a piece of equipment is one), paid as gold after the removal; the gems set in
    /// it go back to the gem bag first.</summary>
    private static void OnRemove(GameConnection c, byte[] m)
    {
        CGBagRemoveItemReq req = Read(new CGBagRemoveItemReq(), m);
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag = Grid(c, req.bagType, (int)req.gridNum);
            ItemInMsg_CSharp item = bag == null ? null : bag[(int)req.gridNum];
            uint price = 0;
            if (item != null)
            {
                bool equip = RewardHandlers.IsEquipment(item.itemType);
                Dictionary<string, string> row = ShopHandlers.Table(equip ? "equip_mobile" : "item_mobile").Find(r => r["ID"] == item.itemType.ToString());
                price = row == null || row["sell_price"] == string.Empty ? 0 : uint.Parse(row["sell_price"]) * (equip ? 1 : item.itemDurableOrNum);
                sent.AddRange(Gems(c.Role, item, null));
            }
            sent.Add(Take(c, req.bagType, req.gridNum, uint.MaxValue));
            sent.AddRange(RewardHandlers.Grant(c, RewardHandlers.GoldItem, price));
        }
        sent.ForEach(c.Send);
    }

    /// <summary>Takes the item's gems off into the gem bag, each onto its stack or else into its
    /// cell in slots (the gems in the holes' order; null: the first free cell), as a grant does:
    /// the pick-ups that bring them. A gem with no room stays set.</summary>
    internal static List<MsgBase> Gems(GameRole role, ItemInMsg_CSharp item, byte[] slots)
    {
        List<MsgBase> sent = new List<MsgBase>();
        for (int i = 0, n = 0; i < item.itemStone.Length; i++)
        {
            if (item.itemStone[i] != 0)
            {
                MsgBase given = RewardHandlers.Make(role, item.itemStone[i], 1, slots != null && n < slots.Length ? slots[n] : -1);
                n++;
                if (given != null)
                {
                    sent.Add(given);
                    item.itemStone[i] = 0;
                }
            }
        }
        return sent;
    }

    /// <summary>The normal bag's cell holding the item, or -1.</summary>
    internal static int Cell(GameRole role, ushort item)
    {
        List<ItemInMsg_CSharp> bag;
        return role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) ? bag.FindIndex(x => x != null && x.itemType == item) : -1;
    }

    internal static GCBagRemoveItemRes Take(GameConnection c, int bagType, uint slot, uint num)
    {
        GCBagRemoveItemRes rst = new GCBagRemoveItemRes { bagType = bagType, gridNum = slot, nErrorCode = Success };
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag = Grid(c, bagType, (int)slot);
            ItemInMsg_CSharp item = bag == null ? null : bag[(int)slot];
            if (item == null)
            {
                rst.nErrorCode = (int)RunItemErrorCode_CSharp.TYPE_BAG_GRID_EMPTY;
                return rst;
            }
            item.itemDurableOrNum -= Math.Min(num, item.itemDurableOrNum);
            if (item.itemDurableOrNum == 0)
            {
                bag[(int)slot] = null;
            }
            rst.equipItem = item;
        }
        return rst;
    }

    /// <summary>Unlocks the normal bag up to the cell asked for, paid in bag pieces as the client
    /// counts them (BagManager.calcuUnlockMany: cell i costs 10 + i - 28): the cells the pieces
    /// came from with their new counts, then the result.</summary>
    private static void OnUnlock(GameConnection c, byte[] m)
    {
        CGUnlockBagGrid req = Read(new CGUnlockBagGrid(), m);
        int result = Success;
        List<GCBagRemoveItemRes> taken = new List<GCBagRemoveItemRes>();
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag = Grid(c, (int)BagType.Bag_Normal, 0);
            uint cost = 0;
            for (uint i = bag == null ? 0 : c.Role.UnlockedGrids; i <= req.gridPosition; i++)
            {
                cost += 10 + i - 28;
            }
            long pieces = bag == null ? 0 : bag.FindAll(it => it != null && it.itemType == BagPiece).Sum(it => (long)it.itemDurableOrNum);
            if (bag == null || req.gridPosition >= BagManager.BAG_NUM)
            {
                result = (int)RunItemErrorCode_CSharp.TYPE_BAD_REQ_PARAM;
            }
            else if (pieces < cost)
            {
                result = (int)RunItemErrorCode_CSharp.BAG_FRAGMENT_NOT_ENOUGH;
            }
            else
            {
                for (int i = 0; i < bag.Count && cost > 0; i++)
                {
                    if (bag[i] != null && bag[i].itemType == BagPiece)
                    {
                        uint n = Math.Min(cost, bag[i].itemDurableOrNum);
                        cost -= n;
                        taken.Add(Take(c, (int)BagType.Bag_Normal, (uint)i, n));
                    }
                }
                c.Role.UnlockedGrids = Math.Max(c.Role.UnlockedGrids, req.gridPosition + 1);
            }
        }
        foreach (GCBagRemoveItemRes t in taken)
        {
            c.Send(t);
        }
        c.Send(new GCUnlockBagGrid { result = result });
    }

    /// <summary>One window of the sorted bag: its items go to the cells from gridStartPosition on,
    /// and the cells past the last one empty.</summary>
    private static void OnCleanBag(GameConnection c, byte[] m)
    {
        CGCleanBag req = Read(new CGCleanBag(), m);
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag = Grid(c, req.bagType, (int)req.listEndPosition);
            if (bag != null)
            {
                for (uint i = req.gridStartPosition; i <= req.listEndPosition; i++)
                {
                    ItemInMsg_CSharp item = req.itemList[i - req.gridStartPosition];
                    bag[(int)i] = item != null && item.itemType != 0 ? item : null;
                }
                bag.RemoveRange((int)req.listEndPosition + 1, bag.Count - (int)req.listEndPosition - 1);
            }
        }
        c.Send(new GCCleanBag { result = (int)RunItemErrorCode_CSharp.Clean_SUCCESS });
    }
}
