// Stands in for the game server's consignment sale: each role's shop of 8 shelves opens
// with the sale screen; items go on a shelf from the bag and come off it back to the bag; other
// players' shops are listed, shown and bought from, paid in crystals (GameRole.Crystal) that go to
// the seller (its client told by a data event). The shops live with the world; the bag changes
// are sent as the bag messages do.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class SaleHandlers
{
    /// <summary>Seconds an item stays on a shelf.</summary>
    public const uint ShelfSeconds = 24 * 3600;
    const int Success = 0;
    // Refusals by the client's sale and bag texts: nothing to take from the shelf or cell; no
    // name; no room in the bag; not crystals enough; an empty shelf to take an item off.
    const int Refused = 1008006, NameRefused = 1008002, BagFull = 1001003, NoCrystals = 1003003, ShelfEmpty = 1008016;

    public class Shop
    {
        public uint Id;
        /// <summary>The owner role's ID.</summary>
        public ulong Owner;
        public string Name;
        public ConsignmentShopDetailInfo Shelves = new ConsignmentShopDetailInfo();
        /// <summary>The durability of each shelf's piece of equipment (0: not equipment); on the
        /// shelf a piece counts 1, as the client counts it.</summary>
        public uint[] Durabilities = new uint[MsgType.CONSIGNMENT_GRID_MAX_NUM];
    }

    private static readonly ConditionalWeakTable<GameWorld, List<Shop>> ms_shops = new ConditionalWeakTable<GameWorld, List<Shop>>();

    /// <summary>The world's shops (under World.Lock).</summary>
    public static List<Shop> Shops(GameWorld w)
    {
        return ms_shops.GetOrCreateValue(w);
    }

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileOpenConsignmentReq.wCmd] = (c, m) => OnOpen(s, c);
        s.Handlers[CGMobileGetShopDetailInfoReq.wCmd] = OnDetail;
        s.Handlers[CGMobileModifyShopNameReq.wCmd] = OnRename;
        s.Handlers[CGMobileGetOtherShopListReq.wCmd] = (c, m) => SendOthers(c, Read(new CGMobileGetOtherShopListReq(), m).clientFlag);
        s.Handlers[CGMobileShopItemOnOffReq.wCmd] = (c, m) => OnOnOff(s, c, m);
        s.Handlers[CGMobileShopItemRestartReq.wCmd] = OnRestart;
        s.Handlers[CGMobileShopBuyItemReq.wCmd] = (c, m) => OnBuy(s, c, m);
    }

    private static Shop Own(GameConnection c)
    {
        List<Shop> shops = Shops(c.World);
        Shop shop = shops.Find(x => x.Owner == c.Role.ID);
        if (shop == null)
        {
            shop = new Shop { Id = (uint)shops.Count + 1, Owner = c.Role.ID, Name = c.Role.Name };
            shops.Add(shop);
        }
        return shop;
    }

    private static GCMobileGetShopDetailInfoRst Detail(Shop shop, bool single, bool isEnd)
    {
        return new GCMobileGetShopDetailInfoRst { success = true, nShopId = shop.Id, shopName = shop.Name, detailInfo = shop.Shelves, singleShop = single, isEnd = isEnd };
    }

    /// <summary>Opening the sale: the result, the role's own shop, then the other shops to buy from.</summary>
    private static void OnOpen(GameServerStub s, GameConnection c)
    {
        if (c.Role == null)
        {
            c.Send(new GCMobileOpenConsignmentRst { rst = Refused });
            return;
        }
        GCMobileGetShopDetailInfoRst own;
        lock (c.World.Lock)
        {
            own = Detail(Own(c), true, true);
        }
        c.Send(new GCMobileOpenConsignmentRst { rst = Success });
        c.Send(own);
        SendOthers(c, false);
    }

    /// <summary>One shop (singleShop), or each listed shop in turn, the last marked isEnd.</summary>
    private static void OnDetail(GameConnection c, byte[] m)
    {
        CGMobileGetShopDetailInfoReq req = Read(new CGMobileGetShopDetailInfoReq(), m);
        List<GCMobileGetShopDetailInfoRst> replies = new List<GCMobileGetShopDetailInfoRst>();
        lock (c.World.Lock)
        {
            List<Shop> shops = Shops(c.World);
            foreach (uint id in req.singleShop ? new uint[] { req.nShopId } : req.shopList)
            {
                Shop shop = shops.Find(x => x.Id == id);
                if (shop != null)
                {
                    replies.Add(Detail(shop, req.singleShop, false));
                }
            }
        }
        if (replies.Count == 0)
        {
            replies.Add(new GCMobileGetShopDetailInfoRst { nShopId = req.nShopId, shopName = string.Empty, singleShop = req.singleShop });
        }
        replies[replies.Count - 1].isEnd = true;
        foreach (GCMobileGetShopDetailInfoRst r in replies)
        {
            c.Send(r);
        }
    }

    private static void OnRename(GameConnection c, byte[] m)
    {
        CGMobileModifyShopNameReq req = Read(new CGMobileModifyShopNameReq(), m);
        int rst = NameRefused;
        lock (c.World.Lock)
        {
            if (c.Role != null && !string.IsNullOrWhiteSpace(req.newName))
            {
                Own(c).Name = req.newName;
                rst = Success;
            }
        }
        c.Send(new GCMobileModifyShopNameRst { rst = rst, newName = req.newName });
    }

    /// <summary>Up to 8 shops of other roles that have something on a shelf.</summary>
    private static void SendOthers(GameConnection c, bool clientFlag)
    {
        GCMobileGetOtherShopListRst rst = new GCMobileGetOtherShopListRst { clientFlag = clientFlag };
        lock (c.World.Lock)
        {
            int n = 0;
            foreach (Shop shop in Shops(c.World))
            {
                if (n < rst.shopList.Length && (c.Role == null || shop.Owner != c.Role.ID) && Array.Exists(shop.Shelves.items, it => it.itemType != 0 && it.itemDurableOrNum != 0))
                {
                    rst.shopList[n].shopId = shop.Id;
                    rst.shopList[n++].shopName = shop.Name;
                }
            }
        }
        c.Send(rst);
    }

    /// <summary>The role's bag of that type, as many cells long as the bag.</summary>
    private static List<ItemInMsg_CSharp> Bag(GameConnection c, int bagType)
    {
        List<ItemInMsg_CSharp> bag;
        if (!c.Role.Bags.TryGetValue(bagType, out bag))
        {
            c.Role.Bags[bagType] = bag = new List<ItemInMsg_CSharp>();
        }
        while (bag.Count < BagManager.BAG_NUM)
        {
            bag.Add(null);
        }
        return bag;
    }

    /// <summary>Puts the item in the cell (joining a stack of the same item there that has room for
    /// it; equipment never stacks), or in the first cell that takes it when slot is out of the bag
    /// or doesn't take it; false when nothing takes it.</summary>
    private static bool Give(List<ItemInMsg_CSharp> bag, int slot, ItemInMsg_CSharp item, uint unlocked)
    {
        Predicate<ItemInMsg_CSharp> joins = x => x != null && x.itemType == item.itemType && !RewardHandlers.IsEquipment(x.itemType) && x.itemDurableOrNum + item.itemDurableOrNum <= RewardHandlers.Cap(x.itemType);
        if (slot < 0 || slot >= unlocked || (bag[slot] != null && !joins(bag[slot])))
        {
            slot = bag.FindIndex(joins);
            if (slot < 0 || slot >= unlocked)
            {
                slot = bag.FindIndex(x => x == null);
            }
        }
        if (slot < 0 || slot >= unlocked)
        {
            return false;
        }
        if (bag[slot] != null)
        {
            bag[slot].itemDurableOrNum += item.itemDurableOrNum;
        }
        else
        {
            bag[slot] = item;
        }
        return true;
    }

    /// <summary>The bag anew (its mark and pages), as the client takes it after items came in.</summary>
    private static void SendBag(GameServerStub s, GameConnection c, int bagType)
    {
        s.Handlers[CGReceiveBagMark.wCmd](c, new CGReceiveBagMark { bagType = bagType }.GetBytes());
        s.Handlers[CGReceiveBagItemList.wCmd](c, new CGReceiveBagItemList { bagType = bagType, mark = 1 }.GetBytes());
    }

    private static ItemInMsg_CSharp Copy(ItemInMsg_CSharp it, uint num)
    {
        ItemInMsg_CSharp copy = it.Copy();
        copy.itemDurableOrNum = num;
        return copy;
    }

    /// <summary>num of the shelf's item as it goes to a bag: a piece of equipment with its
    /// durability.</summary>
    private static ItemInMsg_CSharp Piece(Shop shop, int idx, uint num)
    {
        return Copy(shop.Shelves.items[idx], shop.Durabilities[idx] != 0 ? shop.Durabilities[idx] : num);
    }

    /// <summary>On: itemCount of the bag cell (a piece of equipment whole, its itemDurableOrNum
    /// being its durability) goes to shelf shopIdx at the price, the cell's new count first. Off:
    /// the shelf's item goes to the bag cell the client chose (slot), the bag anew first.</summary>
    private static void OnOnOff(GameServerStub s, GameConnection c, byte[] m)
    {
        CGMobileShopItemOnOffReq req = Read(new CGMobileShopItemOnOffReq(), m);
        GCMobileShopItemOnOffRst rst = new GCMobileShopItemOnOffRst { rst = req.isOn ? Refused : ShelfEmpty, isOn = req.isOn, bagType = req.bagType, slot = req.slot, shopIdx = req.shopIdx };
        GCBagRemoveItemRes left = null;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.shopIdx < MsgType.CONSIGNMENT_GRID_MAX_NUM)
            {
                Shop shop = Own(c);
                ConsignmentShopDetailInfo shelves = shop.Shelves;
                List<ItemInMsg_CSharp> bag = Bag(c, req.bagType);
                ItemInMsg_CSharp item = req.slot < bag.Count ? bag[req.slot] : null;
                ItemInMsg_CSharp onShelf = shelves.items[req.shopIdx];
                if (req.isOn && item != null && onShelf.itemType == 0 && req.itemCount > 0 && req.itemCount <= item.itemDurableOrNum)
                {
                    bool equip = RewardHandlers.IsEquipment(item.itemType);
                    uint num = equip ? item.itemDurableOrNum : req.itemCount;
                    shelves.items[req.shopIdx] = Copy(item, equip ? 1 : num);
                    shop.Durabilities[req.shopIdx] = equip ? num : 0;
                    shelves.prices[req.shopIdx] = req.price;
                    shelves.leftTimes[req.shopIdx] = rst.leftTime = ShelfSeconds;
                    item.itemDurableOrNum -= num;
                    if (item.itemDurableOrNum == 0)
                    {
                        bag[req.slot] = null;
                    }
                    left = new GCBagRemoveItemRes { bagType = req.bagType, gridNum = req.slot, nErrorCode = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, equipItem = item };
                    rst.rst = Success;
                }
                else if (!req.isOn && onShelf.itemType != 0 && Give(bag, req.slot, Piece(shop, req.shopIdx, onShelf.itemDurableOrNum), c.Role.UnlockedGrids))
                {
                    shelves.items[req.shopIdx] = new ItemInMsg_CSharp();
                    shelves.prices[req.shopIdx] = shelves.leftTimes[req.shopIdx] = 0;
                    rst.rst = Success;
                }
                else if (!req.isOn && onShelf.itemType != 0)
                {
                    rst.rst = BagFull;
                }
            }
        }
        if (left != null)
        {
            c.Send(left);
        }
        else if (rst.rst == Success)
        {
            SendBag(s, c, req.bagType);
        }
        c.Send(rst);
    }

    /// <summary>An item whose time ran out goes up again at the new price.</summary>
    private static void OnRestart(GameConnection c, byte[] m)
    {
        CGMobileShopItemRestartReq req = Read(new CGMobileShopItemRestartReq(), m);
        GCMobileShopItemRestartRst rst = new GCMobileShopItemRestartRst { rst = Refused, itemIndex = req.itemIndex };
        lock (c.World.Lock)
        {
            ConsignmentShopDetailInfo shelves = c.Role == null ? null : Own(c).Shelves;
            if (shelves != null && req.itemIndex < shelves.items.Length && shelves.items[req.itemIndex].itemType != 0)
            {
                shelves.prices[req.itemIndex] = req.price;
                shelves.leftTimes[req.itemIndex] = rst.leftTime = ShelfSeconds;
                rst.rst = Success;
            }
        }
        c.Send(rst);
    }

    /// <summary>Buys itemNum of a shelf at its price: the buyer's crystals go to the seller, the
    /// items to the buyer's bag; the crystal change and the bag anew come before the result.</summary>
    private static void OnBuy(GameServerStub s, GameConnection c, byte[] m)
    {
        CGMobileShopBuyItemReq req = Read(new CGMobileShopBuyItemReq(), m);
        GCMobileShopBuyItemRst rst = new GCMobileShopBuyItemRst { rst = Refused, shopId = req.shopId, itemIndex = req.itemIndex, itemType = req.itemType, itemNum = req.itemNum, totalCrystal = req.totalCrystal };
        GCObjEventMobile paid = null, earned = null;
        GameConnection sellerConn = null;
        int bagType = (int)BagType.Bag_Normal;
        lock (c.World.Lock)
        {
            Shop shop = Shops(c.World).Find(x => x.Id == req.shopId);
            ItemInMsg_CSharp item = shop == null || req.itemIndex >= shop.Shelves.items.Length ? null : shop.Shelves.items[req.itemIndex];
            long cost = item == null ? 0 : (long)shop.Shelves.prices[req.itemIndex] * req.itemNum;
            bool sale = c.Role != null && item != null && shop.Owner != c.Role.ID && item.itemType == req.itemType && req.itemNum > 0
                && req.itemNum <= item.itemDurableOrNum && shop.Shelves.leftTimes[req.itemIndex] != 0 && cost == req.totalCrystal && cost <= c.Role.Crystal;
            if (sale && Give(Bag(c, bagType), -1, Piece(shop, req.itemIndex, req.itemNum), c.Role.UnlockedGrids))
            {
                paid = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_BLUECRYSTAL, chgVal = -(int)cost, originVal = c.Role.Crystal };
                c.Role.Crystal -= (uint)cost;
                foreach (GameAccount a in c.World.Accounts.Values)
                {
                    GameRole seller = a.Roles.Find(r => r.ID == shop.Owner);
                    if (seller != null)
                    {
                        earned = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_BLUECRYSTAL, chgVal = (int)cost, originVal = seller.Crystal };
                        seller.Crystal += (uint)cost;
                        sellerConn = ChatHandlers.Online(c.World).Find(x => x.Role == seller);
                    }
                }
                item.itemDurableOrNum -= req.itemNum;
                if (item.itemDurableOrNum == 0)
                {
                    shop.Shelves.items[req.itemIndex] = new ItemInMsg_CSharp();
                    shop.Shelves.prices[req.itemIndex] = shop.Shelves.leftTimes[req.itemIndex] = 0;
                }
                rst.itemNewNum = (ushort)item.itemDurableOrNum;
                rst.rst = Success;
            }
            else if (sale)
            {
                rst.rst = BagFull;
            }
            else if (c.Role != null && cost > c.Role.Crystal)
            {
                rst.rst = NoCrystals;
            }
        }
        if (paid != null)
        {
            c.Send(paid);
            SendBag(s, c, bagType);
        }
        c.Send(rst);
        if (sellerConn != null)
        {
            sellerConn.Send(earned);
        }
    }
}
