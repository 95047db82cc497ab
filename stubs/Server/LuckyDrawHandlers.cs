// Stands in for the game server's lucky draws: the world's money tree (pay crystals, get a
// random number of crystals in its range; the last winners are listed) and the golden hand (a
// role's uses a day by the VIP table, each paid and paid out by the GoldenHand table). Money
// changes go out as the role's data events. The lottery boxes draw by the OpenValueablebox table's
// odds (showProbability) for the role's level, at the LotteryPaper price, a single draw free once
// its free time has come round; rare prizes are announced. Supplication: each prayer (SupplicationCost
// price in gold or crystals, by the reopened rate after a reopen) adds AttrMin..AttrMax of the
// current grade to one of the SupplicationAttr attributes; a full grade adds CompletAttrMin..Max
// more and goes to the next; a reopen starts the count and grades again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class LuckyDrawHandlers
{
    const uint Crystal = 65534; // the blue crystal item, as GoldTreeManager counts it
    const uint TreeID = 1, TreeCost = 10, TreeMin = 5, TreeMax = 20;
    const int TreeRefused = 1;

    private static readonly ConditionalWeakTable<GameWorld, List<GoldTreeRecordStruct>> ms_treeRecords = new ConditionalWeakTable<GameWorld, List<GoldTreeRecordStruct>>();
    private static readonly ConditionalWeakTable<GameRole, int[]> ms_handUsed = new ConditionalWeakTable<GameRole, int[]>();
    private static readonly Random ms_random = new Random();
    const int BoxSuccess = 81000, BoxRefused = 81001;

    private class LotteryState
    {
        public uint[] NextFree = new uint[20];
        public ushort[] OpenedToday = new ushort[20];
    }

    private static readonly ConditionalWeakTable<GameRole, SupplicationInfo> ms_supplication = new ConditionalWeakTable<GameRole, SupplicationInfo>();
    private static readonly ConditionalWeakTable<GameRole, LotteryState> ms_lottery = new ConditionalWeakTable<GameRole, LotteryState>();
    private static readonly ConditionalWeakTable<GameWorld, List<BroadcastInOpenValueableBox>> ms_lotteryNews = new ConditionalWeakTable<GameWorld, List<BroadcastInOpenValueableBox>>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileGetGoldTreeInfoReq.wCmd] = (c, m) => SendTree(c);
        s.Handlers[CGMobileGoldTreeBuyReq.wCmd] = OnTreeBuy;
        s.Handlers[CGUseGoldenHandReq.wCmd] = OnGoldenHand;
        s.Handlers[CGOpenValueableBoxInfoReq.wCmd] = (c, m) => SendLotteryInfo(c);
        s.Handlers[CGOpenValueableBoxReq.wCmd] = OnLotteryBox;
        s.Handlers[CGOpenValueableBoxBroadcastReq.wCmd] = OnLotteryNews;
        s.Handlers[CGMobileGetSupplicationReq.wCmd] = OnGetSupplication;
        s.Handlers[CGMobileSupplicateReq.wCmd] = OnSupplicate;
        s.Handlers[CGMobileReopenSupplicationReq.wCmd] = OnReopenSupplication;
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

    /// <summary>init: the uses left. Otherwise useNum uses, each at the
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
        int total = (int)ShopHandlers.Vip0(VipPlusConfig.Type.GoldenHandTimes);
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
                one.costCrystal = uint.Parse(row["Cost"]);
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

    private static void SendLotteryInfo(GameConnection c)
    {
        if (c.Role == null)
        {
            return;
        }
        GCOpenValueableBoxInfoRes rst = new GCOpenValueableBoxInfoRes();
        lock (c.World.Lock)
        {
            LotteryState state = ms_lottery.GetOrCreateValue(c.Role);
            Array.Copy(state.NextFree, rst.nextClickTime, rst.nextClickTime.Length);
            Array.Copy(state.OpenedToday, rst.todayOpenTimes, rst.todayOpenTimes.Length);
        }
        c.Send(rst);
    }

    /// <summary>One or ten draws of a paper: free when single and its free time has come (the next
    /// then a freetime later), else paid in crystals; the prizes go to the bag (what finds no room
    /// by mail) before the result.</summary>
    private static void OnLotteryBox(GameConnection c, byte[] m)
    {
        CGOpenValueableBoxReq req = Read(new CGOpenValueableBoxReq(), m);
        GCOpenValueableBoxRes rst = new GCOpenValueableBoxRes { paper = req.paper, result = BoxRefused };
        Dictionary<string, string> paper = ShopHandlers.Table("LotteryPaper_mobile").Find(r => r["paper"] == req.paper.ToString());
        List<Dictionary<string, string>> prizes = ShopHandlers.Table("OpenValueablebox_mobile").FindAll(r => r["paper"] == req.paper.ToString());
        List<MsgBase> sent = new List<MsgBase>();
        uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        int n = req.oneTime ? 1 : 10;
        lock (c.World.Lock)
        {
            if (c.Role != null && paper != null && req.paper < 20)
            {
                prizes = prizes.FindAll(r => int.Parse(r["levelMin"]) <= c.Role.Level && c.Role.Level <= int.Parse(r["levelMax"]));
                LotteryState state = ms_lottery.GetOrCreateValue(c.Role);
                bool free = req.oneTime && now >= state.NextFree[req.paper];
                GCObjEventMobile paid = free ? new GCObjEventMobile() : ShopHandlers.Pay(c.Role, false, uint.Parse(paper[req.oneTime ? "useCrystalNum_1" : "useCrystalNum_10"]));
                if (paid != null && prizes.Count > 0)
                {
                    if (free)
                    {
                        state.NextFree[req.paper] = now + uint.Parse(paper["freetime"]);
                    }
                    else
                    {
                        sent.Add(paid);
                    }
                    state.OpenedToday[req.paper] += (ushort)n;
                    int total = prizes.ConvertAll(r => int.Parse(r["showProbability"])).Sum();
                    List<KeyValuePair<uint, uint>> won = new List<KeyValuePair<uint, uint>>();
                    for (int i = 0; i < n; i++)
                    {
                        int roll = ms_random.Next(total);
                        Dictionary<string, string> prize = prizes.Find(r => (roll -= int.Parse(r["showProbability"])) < 0);
                        ItemInOpenValueableBoxReward got = rst.itemList[i];
                        got.configID = uint.Parse(prize["ID"]);
                        got.itemID = uint.Parse(prize["itemId"]);
                        got.itemNum = int.Parse(prize["itemNum"]);
                        won.Add(new KeyValuePair<uint, uint>(got.itemID, (uint)got.itemNum));
                        if (prize["itemRare"] != "0")
                        {
                            List<BroadcastInOpenValueableBox> news = ms_lotteryNews.GetOrCreateValue(c.World);
                            news.Insert(0, new BroadcastInOpenValueableBox { roleName = c.Role.Name, dataTime = now, item = new ItemInOpenValueableBoxReward { configID = got.configID, itemID = got.itemID, itemNum = got.itemNum } });
                            if (news.Count > 10)
                            {
                                news.RemoveAt(10);
                            }
                        }
                    }
                    sent.AddRange(RewardHandlers.Grant(c, won, popup: false));
                    rst.nextClickTime = state.NextFree[req.paper];
                    rst.result = BoxSuccess;
                }
            }
        }
        foreach (MsgBase msg in sent)
        {
            c.Send(msg);
        }
        c.Send(rst);
    }

    private static void OnLotteryNews(GameConnection c, byte[] m)
    {
        GCOpenValueableBoxBroadcastRes rst = new GCOpenValueableBoxBroadcastRes();
        lock (c.World.Lock)
        {
            List<BroadcastInOpenValueableBox> news = ms_lotteryNews.GetOrCreateValue(c.World);
            for (int i = 0; i < news.Count && i < rst.broadcastList.Length; i++)
            {
                rst.broadcastList[i] = news[i];
            }
        }
        c.Send(rst);
    }

    private static void OnGetSupplication(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        GCMobileGetSupplicationRst rst = new GCMobileGetSupplicationRst();
        lock (c.World.Lock)
        {
            rst.supplicateInfo = ms_supplication.GetOrCreateValue(c.Role);
            c.Send(rst);
        }
    }

    private static void OnSupplicate(GameConnection c, byte[] m)
    {
        CGMobileSupplicateReq req = Read(new CGMobileSupplicateReq(), m);
        GCMobileSupplicateRst rst = new GCMobileSupplicateRst { rst = 1 };
        List<Dictionary<string, string>> costs = ShopHandlers.Table("SupplicationCost_mobile");
        List<Dictionary<string, string>> grades = ShopHandlers.Table("SupplicationGrade_mobile");
        List<Dictionary<string, string>> attrs = ShopHandlers.Table("SupplicationAttr_mobile");
        uint max = ShopHandlers.WorldPar(E_WORLD_PAR.SUPPLICATION_COUNT_MAX), rate = ShopHandlers.WorldPar((E_WORLD_PAR)263);
        GCObjEventMobile paid = null;
        lock (c.World.Lock)
        {
            SupplicationInfo info = c.Role == null ? null : ms_supplication.GetOrCreateValue(c.Role);
            Dictionary<string, string> cost = costs.Find(r => info != null && r["Count"] == (info.supplicationCount + 1).ToString()) ?? costs[costs.Count - 1];
            Dictionary<string, string> grade = grades.Find(r => info != null && r["ID"] == info.supplicationGrade.ToString());
            uint price = uint.Parse(cost[req.useGold ? "CostGold" : "CostCrystal"]) * (info != null && info.reopenNum > 0 ? rate : 100) / 100;
            if (grade != null && info.supplicationCount + info.reopenNum * 40 < max && int.Parse(grade["FullAttr"]) > info.supplicationGradeProgress
                && (paid = ShopHandlers.Pay(c.Role, req.useGold, price)) != null)
            {
                int type = int.Parse(attrs[ms_random.Next(attrs.Count)]["AttrType"]);
                uint add = (uint)ms_random.Next(int.Parse(grade["AttrMin"]), int.Parse(grade["AttrMax"]) + 1);
                info.attrDatas[type] += add;
                info.supplicationGradeProgress += add;
                info.supplicationCount++;
                rst.attrType = (byte)type;
                rst.addAttrValue = add;
                rst.totalAttrValue = info.attrDatas[type];
                if (info.supplicationGradeProgress >= uint.Parse(grade["FullAttr"]))
                {
                    int extra = int.Parse(attrs[ms_random.Next(attrs.Count)]["AttrType"]);
                    uint more = (uint)ms_random.Next(int.Parse(grade["CompletAttrMin"]), int.Parse(grade["CompletAttrMax"]) + 1);
                    info.attrDatas[extra] += more;
                    rst.extraAttrType = (uint)extra;
                    rst.addExtraAttrValue = more;
                    rst.TotalExtraAttrValue = info.attrDatas[extra];
                    if (grades.Exists(r => r["ID"] == (info.supplicationGrade + 1).ToString()))
                    {
                        info.supplicationGrade++;
                        info.supplicationGradeProgress = 0;
                    }
                }
                rst.supplicationGrade = (byte)info.supplicationGrade;
                rst.supplicationGradeProgress = info.supplicationGradeProgress;
                rst.supplicationCount = info.supplicationCount;
                rst.rst = (int)EMobileSupplicateRst.EMobileSupplicateRst_Success;
            }
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    private static void OnReopenSupplication(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        lock (c.World.Lock)
        {
            SupplicationInfo info = ms_supplication.GetOrCreateValue(c.Role);
            info.reopenNum++;
            info.supplicationCount = 0;
            info.supplicationGrade = 0;
            info.supplicationGradeProgress = 0;
        }
        c.Send(new GCMobileReopenSupplicationRst { rst = (int)EMobileReopenSupplicationRst.EMobileReopenSupplicationRst_Success });
    }
}
