// Stands in for the game server's tower and abyss logic: each role's tower climb (floors
// climbed, the floor being fought, when the day's floor reward comes again; nobody holds a floor)
// and abyss floors (the levels the client drew for them, passed floors and unclaimed chests, the
// floor being fought) are kept in memory, and each request is answered with the game's own reply
// message, built from the request and that state. A floor's fight is the level flow BattleHandlers
// answers: its clearing report (the client sends it on winning) passes the floor, so Register runs
// after BattleHandlers.Register and wraps those handlers.
using System;
using System.IO;
using System.Runtime.CompilerServices;

public static class TowerHandlers
{
    // Tower-master challenges a day (the count travels in nextChallengeTime).
    private const ulong ChallengeTimes = 3;
    // The routine task type of a tower floor climbed (DailyTask_mobile).
    private const int RoutineTower = 2;
    // The routine task type of an abyss floor cleared.
    private const int RoutineAbyss = 4;

    private static readonly ConditionalWeakTable<GameRole, AbyssSys> s_abyss = new ConditionalWeakTable<GameRole, AbyssSys>();

    /// <summary>A role's tower climb and the abyss floor it fights.</summary>
    private class Climb
    {
        public uint Floors;
        public uint Fighting;
        /// <summary>When the day's floor reward may be taken again (seconds since 1970; 0: now).</summary>
        public ulong RewardAgain;
        public int AbyssFighting;
    }

    private static readonly ConditionalWeakTable<GameRole, Climb> s_climbs = new ConditionalWeakTable<GameRole, Climb>();

