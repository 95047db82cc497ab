// Stands in for the game server's union territories (manors) before their fight: the
// manors of the union territory table, each open for bids except while its fight runs (its Day1/
// Time1 and Day2/Time2 hours, for the union fight table's prepare and fight time); a union's bid
// is paid in union money and raises the union's bid; the two highest bidders are the manor's
// fighters. And the union buffs a member enjoys: none (no union buys buffs in the stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class UnionTerritoryHandlers
{
    private const int Bidding = 1, Fighting = 3;
    // No code names the results; 0 is success for the client, any other value a refusal.
    private const int OK = 0, Refused = 1;

    /// <summary>Manor ID -> union ID -> its bid, by world.</summary>
    private static readonly ConditionalWeakTable<GameWorld, Dictionary<uint, Dictionary<uint, uint>>> ms_bids = new ConditionalWeakTable<GameWorld, Dictionary<uint, Dictionary<uint, uint>>>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGBuffInfoOfUnionInPlayerReq.wCmd] = (c, m) => c.Send(new GCBuffInfoOfUnionInPlayerRes());
        s.Handlers[CGMobileUnionGetManorInfoReq.wCmd] = OnManors;
        s.Handlers[CGMobileUnionBidReq.wCmd] = OnBid;
        s.Handlers[CGMobileUnionGetBidListReq.wCmd] = OnBidList;
        s.Handlers[CGMobileUnionGetFightInfoReq.wCmd] = OnFightInfo;
    }

    private static Dictionary<uint, uint> Bids(GameWorld w, uint manor)
    {
        Dictionary<uint, Dictionary<uint, uint>> all = ms_bids.GetOrCreateValue(w);
        Dictionary<uint, uint> bids;
        if (!all.TryGetValue(manor, out bids))
        {
            all[manor] = bids = new Dictionary<uint, uint>();
        }
        return bids;
    }

    private static GuildHandlers.Guild Union(GameConnection c)
    {
        return c.Role == null ? null : GuildHandlers.Guilds(c.World).Find(g => g.Members.ContainsKey(c.Role));
    }

    /// <summary>Seconds to the end of the manor's fight running now (state Fighting), else to the
    /// start of its next fight (state Bidding).</summary>
    private static uint State(Dictionary<string, string> manor, out int state)
    {
        Dictionary<string, string> fight = ShopHandlers.Table("UnionFight_mobile").FirstOrDefault();
        double length = fight == null ? 0 : double.Parse(fight["PrepareDuration"]) + double.Parse(fight["FightDuration"]);
        DateTime now = DateTime.Now;
        double next = double.MaxValue;
        state = Bidding;
        foreach (string n in new[] { "1", "2" })
        {
            // Day: 1 Monday .. 7 Sunday; Time: the hour.
            int day = int.Parse(manor["Day" + n]) % 7;
            DateTime start = now.Date.AddDays((day - (int)now.DayOfWeek + 7) % 7).AddHours(double.Parse(manor["Time" + n]));
            if (start <= now && now < start.AddSeconds(length))
            {
                state = Fighting;
                return (uint)(start.AddSeconds(length) - now).TotalSeconds;
            }
            next = Math.Min(next, ((start > now ? start : start.AddDays(7)) - now).TotalSeconds);
        }
        return (uint)next;
    }

    private static void OnManors(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        GCMobileUnionGetManorInfoRst rst = new GCMobileUnionGetManorInfoRst { isEnd = true };
        lock (c.World.Lock)
        {
            foreach (Dictionary<string, string> row in ShopHandlers.Table("UnionTerritory_mobile").Take(rst.manors.Length))
            {
                MobileUnionSingleManorInfo info = rst.manors[rst.realCount++];
                info.manorId = uint.Parse(row["ID"]);
                info.fightStateCountdownTime = State(row, out info.manorState);
                uint[] top = Bids(c.World, info.manorId).OrderByDescending(b => b.Value).Select(b => b.Key).ToArray();
                info.firstUnionID = top.Length > 0 ? top[0] : 0;
                info.secondUnionID = top.Length > 1 ? top[1] : 0;
            }
        }
        c.Send(rst);
    }

    /// <summary>A union's bid while the manor is open for bids, paid in its union money.</summary>
    private static void OnBid(GameConnection c, byte[] m)
    {
        CGMobileUnionBidReq req = Read(new CGMobileUnionBidReq(), m);
        GCMobileUnionBidRst rst = new GCMobileUnionBidRst { manorId = req.manorId, rst = Refused };
        lock (c.World.Lock)
        {
            GuildHandlers.Guild g = Union(c);
            Dictionary<string, string> row = ShopHandlers.Table("UnionTerritory_mobile").Find(r => r["ID"] == req.manorId.ToString());
            int state = 0;
            if (row != null)
            {
                State(row, out state);
            }
            if (g != null && state == Bidding && req.bidUnionMoney > 0 && g.Info.unionMoney >= req.bidUnionMoney)
            {
                g.Info.unionMoney -= req.bidUnionMoney;
                Dictionary<uint, uint> bids = Bids(c.World, req.manorId);
                uint had;
                bids.TryGetValue(g.Info.simpleInfo.unionID, out had);
                bids[g.Info.simpleInfo.unionID] = had + req.bidUnionMoney;
                rst.rst = OK;
            }
        }
        c.Send(rst);
    }

    /// <summary>The manor's bids, highest first, a page of ten.</summary>
    private static void OnBidList(GameConnection c, byte[] m)
    {
        CGMobileUnionGetBidListReq req = Read(new CGMobileUnionGetBidListReq(), m);
        GCMobileUnionGetBidListRst rst = new GCMobileUnionGetBidListRst { manorId = req.manorId, pageIndex = req.pageIndex };
        lock (c.World.Lock)
        {
            List<KeyValuePair<uint, uint>> bids = Bids(c.World, req.manorId).OrderByDescending(b => b.Value).ToList();
            int from = (int)req.pageIndex * rst.bids.Length;
            rst.realCount = (byte)Math.Max(0, Math.Min(rst.bids.Length, bids.Count - from));
            rst.isEnd = from + rst.bids.Length >= bids.Count;
        }
        c.Send(rst);
    }

    /// <summary>The manor's fight: the role's union may fight when it is one of the two highest bidders.</summary>
    private static void OnFightInfo(GameConnection c, byte[] m)
    {
        CGMobileUnionGetFightInfoReq req = Read(new CGMobileUnionGetFightInfoReq(), m);
        GCMobileUnionGetFightInfoRst rst = new GCMobileUnionGetFightInfoRst { manorId = req.manorId, rst = Refused };
        lock (c.World.Lock)
        {
            GuildHandlers.Guild g = Union(c);
            if (ShopHandlers.Table("UnionTerritory_mobile").Exists(r => r["ID"] == req.manorId.ToString()))
            {
                rst.rst = OK;
                rst.selfCanFight = g != null && Bids(c.World, req.manorId).OrderByDescending(b => b.Value).Take(2).Any(b => b.Key == g.Info.simpleInfo.unionID);
            }
        }
        c.Send(rst);
    }
}
