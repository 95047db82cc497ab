// Stands in for the game server's lucky draws (job 29): the world's money tree (pay crystals, get a
// random number of crystals in its range; the last winners are listed) and the golden hand (a
// role's uses a day by the VIP table, each paid and paid out by the GoldenHand table). Money
// changes go out as the role's data events.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class LuckyDrawHandlers
{
    const uint Crystal = 65534; // the blue crystal item, as GoldTreeManager counts it
    const uint TreeID = 1, TreeCost = 10, TreeMin = 5, TreeMax = 20;
    const int TreeRefused = 1;

    private static readonly ConditionalWeakTable<GameWorld, List<GoldTreeRecordStruct>> ms_treeRecords = new ConditionalWeakTable<GameWorld, List<GoldTreeRecordStruct>>();
    private static readonly ConditionalWeakTable<GameRole, int[]> ms_handUsed = new ConditionalWeakTable<GameRole, int[]>();
    private static readonly Random ms_random = new Random();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileGetGoldTreeInfoReq.wCmd] = (c, m) => SendTree(c);
        s.Handlers[CGMobileGoldTreeBuyReq.wCmd] = OnTreeBuy;
        s.Handlers[CGUseGoldenHandReq.wCmd] = OnGoldenHand;
    }

    private static T Read<T>(T msg, byte[] m) where T : MsgBase
    {
        msg.FromByteArray(m, 0, m.Length);
        return msg;
    }

    /// <summary>The tree, open from a day ago to a day ahead, with its last 6 winners.</summary>
    private static void SendTree(GameConnection c)
    {
        uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        GCMobileGetGoldTreeInfoRst rst = new GCMobileGetGoldTreeInfoRst
        {
            startTime = now - 86400, endTime = now + 86400, goldTreeID = TreeID,
            costItemID = Crystal, costItemNum = TreeCost, getItemID = Crystal, getItemNumMin = TreeMin, getItemNumMax = TreeMax,
        };
        lock (c.World.Lock)
        {
            List<GoldTreeRecordStruct> records = ms_treeRecords.GetOrCreateValue(c.World);
            for (int i = 0; i < records.Count && i < rst.records.Length; i++)
            {
                rst.records[i] = records[i];
            }
        }
        c.Send(rst);
    }

    private static void OnTreeBuy(GameConnection c, byte[] m)
    {
        CGMobileGoldTreeBuyReq req = Read(new CGMobileGoldTreeBuyReq(), m);
        GCMobileGoldTreeBuyRst rst = new GCMobileGoldTreeBuyRst { errorCode = TreeRefused };
        List<GCObjEventMobile> events = new List<GCObjEventMobile>();
        lock (c.World.Lock)
        {
            GCObjEventMobile paid = c.Role == null || req.goldTreeID != TreeID ? null : ShopHandlers.Pay(c.Role, false, TreeCost);
            if (paid != null)
            {
                uint got = (uint)ms_random.Next((int)TreeMin, (int)TreeMax + 1);
                events.Add(paid);
                events.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_BLUECRYSTAL, chgVal = (int)got, originVal = c.Role.Crystal });
                c.Role.Crystal += got;
                List<GoldTreeRecordStruct> records = ms_treeRecords.GetOrCreateValue(c.World);
                records.Insert(0, new GoldTreeRecordStruct { costItemNum = TreeCost, getItemID = (int)Crystal, getItemNum = got, roleName = c.Role.Name });
                if (records.Count > 6)
                {
                    records.RemoveAt(6);
                }
                rst.errorCode = (int)GoldTreeBuyErrorCode.GoldTreeBuyErrorCode_SUCCESS;
            }
        }
        foreach (GCObjEventMobile e in events)
        {
            c.Send(e);
        }
        c.Send(rst);
    }

    /// <summary>init: the uses left. Otherwise useNum uses (free ones cost nothing), each at the
    /// GoldenHand row of its number of the day (the last row past the table): Cost crystals for
    /// BaseGold + LevelGold x level gold.</summary>
    private static void OnGoldenHand(GameConnection c, byte[] m)
    {
        CGUseGoldenHandReq req = Read(new CGUseGoldenHandReq(), m);
        if (c.Role == null)
        {
            return;
        }
        List<Dictionary<string, string>> rows = ShopHandlers.Table("GoldenHand_mobile");
        Dictionary<string, string> vip = ShopHandlers.Table("vip_mobile").Find(r => r["id"] == ((int)VipPlusConfig.Type.GoldenHandTimes).ToString());
        int total = vip == null ? 0 : int.Parse(vip["vip0"]);
        GCUseGoldenHandRes rst = new GCUseGoldenHandRes { init = req.init };
        List<GCObjEventMobile> events = new List<GCObjEventMobile>();
        lock (c.World.Lock)
        {
            int[] used = ms_handUsed.GetValue(c.Role, r => new int[1]);
            uint cost = 0, gold = 0;
            int n = req.init ? 0 : (int)Math.Min(req.useNum, (uint)rst.resultList.Length);
            for (int i = 0; i < n && used[0] + i < total; i++)
            {
                Dictionary<string, string> row = rows.Find(r => r["Times"] == (used[0] + i).ToString()) ?? rows[rows.Count - 1];
                GoldenHandResStruct one = rst.resultList[i];
                one.costCrystal = req.isFree ? 0 : uint.Parse(row["Cost"]);
                one.getCoinNum = uint.Parse(row["BaseGold"]) + uint.Parse(row["LevelGold"]) * (uint)c.Role.Level;
                one.critRate = 1;
                cost += one.costCrystal;
                gold += one.getCoinNum;
                rst.loopNum++;
            }
            GCObjEventMobile paid = rst.loopNum == 0 ? null : ShopHandlers.Pay(c.Role, false, cost);
            if (paid == null)
            {
                rst.loopNum = 0;
            }
            else
            {
                used[0] += (int)rst.loopNum;
                if (cost > 0)
                {
                    events.Add(paid);
                }
                events.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GOLD, chgVal = (int)gold, originVal = (uint)c.Role.Gold });
                c.Role.Gold += gold;
            }
            rst.remainUseNum = (uint)Math.Max(0, total - used[0]);
        }
        foreach (GCObjEventMobile e in events)
        {
            c.Send(e);
        }
        c.Send(rst);
    }
}
