// Stands in for the game server's world boss service: every world boss of the table is
// listed, the first one's fight is on (its state, asked by the main screen, too); joining it sends
// the role to the boss's level, where the role runs the level (and so spawns the boss) once it has
// loaded; the boss beaten (the level's report of its fight) ends the fight passed, with its damage
// reward (the boss monster's experience) and its rank reward (gold) granted and noticed; its time
// (FightLastTime) up first ends it failed; leaving goes back to the city through the copy leave
// BattleHandlers answers.
using System;
using System.Collections.Generic;
using System.IO;

public static class WorldBossHandlers
{
    // No code names a refusal of the join; any value but 0 (E_JWBFRC_SUCCESS) is one for the client.
    private const int Refused = -1;
    // The routine task type of a world boss fought (DailyTask_mobile).
    private const int RoutineWorldBoss = 8;
    // The general reward notice's types of a world boss's damage and rank rewards (GamePolicyUnionBoss),
    // and the stand-in's gold for the first rank.
    private const int DamageReward = 4, RankReward = 9;
    private const uint RankOneGold = 500;
    /// <summary>Roles in a world boss fight, and the level they fight in.</summary>
    private static readonly Dictionary<GameConnection, uint> s_inFight = new Dictionary<GameConnection, uint>();
    /// <summary>The clock that ends a role's fight when its time is up.</summary>
    private static readonly Dictionary<GameConnection, System.Threading.Timer> s_clocks = new Dictionary<GameConnection, System.Threading.Timer>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CG_Mobile_GetWorldBossListReq.wCmd] = OnList;
        s.Handlers[CG_Mobile_JoinWorldBossFightReq.wCmd] = OnJoin;
        s.Handlers[CGBroadcastWorldBossStatus.wCmd] = OnStatus;
        Action<GameConnection, byte[]> report = s.Handlers[CGSoloCopyFightReport.wCmd];
        s.Handlers[CGSoloCopyFightReport.wCmd] = (c, m) =>
        {
            if (!End(c, true))
            {
                report(c, m);
            }
        };
        Action<GameConnection, byte[]> loaded = s.Handlers[CGMobileCopyLoadingComplete.wCmd];
        s.Handlers[CGMobileCopyLoadingComplete.wCmd] = (c, m) =>
        {
            uint level;
            lock (s_inFight)
            {
                if (!s_inFight.TryGetValue(c, out level))
                {
                    level = 0;
                }
            }
            if (level == 0)
            {
                loaded(c, m);
                return;
            }
            CityHandlers.LeaveMap(c, m);
            c.Send(new GCMobileAICtrler { copyTypeID = level, copyTeamID = c.Account.PlayerID, ctrlerPlayerID = c.Account.PlayerID });
            c.Send(new GCPlayerSceneLoadedAck());
            Dictionary<string, string> boss = Bosses().Find(r => r["LevelID"] == level.ToString());
            lock (s_inFight)
            {
                s_clocks[c] = new System.Threading.Timer(o => End(c, false), null, long.Parse(boss["FightLastTime"]) * 1000L, System.Threading.Timeout.Infinite);
            }
        };
        Action<GameConnection, byte[]> leave = s.Handlers[CGMobileLeaveCopyReq.wCmd];
        s.Handlers[CGMobileLeaveCopyReq.wCmd] = (c, m) =>
        {
            End(c, null);
            leave(c, m);
        };
    }

    /// <summary>The world boss table's rows (ID, then its columns by name).</summary>
    private static List<Dictionary<string, string>> Bosses()
    {
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "WorldBoss_mobile.csv"));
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

    /// <summary>The bosses of the table; the first one's fight is on.</summary>
    private static void OnList(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        GC_Mobile_GetWorldBossListRst rst = new GC_Mobile_GetWorldBossListRst();
        List<Dictionary<string, string>> bosses = Bosses();
        for (int i = 0; i < bosses.Count && i < rst.arrayWorldBoss.Length; i++)
        {
            rst.arrayWorldBoss[i] = uint.Parse(bosses[i]["ID"]);
        }
        if (bosses.Count > 0)
        {
            rst.curOpenWorldBossId = rst.arrayWorldBoss[0];
            rst.curOpenWorldBossState = (int)EWorldBossActiveState.E_WBAT_Fighting;
        }
        c.Send(rst);
    }

    /// <summary>The main screen's entry: the state of the boss whose fight is on, and its fight's time.</summary>
    private static void OnStatus(GameConnection c, byte[] m)
    {
        List<Dictionary<string, string>> bosses = Bosses();
        if (c.Role == null || bosses.Count == 0)
        {
            return;
        }
        c.Send(new GCBroadcastWorldBossStatus { worldBossID = uint.Parse(bosses[0]["ID"]), worldBossStatus = (int)EWorldBossActiveState.E_WBAT_Fighting, time = ulong.Parse(bosses[0]["FightLastTime"]) });
    }

    /// <summary>A role's fight ends (passed or not, passed with its rewards; null: he left); false when he is in none.</summary>
    private static bool End(GameConnection c, bool? passed)
    {
        uint level;
        lock (s_inFight)
        {
            System.Threading.Timer clock;
            if (s_clocks.TryGetValue(c, out clock))
            {
                clock.Dispose();
                s_clocks.Remove(c);
            }
            if (!s_inFight.Remove(c, out level))
            {
                return false;
            }
        }
        if (passed == true)
        {
            List<MsgBase> given;
            lock (c.World.Lock)
            {
                given = Won(c, Bosses().Find(b => b["LevelID"] == level.ToString())["BossID"], RankOneGold);
            }
            given.ForEach(c.Send);
        }
        if (passed != null)
        {
            c.Send(new GCMobileWorldBossFightingEnd { isPassed = passed.Value });
        }
        return true;
    }

    /// <summary>A won boss fight's rewards, the boss monster's experience (the damage reward) and gold
    /// (the rank reward), granted (heard in the city): their notices, for the fight's clearing.</summary>
    internal static List<MsgBase> Won(GameConnection c, string bossID, uint gold)
    {
        uint exp = uint.Parse(ShopHandlers.Table("Monster_mobile").Find(r => r["ID"] == bossID)["Exp"]);
        CityHandlers.SendInCity(c, RewardHandlers.Grant(c, new[] { new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, exp), new KeyValuePair<uint, uint>(RewardHandlers.GoldItem, gold) }));
        return new List<MsgBase> { new GCMobileGeneralRewardNtf { rewardType = DamageReward, exp = exp }, new GCMobileGeneralRewardNtf { rewardType = RankReward, gold = gold } };
    }

    /// <summary>Joining the boss whose fight is on: the role goes to the boss's level.</summary>
    private static void OnJoin(GameConnection c, byte[] m)
    {
        CG_Mobile_JoinWorldBossFightReq req = new CG_Mobile_JoinWorldBossFightReq();
        req.FromByteArray(m, 0, m.Length);
        if (c.Role == null)
        {
            return;
        }
        Dictionary<string, string> boss = Bosses().Find(r => r["ID"] == req.worldBossId.ToString());
        if (boss == null)
        {
            c.Send(new GC_Mobile_JoinWorldBossFightRst { worldBossId = req.worldBossId, responseCode = Refused });
            return;
        }
        uint level = uint.Parse(boss["LevelID"]);
        lock (s_inFight)
        {
            s_inFight[c] = level;
        }
        List<MsgBase> counted;
        lock (c.World.Lock)
        {
            counted = TaskHandlers.Count(c.Role, RoutineWorldBoss);
        }
        counted.ForEach(c.Send);
        c.Send(new GC_Mobile_JoinWorldBossFightRst { worldBossId = req.worldBossId, responseCode = (int)EJoinWorldBossFightResponseCode.E_JWBFRC_SUCCESS });
        c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = level });
    }
}
