// Stands in for the game server's shops: the item mall sells the goods of the mall table
// (itemMall_mobile) at their price in the role's crystals or gold; the golden hall's treasure boxes
// (the gold store) keep each role's draws left today and sell draws at the WorldPar prices. Money
// changes go out as the role's data events, bought or drawn goods as items coming into the bag.
// The exchanges of the exchange table (activity_Exchange_mobile) are open today and each may be
// done Count times a role: its items (or gold, 65535) out of the bag, its reward in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class ShopHandlers
{
    /// <summary>Draws a day of each treasure box (wood, silver, gold, mix).</summary>
    public const int BoxDraws = 10;
    const int BoxSuccess = 69000;
    const int BoxRefused = 69001;
    const int NoCrystals = 1010501, BagFull = 1001003;

    private static readonly ConditionalWeakTable<GameRole, int[]> ms_boxDraws = new ConditionalWeakTable<GameRole, int[]>();
    private static readonly ConditionalWeakTable<GameRole, Dictionary<ushort, ushort>> ms_exchanged = new ConditionalWeakTable<GameRole, Dictionary<ushort, ushort>>();
    const uint GoldItem = 65535;

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileBuyMallGoodsReq.wCmd] = OnBuyMallGoods;
        s.Handlers[CGMobileGoldenHallBoxBaseInfoReq.wCmd] = (c, m) => SendBoxInfo(c);
        s.Handlers[CGMobileDrawGoldenHallBoxReq.wCmd] = OnDrawBox;
        s.Handlers[CGMobileExchangeItemReq.wCmd] = (c, m) => SendExchanges(c);
        s.Handlers[CGExeMobileExchangeItemReq.wCmd] = OnExchange;
    }

    /// <summary>A table of src/Resources: its header's column -> cell, a row each.</summary>
    internal static List<Dictionary<string, string>> Table(string name)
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

    /// <summary>The level table's first level of that type (0: none).</summary>
    internal static uint LevelOf(ELevelType type)
    {
        Dictionary<string, string> row = Table("Level_mobile").Find(r => r["Type"] == type.ToString());
        return row == null ? 0 : uint.Parse(row["ID"]);
    }

    internal static uint WorldPar(E_WORLD_PAR par)
    {
        Dictionary<string, string> row = Table("WorldPar_mobile").Find(r => r["ParID"] == ((int)par).ToString());
        return row == null ? 0 : uint.Parse(row["ParContent"]);
    }

    /// <summary>The VIP table's value of that type at VIP 0, the stand-in's roles' level (0: none).</summary>
    internal static uint Vip0(VipPlusConfig.Type type)
    {
        Dictionary<string, string> row = Table("vip_mobile").Find(r => r["id"] == ((int)type).ToString());
        return row == null ? 0 : uint.Parse(row["vip0"]);
    }

    /// <summary>Takes the price from the role (under World.Lock): gold when gold, crystals
    /// otherwise; the data event that tells the client, or null when it can't pay.</summary>
    internal static GCObjEventMobile Pay(GameRole role, bool gold, uint price)
    {
        if (gold ? role.Gold < price : role.Crystal < price)
        {
            return null;
        }
        GCObjEventMobile paid = new GCObjEventMobile { chgVal = -(int)price };
        if (gold)
        {
            paid.eventType = (int)EDataEvent.DataEvent_GOLD;
            paid.originVal = (uint)role.Gold;
            role.Gold -= price;
        }
        else
        {
            paid.eventType = (int)EDataEvent.DataEvent_BLUECRYSTAL;
            paid.originVal = role.Crystal;
            role.Crystal -= price;
        }
        return paid;
    }

    /// <summary>Puts num of the item into its bag, under World.Lock (RewardHandlers.Make: onto a
    /// stack of it with room, else the first free cell); the message that brings it to the client
    /// (an item moved in from outside the bags), or null when the bag has no room.</summary>
    internal static GCMoveItemResponse Give(GameRole role, ushort itemType, uint num)
    {
        return RewardHandlers.Make(role, itemType, num, -1);
    }

    /// <summary>goodsCount lots of a mall row (Num items each) at UnitPrice an item, paid in its
    /// currency (crystals or gold); the payment and the goods before the result. A purchase that finds
    /// no room is refused as a full bag, any other as too few crystals.</summary>
    private static void OnBuyMallGoods(GameConnection c, byte[] m)
    {
        CGMobileBuyMallGoodsReq req = Read(new CGMobileBuyMallGoodsReq(), m);
        GCMobileBuyMallGoodsRst rst = new GCMobileBuyMallGoodsRst { responseCode = NoCrystals, autoBuyGoods = req.autoBuyGoods, goodsId = req.goodsId, goodsCount = req.goodsCount };
        Dictionary<string, string> row = Table("itemMall_mobile").Find(r => r["Index"] == req.goodsId.ToString());
        GCObjEventMobile paid = null;
        GCMoveItemResponse given = null;
        if (row != null && c.Role != null && req.goodsCount > 0)
        {
            uint num = uint.Parse(row["Num"]) * req.goodsCount;
            uint price = uint.Parse(row["UnitPrice"]) * num;
            E_StoreCurrency currency = (E_StoreCurrency)int.Parse(row["CurrencyType"]);
            bool gold = currency == E_StoreCurrency.Gold;
            lock (c.World.Lock)
            {
                if ((gold || currency == E_StoreCurrency.BlueCryStal || currency == E_StoreCurrency.Crystal) && price == req.totalCost
                    && (gold ? c.Role.Gold >= price : c.Role.Crystal >= price))
                {
                    if ((given = Give(c.Role, ushort.Parse(row["ItemId"]), num)) == null)
                    {
                        rst.responseCode = BagFull;
                    }
                    else
                    {
                        paid = Pay(c.Role, gold, price);
                        rst.responseCode = (int)EBuyMallGoodsResponseCode.E_BMGRC_SUCCESS;
                    }
                }
            }
        }
        if (given != null)
        {
            c.Send(paid);
            c.Send(given);
        }
        c.Send(rst);
    }

    private static int[] Draws(GameRole role)
    {
        return ms_boxDraws.GetValue(role, r => new int[] { BoxDraws, BoxDraws, BoxDraws, BoxDraws });
    }

    private static void SendBoxInfo(GameConnection c)
    {
        if (c.Role == null)
        {
            return;
        }
        GCMobileGoldenHallBoxBaseInfoRst rst = new GCMobileGoldenHallBoxBaseInfoRst();
        lock (c.World.Lock)
        {
            int[] left = Draws(c.Role);
            rst.woodLeftCount = (byte)left[0];
            rst.silverLeftCount = (byte)left[1];
            rst.goldLeftCount = (byte)left[2];
            rst.mixLeftCount = (byte)left[3];
        }
        c.Send(rst);
    }

    /// <summary>requestNum draws of a box (1 wood for gold, 2 silver, 3 gold, 4 mix for crystals)
    /// at its WorldPar price each; a draw gives one item of the item table (no currency) of the
    /// box's quality (wood 1, silver 2, gold 3; mix any), at random; what finds no room in the bag
    /// comes by mail.</summary>
    private static void OnDrawBox(GameConnection c, byte[] m)
    {
        CGMobileDrawGoldenHallBoxReq req = Read(new CGMobileDrawGoldenHallBoxReq(), m);
        GCMobileDrawGoldenHallBoxRst rst = new GCMobileDrawGoldenHallBoxRst { boxType = req.boxType, requestNum = req.requestNum, rst = BoxRefused };
        E_WORLD_PAR[] prices = { E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_NEED_COPPER, E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_NEED_BLUE_CRYSTAL, E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_NEED_RED_CRYSTAL, E_WORLD_PAR.GOLD_MIX_NEED_BLUE_CRYSTAL };
        List<MsgBase> sent = new List<MsgBase>();
        if (c.Role != null && req.boxType >= 1 && req.boxType <= 4 && req.requestNum >= 1 && req.requestNum <= rst.drawedItemType.Length)
        {
            uint price = WorldPar(prices[req.boxType - 1]) * req.requestNum;
            lock (c.World.Lock)
            {
                int[] left = Draws(c.Role);
                GCObjEventMobile paid;
                if (left[req.boxType - 1] >= req.requestNum && (paid = Pay(c.Role, req.boxType == 1, price)) != null)
                {
                    left[req.boxType - 1] -= req.requestNum;
                    sent.Add(paid);
                    List<Dictionary<string, string>> items = Table("item_mobile").FindAll(r => r["type"] != "0" && (req.boxType == 4 || r["quality"] == req.boxType.ToString()));
                    List<KeyValuePair<uint, uint>> won = new List<KeyValuePair<uint, uint>>();
                    for (int i = 0; i < req.requestNum && items.Count > 0; i++)
                    {
                        ushort drawn = ushort.Parse(items[Random.Shared.Next(items.Count)]["ID"]);
                        won.Add(new KeyValuePair<uint, uint>(drawn, 1));
                        rst.drawedItemType[i] = drawn;
                        rst.drawedItemNum[i] = 1;
                    }
                    sent.AddRange(RewardHandlers.Grant(c, won, popup: false));
                    rst.rst = BoxSuccess;
                }
            }
        }
        foreach (MsgBase msg in sent)
        {
            c.Send(msg);
        }
        c.Send(rst);
    }

    /// <summary>The open exchanges (a day back to a day ahead), then how often the role did each.</summary>
    private static void SendExchanges(GameConnection c)
    {
        if (c.Role == null)
        {
            return;
        }
        uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        GCMobileExchangeItemRes list = new GCMobileExchangeItemRes { end = true };
        List<Dictionary<string, string>> rows = Table("activity_Exchange_mobile");
        for (int i = 0; i < rows.Count && i < list.baseInfo.Length; i++)
        {
            list.baseInfo[i].activityID = ushort.Parse(rows[i]["activityID"]);
            list.baseInfo[i].startTime = now - 86400;
            list.baseInfo[i].endTime = now + 86400;
        }
        GCMobileExchangeInfoInPlayerRes done = new GCMobileExchangeInfoInPlayerRes();
        lock (c.World.Lock)
        {
            int n = 0;
            foreach (KeyValuePair<ushort, ushort> e in ms_exchanged.GetOrCreateValue(c.Role))
            {
                if (n < done.transitionItemInfoInPlayer.Length)
                {
                    done.transitionItemInfoInPlayer[n].exchangeID = e.Key;
                    done.transitionItemInfoInPlayer[n++].exchangeCount = e.Value;
                }
            }
        }
        c.Send(list);
        c.Send(done);
    }

    private static void OnExchange(GameConnection c, byte[] m)
    {
        CGExeMobileExchangeItemReq req = Read(new CGExeMobileExchangeItemReq(), m);
        GCExeMobileExchangeItemRes rst = new GCExeMobileExchangeItemRes { activityID = req.activityID, result = (int)OperationActionSysRst.E_OperationActionSys_OK + 1 };
        Dictionary<string, string> row = Table("activity_Exchange_mobile").Find(r => r["activityID"] == req.activityID.ToString());
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Dictionary<ushort, ushort> done = c.Role == null ? null : ms_exchanged.GetOrCreateValue(c.Role);
            ushort times = 0;
            if (row != null && done != null && (!done.TryGetValue(req.activityID, out times) || times < ushort.Parse(row["Count"])))
            {
                List<ItemInMsg_CSharp> bag;
                c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag);
                bag = bag ?? new List<ItemInMsg_CSharp>();
                List<KeyValuePair<uint, uint>> needs = new List<KeyValuePair<uint, uint>>();
                foreach (string k in new[] { "A", "B", "C", "D" })
                {
                    if (row["Condition_" + k] != "0")
                    {
                        needs.Add(new KeyValuePair<uint, uint>(uint.Parse(row["Condition_" + k]), uint.Parse(row["Condition_" + k + "_Num"])));
                    }
                }
                bool enough = needs.TrueForAll(n => n.Key == GoldItem ? c.Role.Gold >= n.Value
                    : bag.FindAll(it => it != null && it.itemType == n.Key).Sum(it => (long)it.itemDurableOrNum) >= n.Value);
                GCMoveItemResponse given = enough ? Give(c.Role, ushort.Parse(row["rewards_ID"]), uint.Parse(row["rewards_Num"])) : null;
                if (given != null)
                {
                    foreach (KeyValuePair<uint, uint> n in needs)
                    {
                        if (n.Key == GoldItem)
                        {
                            sent.Add(Pay(c.Role, true, n.Value));
                            continue;
                        }
                        uint left = n.Value;
                        for (int i = 0; i < bag.Count && left > 0; i++)
                        {
                            if (bag[i] != null && bag[i].itemType == n.Key)
                            {
                                uint take = Math.Min(left, bag[i].itemDurableOrNum);
                                left -= take;
                                bag[i].itemDurableOrNum -= take;
                                sent.Add(new GCBagRemoveItemRes { bagType = (int)BagType.Bag_Normal, gridNum = (uint)i, nErrorCode = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, equipItem = bag[i].Copy() });
                                if (bag[i].itemDurableOrNum == 0)
                                {
                                    bag[i] = null;
                                }
                            }
                        }
                    }
                    sent.Add(given);
                    done[req.activityID] = rst.alreadyRevNum = (ushort)(times + 1);
                    rst.result = (int)OperationActionSysRst.E_OperationActionSys_OK;
                }
            }
        }
        foreach (MsgBase msg in sent)
        {
            c.Send(msg);
        }
        c.Send(rst);
    }
}
