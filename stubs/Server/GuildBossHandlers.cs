// Stands in for the game server's union boss service: a union's boss fight, kept in
// memory by union. The union's boss state tells which boss is being fought and for how long yet;
// a member summons a union boss (a row of the boss table marked as a union's) for its cost in the
// union's money, or joins the fight running; either goes on into the boss's level through the
// level entry BattleHandlers answers (wrapped here: the union pays, not the role). The boss's
// fall ends the fight: a fighter's level reports its fight once the boss is dead there (the
// client runs the boss and counts its damage; the report is its only word of it; a fighter who
// leaves the hall is out of the fight till he joins again), its members in the hall earn the
// boss's contribution and experience and are told the fight is won. The fight's time up first ends it
// lost (the boss table has no time: the stand-in's FightTime). A fighter buys the boss's buffs at
// the boss row's prices, each up to its max, and is told them each time his hall loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class GuildBossHandlers
{
    public class Fight
    {
        public uint BossIndex;
        public DateTime EndsAt;
        public List<GameConnection> Fighters = new List<GameConnection>();
        /// <summary>Each fighter's two bought buffs (0: none yet).</summary>
        public Dictionary<GameConnection, int[]> Buffs = new Dictionary<GameConnection, int[]>();
        /// <summary>Ends the fight lost when its time is up.</summary>
        public System.Threading.Timer Clock;
    }

    // No code names a refusal of the boss fight or buff request; any value but 0 is one for the client.
    private const int Refused = -1;
    /// <summary>A union boss fight's length (the real server's setting; a test may shorten it).</summary>
    public static TimeSpan FightTime = TimeSpan.FromMinutes(30);
    private static readonly ConditionalWeakTable<GuildHandlers.Guild, Fight> ms_fights = new ConditionalWeakTable<GuildHandlers.Guild, Fight>();
    private static readonly Dictionary<string, Dictionary<string, string[]>> ms_tables = new Dictionary<string, Dictionary<string, string[]>>();
    private static readonly Dictionary<string, List<string>> ms_heads = new Dictionary<string, List<string>>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileUnionBossInfoReq.wCmd] = OnInfo;
        s.Handlers[CG_Mobile_BossBuyBuffReq.wCmd] = OnBuyBuff;
        Action<GameConnection, byte[]> enter = s.Handlers[CGMobileUnionBossFightingReq.wCmd];
        s.Handlers[CGMobileUnionBossFightingReq.wCmd] = (c, m) => OnFighting(c, m, enter);
        Action<GameConnection, byte[]> loaded = s.Handlers[CGMobileCopyLoadingComplete.wCmd];
        s.Handlers[CGMobileCopyLoadingComplete.wCmd] = (c, m) =>
        {
            loaded(c, m);
            OnLoaded(c);
        };
        Action<GameConnection, byte[]> leave = s.Handlers[CGMobileLeaveCopyReq.wCmd];
        s.Handlers[CGMobileLeaveCopyReq.wCmd] = (c, m) =>
        {
            lock (c.World.Lock)
            {
                // Out of the hall till he joins again: his level reports its fight as it unloads,
                // which tells nothing of the boss.
                Running(GuildOf(c))?.Fighters.Remove(c);
            }
            leave(c, m);
        };
        Action<GameConnection, byte[]> report = s.Handlers[CGSoloCopyFightReport.wCmd];
        s.Handlers[CGSoloCopyFightReport.wCmd] = (c, m) =>
        {
            if (!Fell(c))
            {
                report(c, m);
            }
        };
    }

    private static GuildHandlers.Guild GuildOf(GameConnection c)
    {
        return c.Role == null ? null : GuildHandlers.Guilds(c.World).Find(g => g.Members.ContainsKey(c.Role));
    }

    /// <summary>The union's fight, while it runs (the caller holds the world's lock).</summary>
    private static Fight Running(GuildHandlers.Guild g)
    {
        Fight f;
        if (g == null || !ms_fights.TryGetValue(g, out f))
        {
            return null;
        }
        // Its clock ends it (End) when the time is up.
        return DateTime.UtcNow >= f.EndsAt ? null : f;
    }

    private static string Cell(string[] row, string column)
    {
        return row[ms_heads[row[row.Length - 1]].IndexOf(column)];
    }

    /// <summary>A table of src/Resources by its first column (ID), rows split on commas; a row
    /// ends with its table's name, for Cell.</summary>
    private static Dictionary<string, string[]> Table(string name)
    {
        lock (ms_tables)
        {
            Dictionary<string, string[]> rows;
            if (!ms_tables.TryGetValue(name, out rows))
            {
                string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv"));
                ms_heads[name] = new List<string>(lines[0].Split(','));
                rows = ms_tables[name] = new Dictionary<string, string[]>();
                foreach (string line in lines)
                {
                    string[] cells = (line + "," + name).Split(',');
                    rows[cells[0]] = cells;
                }
            }
            return rows;
        }
    }

    /// <summary>A union boss row of the boss table by its ID, or null.</summary>
    private static string[] UnionBoss(uint index)
    {
        string[] row;
        return Table("UnionBoss_mobile").TryGetValue(index.ToString(), out row) && Cell(row, "IsUnionBoss") == "1" ? row : null;
    }

    private static void OnInfo(GameConnection c, byte[] m)
    {
        GCMobileUnionBossInfoRst rst = new GCMobileUnionBossInfoRst();
        lock (c.World.Lock)
        {
            Fight f = Running(GuildOf(c));
            if (f != null)
            {
                rst.unionBossInfo.currentFightingBossIndex = (int)f.BossIndex;
                rst.unionBossInfo.currentBossFightingLeftTime = (uint)(f.EndsAt - DateTime.UtcNow).TotalMilliseconds;
            }
        }
        c.Send(rst);
    }

    /// <summary>Summoning (with the union's money) or joining a union boss; other bosses are the
    /// level entry's own.</summary>
    private static void OnFighting(GameConnection c, byte[] m, Action<GameConnection, byte[]> enter)
    {
        CGMobileUnionBossFightingReq req = Read(new CGMobileUnionBossFightingReq(), m);
        string[] boss = UnionBoss(req.bossIndex);
        if (boss == null)
        {
            enter(c, m);
            return;
        }
        bool ok;
        lock (c.World.Lock)
        {
            GuildHandlers.Guild g = GuildOf(c);
            Fight f = Running(g);
            if (req.useUnionMoney > 0)
            {
                ok = g != null && f == null && req.useUnionMoney == uint.Parse(Cell(boss, "Cost")) && g.Info.unionMoney >= req.useUnionMoney;
                if (ok)
                {
                    g.Info.unionMoney -= req.useUnionMoney;
                    Fight started = new Fight { BossIndex = req.bossIndex, EndsAt = DateTime.UtcNow + FightTime };
                    GameWorld w = c.World;
                    started.Clock = new System.Threading.Timer(o => End(w, g, started, false), null, FightTime, System.Threading.Timeout.InfiniteTimeSpan);
                    ms_fights.AddOrUpdate(g, started);
                }
            }
            else
            {
                ok = f != null && f.BossIndex == req.bossIndex;
            }
            if (ok && !Running(g).Fighters.Contains(c))
            {
                Running(g).Fighters.Add(c);
            }
        }
        if (!ok)
        {
            c.Send(new GCMobileUnionBossFightingRst { bossFightingRst = Refused, bossIndex = req.bossIndex });
            return;
        }
        enter(c, new CGMobileUnionBossFightingReq { bossIndex = req.bossIndex }.GetBytes());
    }

    /// <summary>A fighter buys the first buff with gold or the second with crystals, at the boss row's
    /// GoldCoinsCost or CrystalCost: the buff goes a step up, from the row's Buff1 (Buff2) to its Buff1Max
    /// (Buff2Max); refused at the max or when the role is short. A gold payment is heard in the city,
    /// crystals at once.</summary>
    private static void OnBuyBuff(GameConnection c, byte[] m)
    {
        CG_Mobile_BossBuyBuffReq req = Read(new CG_Mobile_BossBuyBuffReq(), m);
        bool gold = req.useGoldCoin != 0;
        GC_Mobile_BossBuyBuffRst rst = new GC_Mobile_BossBuyBuffRst { responseCode = Refused, buffIndex = gold ? 0 : 1 };
        GCObjEventMobile paid = null;
        lock (c.World.Lock)
        {
            Fight f = Running(GuildOf(c));
            if (f != null && f.Fighters.Contains(c))
            {
                string[] boss = UnionBoss(f.BossIndex);
                string buff = "Buff" + (rst.buffIndex + 1);
                int[] bought;
                if (!f.Buffs.TryGetValue(c, out bought))
                {
                    f.Buffs[c] = bought = new int[2];
                }
                int next = bought[rst.buffIndex] == 0 ? int.Parse(Cell(boss, buff)) : bought[rst.buffIndex] + 1;
                if (next <= int.Parse(Cell(boss, buff + "Max")))
                {
                    paid = ShopHandlers.Pay(c.Role, gold, uint.Parse(Cell(boss, gold ? "GoldCoinsCost" : "CrystalCost")));
                }
                if (paid != null)
                {
                    bought[rst.buffIndex] = next;
                    rst.responseCode = (int)EWorldBossBuyBuffResponseCode.E_WBBBRC_SUCCESS;
                    rst.buffId = next;
                }
            }
        }
        if (paid != null)
        {
            CityHandlers.SendInCity(c, new List<MsgBase> { paid });
        }
        c.Send(rst);
    }

    /// <summary>A fighter's hall loaded (maybe again after he left it): the buffs he has bought in
    /// the fight, for its buff panel.</summary>
    private static void OnLoaded(GameConnection c)
    {
        GC_Mobile_BuffListInBossFighting list = null;
        lock (c.World.Lock)
        {
            Fight f = Running(GuildOf(c));
            int[] bought;
            if (f != null && f.Fighters.Contains(c) && f.Buffs.TryGetValue(c, out bought))
            {
                list = new GC_Mobile_BuffListInBossFighting { buff1TypeID = bought[0], buff2TypeID = bought[1] };
            }
        }
        if (list != null)
        {
            c.Send(list);
        }
    }

    /// <summary>A fighter's level reports its fight: the union's boss has fallen there, and the
    /// fight ends won; false when the role fights no union boss.</summary>
    private static bool Fell(GameConnection c)
    {
        GuildHandlers.Guild g;
        Fight f;
        lock (c.World.Lock)
        {
            g = GuildOf(c);
            f = Running(g);
            if (f == null || !f.Fighters.Contains(c))
            {
                return false;
            }
        }
        End(c.World, g, f, true);
        return true;
    }

    /// <summary>The union's fight ends, won (the boss fell: each member in its hall earns the
    /// boss's contribution and experience, as a world boss's) or lost (its time is up); each fighter
    /// is sent the ranking, his rewards' notices and the end.</summary>
    private static void End(GameWorld w, GuildHandlers.Guild g, Fight f, bool won)
    {
        List<GameConnection> fighters;
        List<List<MsgBase>> rewards = new List<List<MsgBase>>();
        uint hp;
        lock (w.Lock)
        {
            Fight cur;
            if (!ms_fights.TryGetValue(g, out cur) || cur != f)
            {
                return;
            }
            ms_fights.Remove(g);
            f.Clock.Dispose();
            string[] boss = UnionBoss(f.BossIndex);
            uint contribution = won ? uint.Parse(Cell(boss, "ContributionPrizeBase")) : 0;
            hp = uint.Parse(Cell(Table("Monster_mobile")[Cell(boss, "BossID")], "HP"));
            fighters = f.Fighters.FindAll(c => c.Role != null && g.Members.ContainsKey(c.Role));
            foreach (GameConnection c in fighters)
            {
                g.Members[c.Role].roleContribution += contribution;
                rewards.Add(won ? WorldBossHandlers.Won(c, Cell(boss, "BossID"), 0) : new List<MsgBase>());
            }
        }
        // The final ranking (the stand-in counts no damage), the rewards' notices, then the fight's end.
        for (int i = 0; i < fighters.Count; i++)
        {
            GCMobileUnionBossFightingNewRank rank = new GCMobileUnionBossFightingNewRank { bossType = (int)EBossFightType.E_BFT_UNIONBOSS, bossHpMax = hp, bossHpLeft = won ? 0 : hp, curPlayerNum = (uint)fighters.Count };
            for (int j = 0; j < fighters.Count && j < rank.rankInfoArr.Length; j++)
            {
                rank.rankInfoArr[j].roleName = fighters[j].Role.Name;
                rank.rankInfoArr[j].roleUID = (uint)fighters[j].Role.ID;
                rank.rankInfoArr[j].playerRank = (uint)j;
            }
            rank.selfRankInfo = new MobileFightingRankInfo { roleName = fighters[i].Role.Name, roleUID = (uint)fighters[i].Role.ID, playerRank = (uint)i };
            fighters[i].Send(rank);
            rewards[i].ForEach(fighters[i].Send);
            fighters[i].Send(new GCMobileUnionBossFightingEnd { isSucceed = won });
        }
    }
}
