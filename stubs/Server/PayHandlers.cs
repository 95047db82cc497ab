// Stands in for the game server's recharge and VIP systems (job 26). The recharge list is the
// server's own pack offer; an order for a listed pack gets an order number, but no payment is ever
// confirmed: a balance refresh answers that the server does not allow it, a store receipt is not
// taken, and no recharge success notice is ever sent, so nothing grants crystals or VIP levels.
// Each role keeps its VIP state (level 0, nothing recharged) and the VIP gifts it has taken; a gift
// taken brings the role what its VipGift row names (the job's award and the row's items).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class PayHandlers
{
    // cardID, cardType (0 crystals, 1 month card, 2 the day's gift pack: BuyLimitManager), crystals, price, extra bound crystals
    // (prices in hundredths: the recharge list and the buy-limit screen read them so)
    private static readonly int[,] Packs =
    {
        { 1, 0, 60, 600, 6 }, { 2, 0, 300, 3000, 30 }, { 3, 0, 980, 9800, 98 }, { 4, 0, 1980, 19800, 198 },
        { 5, 0, 3280, 32800, 328 }, { 6, 0, 6480, 64800, 648 }, { 7, 1, 300, 3000, 0 }, { 8, 2, 60, 600, 60 },
    };

    /// <summary>The currency the prices are in (hundredths of it).</summary>
    private const string PriceUnit = "$";

    /// <summary>The item the extra crystals come as: bound crystals.</summary>
    private const uint ExtCrystalItem = 65534;

    /// <summary>The VIP level whose daily gift is the first one a role may take.</summary>
    public const int DailyRewardsFromVip = 1;

    private static readonly ConditionalWeakTable<GameRole, VipData> s_vip = new ConditionalWeakTable<GameRole, VipData>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetRechargeListReq.wCmd] = (c, m) => c.Send(RechargeList());
        s.Handlers[CGGetRechargeSysInfoReq.wCmd] = (c, m) =>
        {
            c.Send(new GCGetRechargeSysInfoRst());
            SendVipInfo(c);
        };
        s.Handlers[CGRechargeOrderReq.wCmd] = OnRechargeOrder;
        s.Handlers[CGRefreshBalanceReq.wCmd] = (c, m) =>
        {
            CGRefreshBalanceReq req = Read(new CGRefreshBalanceReq(), m);
            c.Send(new GCRefreshBalanceRst { errorCode = 4, productCode = string.Empty, orderID = req.orderID ?? string.Empty });
        };
        s.Handlers[CGAppStorePayReceipt.wCmd] = (c, m) => { };
        s.Handlers[CGMobileVipPickRewardReq.wCmd] = OnVipPickReward;
    }

    private static GCGetRechargeListRst RechargeList()
    {
        GCGetRechargeListRst rst = new GCGetRechargeListRst { rate = 10, validEleNum = (uint)Packs.GetLength(0) };
        for (int i = 0; i < Packs.GetLength(0); i++)
        {
            RechargeListItem item = rst.rechargeList[i];
            item.cardID = (uint)Packs[i, 0];
            item.cardType = Packs[i, 1];
            item.getCrystal = Packs[i, 2];
            item.needMoney = Packs[i, 3];
            item.unitType = PriceUnit;
            item.getExtCrystal = Packs[i, 4];
            item.extCrystalType = ExtCrystalItem;
        }
        return rst;
    }

    private static void OnRechargeOrder(GameConnection c, byte[] m)
    {
        CGRechargeOrderReq req = Read(new CGRechargeOrderReq(), m);
        GCRechargeOrderRst rst = new GCRechargeOrderRst { errorCode = 1, orderID = string.Empty, notifyUri = string.Empty, productID = req.productID ?? string.Empty, orderSign = string.Empty };
        for (int i = 0; i < Packs.GetLength(0); i++)
        {
            if (Packs[i, 0].ToString() == req.productID)
            {
                rst.errorCode = 0;
                rst.orderID = Guid.NewGuid().ToString("N");
                rst.price = (uint)Packs[i, 3];
            }
        }
        c.Send(rst);
    }

    private static VipData Vip(GameConnection c)
    {
        return s_vip.GetValue(c.Role, r => new VipData { startVipLevelOfDailyRewards = DailyRewardsFromVip });
    }

    /// <summary>A role's VIP data (CarnivalHandlers reads other roles' VIP levels and the role's recharge).</summary>
    internal static VipData Vip(GameRole role)
    {
        return s_vip.GetValue(role, r => new VipData { startVipLevelOfDailyRewards = DailyRewardsFromVip });
    }

    private static void SendVipInfo(GameConnection c)
    {
        if (c.Role != null)
        {
            c.Send(new GCMobileVipInfo { vipData = Vip(c) });
        }
    }

    // rst: 1 taken, 2 no such gift, 3 VIP level too low, 4 already taken
    private static void OnVipPickReward(GameConnection c, byte[] m)
    {
        CGMobileVipPickRewardReq req = Read(new CGMobileVipPickRewardReq(), m);
        if (c.Role == null)
        {
            return;
        }
        GCMobileVipPickRewardRst rst = new GCMobileVipPickRewardRst { vipLevel = req.vipLevel, isDailyReward = req.isDailyReward };
        List<MsgBase> given = new List<MsgBase>();
        lock (c.World.Lock)
        {
            VipData vip = Vip(c);
            uint bit = req.vipLevel < 32 ? 1u << req.vipLevel : 0;
            uint taken = req.isDailyReward ? vip.getDailyRewards : vip.getRewards;
            if (bit == 0 || (req.isDailyReward && req.vipLevel < vip.startVipLevelOfDailyRewards))
            {
                rst.rst = 2;
            }
            else if (req.vipLevel > vip.vipLevel)
            {
                rst.rst = 3;
            }
            else if ((taken & bit) != 0)
            {
                rst.rst = 4;
            }
            else
            {
                rst.rst = 1;
                Give(c, req.vipLevel, req.isDailyReward, given);
                if (req.isDailyReward)
                {
                    vip.getDailyRewards |= bit;
                }
                else
                {
                    vip.getRewards |= bit;
                }
            }
        }
        foreach (MsgBase msg in given)
        {
            c.Send(msg);
        }
        c.Send(rst);
        SendVipInfo(c);
    }

    /// <summary>The gift of a VIP level (vip_mobile's row 2 one-time, 3 daily, names its VipGift
    /// row): the award of the role's job and the row's items, gold as gold, granted (what finds no
    /// room comes by mail); the messages that bring them to the client (the item notices, not the
    /// bag popup).</summary>
    private static void Give(GameConnection c, int vipLevel, bool daily, List<MsgBase> given)
    {
        Dictionary<string, string> level = ShopHandlers.Table("vip_mobile").Find(r => r["id"] == (daily ? "3" : "2"));
        string giftId;
        if (level == null || !level.TryGetValue("vip" + vipLevel, out giftId))
        {
            return;
        }
        Dictionary<string, string> gift = ShopHandlers.Table("VipGift_mobile").Find(r => r["giftId"] == giftId);
        if (gift == null)
        {
            return;
        }
        string[] jobAward = { "worrior_award", "mage_award", "archer_award", "rogue_award" };
        List<KeyValuePair<uint, uint>> items = new List<KeyValuePair<uint, uint>>();
        if (c.Role.Job < jobAward.Length)
        {
            items.Add(new KeyValuePair<uint, uint>(uint.Parse(gift[jobAward[c.Role.Job]]), 1));
        }
        for (int i = 1; i <= 5; i++)
        {
            items.Add(new KeyValuePair<uint, uint>(uint.Parse(gift["item_" + i + "_id"]), uint.Parse(gift["item_" + i + "_num"])));
        }
        given.AddRange(RewardHandlers.Grant(c, items, popup: false));
    }
}