    public static void Register(GameServerStub s)
    {
        // The tower: the role's own climbing state, then the floors' holders (nobody holds one yet).
        s.Handlers[CGGetTowerInfoReq.wCmd] = (c, m) =>
        {
            if (c.Role == null)
            {
                return;
            }
            GCGetSelfTowerInfoRes self;
            lock (c.World.Lock)
            {
                Climb me = Of(c.Role);
                self = new GCGetSelfTowerInfoRes { selfChallengePVETowerNum = (short)me.Floors, selfChallengePVELastTowerNum = me.Floors, oneButtonRewardUpdateTime = me.RewardAgain, nextChallengeTime = ChallengeTimes };
            }
            c.Send(self);
            c.Send(new GCGetTowerInfoRes());
        };
        // The start button: the floor after those climbed is fought (no tower master is challenged).
        s.Handlers[CGChallengeTowerReq.wCmd] = (c, m) =>
        {
            CGChallengeTowerReq req = new CGChallengeTowerReq();
            req.FromByteArray(m, 0, m.Length);
            if (c.Role == null)
            {
                return;
            }
            GCChallengeTowerRes rst = new GCChallengeTowerRes { floor = req.completeFloor + 1, result = 1 };
            lock (c.World.Lock)
            {
                Climb me = Of(c.Role);
                if (req.opponentID == 0 && req.completeFloor == me.Floors && FloorCoin(rst.floor) >= 0)
                {
                    me.Fighting = rst.floor;
                    rst.result = 0;
                }
            }
            c.Send(rst);
        };
        // The reward button: the last floor climbed's coin, times the multiple, once a day.
        s.Handlers[CGOneButtonGetTowerReward.wCmd] = (c, m) =>
        {
            CGOneButtonGetTowerReward req = new CGOneButtonGetTowerReward();
            req.FromByteArray(m, 0, m.Length);
            if (c.Role == null)
            {
                return;
            }
            GCObjEventMobile paid = null;
            lock (c.World.Lock)
            {
                Climb me = Of(c.Role);
                long coin = (long)FloorCoin(me.Floors) * Math.Max(1u, req.Multiple);
                if (coin > 0 && me.RewardAgain <= (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                {
                    paid = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GOLD, chgVal = (int)coin, originVal = (uint)c.Role.Gold };
                    c.Role.Gold += coin;
                    me.RewardAgain = (ulong)new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
                }
            }
            if (paid != null)
            {
                c.Send(paid);
            }
            c.Send(new GCOneButtonGetTowerReward { result = paid != null ? 0 : 1 });
        };
        // The add-energy button: a held floor's energy, lowered by tower-master fights, is filled for
        // crystals. Nobody holds a floor here, so the energy is full and the fill is refused.
        s.Handlers[CGMobileAddFullTowerEnergyReq.wCmd] = (c, m) =>
        {
            if (c.Role == null)
            {
                return;
            }
            c.Send(new GCMobileAddFullTowerEnergyRes { result = (int)TowerReturnCode.Tower_TYPE_EENERGY_ALREADY_FULL });
        };
        // Entering an abyss floor: the first floor not passed; the client then enters its level.
        s.Handlers[CGEnterAbyssLevelReq.wCmd] = (c, m) =>
        {
            CGEnterAbyssLevelReq req = new CGEnterAbyssLevelReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, a =>
            {
                int floor = Array.FindIndex(a.abyssLevel, 1, l => l.isLock);
                bool ok = floor > 0 && req.levelIndex == floor;
                Of(c.Role).AbyssFighting = ok ? floor : 0;
                return new GCEnterAbyssLevelRes { result = ok ? 0 : 1 };
            });
        };
        // A floor's level cleared (the client's clearing report, which BattleHandlers scores)
        // passes the tower floor or abyss floor fought; leaving the level ends the fight.
        After(s, CGSoloCopyFightReport.wCmd, c =>
        {
            Climb me = Of(c.Role);
            me.Floors = Math.Max(me.Floors, me.Fighting);
            if (me.Fighting > 0)
            {
                TaskHandlers.Count(c.Role, RoutineTower).ForEach(c.Send);
            }
            if (me.AbyssFighting > 0)
            {
                AbyssSys a = s_abyss.GetValue(c.Role, r => new AbyssSys { isFirst = true });
                a.abyssLevel[me.AbyssFighting].isLock = false;
                a.abyssLevel[me.AbyssFighting].canGetAward = true;
                a.isFirst = false;
                TaskHandlers.Count(c.Role, RoutineAbyss).ForEach(c.Send);
            }
            me.Fighting = 0;
            me.AbyssFighting = 0;
        });
        After(s, CGMobileLeaveCopyReq.wCmd, c =>
        {
            Of(c.Role).Fighting = 0;
            Of(c.Role).AbyssFighting = 0;
        });
        s.Handlers[CGGetAbyssLevelReq.wCmd] = (c, m) => Answer(c, a => AbyssLevels(a));
        s.Handlers[CGRefreshAbyssLevelReq.wCmd] = (c, m) =>
        {
            CGRefreshAbyssLevelReq req = new CGRefreshAbyssLevelReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, a => OnRefreshAbyss(a, req));
            // The client redraws its floors from the levels the server now holds.
            Answer(c, a => AbyssLevels(a));
        };
        s.Handlers[CGPassAbyssLevelReq.wCmd] = (c, m) =>
        {
            CGPassAbyssLevelReq req = new CGPassAbyssLevelReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, a => OnPassAbyss(a, req));
        };
        s.Handlers[CGGetAbyssLevelRewardReq.wCmd] = (c, m) =>
        {
            CGGetAbyssLevelRewardReq req = new CGGetAbyssLevelRewardReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, a => OnAbyssReward(a, (int)req.levelIndex));
        };
    }

    /// <summary>Whether the role entered an abyss floor that it fights now.</summary>
    internal static bool FightsAbyss(GameRole r)
    {
        return Of(r).AbyssFighting > 0;
    }

    private static Climb Of(GameRole r)
    {
        return s_climbs.GetValue(r, x => new Climb());
    }

    /// <summary>The tower floors the role has climbed (under the world's lock).</summary>
    internal static uint Floors(GameRole r)
    {
        return Of(r).Floors;
    }

    /// <summary>Runs update (under the world's lock) after the request's handler so far.</summary>
    private static void After(GameServerStub s, ushort cmd, Action<GameConnection> update)
    {
        Action<GameConnection, byte[]> prev = s.Handlers[cmd];
        s.Handlers[cmd] = (c, m) =>
        {
            prev(c, m);
            if (c.Role != null)
            {
                lock (c.World.Lock)
                {
                    update(c);
                }
            }
        };
    }

    /// <summary>A floor's daily reward coin (Tower_mobile's DailyRewardCoinBase); -1 for a floor the table lacks.</summary>
    private static float FloorCoin(uint floor)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "Tower_mobile.csv")))
        {
            // Floor,LevelID,Wave1,Wave2,Wave3,DailyRewardCoinBase,PVPRewardCoinPerHour
            string[] cells = line.Split(',');
            if (cells[0] == floor.ToString())
            {
                return float.Parse(cells[5], System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return floor == 0 ? 0 : -1;
    }

    private static void Answer(GameConnection c, Func<AbyssSys, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(s_abyss.GetValue(c.Role, r => new AbyssSys { isFirst = true }));
        }
        c.Send(msg);
    }

    private static MsgBase AbyssLevels(AbyssSys a)
    {
        return new GCGetAbyssLevelRes { abyssSys = a, alreadyOpen = true };
    }

    /// <summary>The client's draw becomes the floors' levels; passed floors keep theirs. A later
    /// refresh (not the day's first) counts.</summary>
    private static MsgBase OnRefreshAbyss(AbyssSys a, CGRefreshAbyssLevelReq req)
    {
        for (int i = 1; i < a.abyssLevel.Length && i < req.newLevelID.Length; i++)
        {
            if (a.abyssLevel[i].isLock)
            {
                a.abyssLevel[i].abyssLevelID = req.newLevelID[i];
            }
        }
        if (!req.first)
        {
            a.refreshLevelNum++;
        }
        return new GCRefreshAbyssLevelRes();
    }

    /// <summary>The first floor not passed may be passed (fought or swept); its chest waits.</summary>
    private static MsgBase OnPassAbyss(AbyssSys a, CGPassAbyssLevelReq req)
    {
        int floor = Array.FindIndex(a.abyssLevel, 1, l => l.isLock);
        bool ok = req.isSuccess && floor > 0 && req.levelIndex == floor && a.abyssLevel[floor].abyssLevelID != 0;
        if (ok)
        {
            a.abyssLevel[floor].isLock = false;
            a.abyssLevel[floor].canGetAward = true;
            a.isFirst = false;
        }
        return new GCPassAbyssLevelRes { levelIndex = req.levelIndex, isSuccess = ok, result = ok ? 0 : 1 };
    }

    private static MsgBase OnAbyssReward(AbyssSys a, int floor)
    {
        bool ok = floor > 0 && floor < a.abyssLevel.Length && a.abyssLevel[floor].canGetAward;
        if (ok)
        {
            a.abyssLevel[floor].canGetAward = false;
        }
        return new GCGetAbyssLevelRewardRes { result = ok ? 0 : 1 };
    }
}
