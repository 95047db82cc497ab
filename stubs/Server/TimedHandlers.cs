// Stands in for the game server's timed modes beyond the dungeon boss: the golden castle
// (golden hall) war. The hall is held by the union that last broke it, else by the world's oldest
// union (none while there is none); its war is on, and lasts WarSeconds from the first look at the
// hall. Entering the war is the copy entry BattleHandlers
// answers (copy 2, the war's level); once the war's level has loaded, the war ends when its time
// is up: nobody broke the hall, so its guard union holds it. An attacker who breaks the hall's
// crystal (the level's report of its fight, sent when the crystal falls) ends it lost for the guard.
// Its thunder info (785) tells of no thunder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

public static class TimedHandlers
{
    /// <summary>The golden castle war's copy (its level's ID), as the client enters it.</summary>
    private const uint GoldenCastleCopy = 2;
    /// <summary>A war's length in seconds (the real server's schedule; a test may shorten it).</summary>
    public static uint WarSeconds = 1800;

    private static readonly object s_lock = new object();
    private static GoldenHallInfo s_hall;
    /// <summary>The union whose member last broke the hall's crystal: the hall's holder since.</summary>
    private static GuildHandlers.Guild s_winner;
    private static DateTime s_warEnd;
    /// <summary>Roles in the war's copy, and the timer that ends the war for them.</summary>
    private static readonly Dictionary<GameConnection, Timer> s_inWar = new Dictionary<GameConnection, Timer>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGoldenHallInfoReq.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                c.Send(new GCGoldenHallInfoRst { goldenHallInfo = Hall(c.World) });
            }
        };
        // The thunder info: no thunder is taken here (the use request goes unanswered), so none is
        // left to use and none has struck.
        s.Handlers[CGGoldenHallThunderInfoReq.wCmd] = (c, m) => c.Send(new GCGoldenHallThunderInfoRst());
        CityHandlers.After(s, CGMobileCopyTeamReq.wCmd, (c, m) =>
        {
            CGMobileCopyTeamReq req = new CGMobileCopyTeamReq();
            req.FromByteArray(m, 0, m.Length);
            lock (s_lock)
            {
                Timer t;
                if (s_inWar.TryGetValue(c, out t))
                {
                    t.Dispose();
                    s_inWar.Remove(c);
                }
                if (req.reqType == NetworkProxy.COPY_TEAM_REQ_ENTER && req.copyTypeID == GoldenCastleCopy)
                {
                    s_inWar[c] = null;
                }
            }
        });
        CityHandlers.After(s, CGMobileCopyLoadingComplete.wCmd, OnWarLoaded);
        Action<GameConnection, byte[]> report = s.Handlers[CGSoloCopyFightReport.wCmd];
        s.Handlers[CGSoloCopyFightReport.wCmd] = (c, m) =>
        {
            if (!OnCrystalBroken(c))
            {
                report(c, m);
            }
        };
        CityHandlers.After(s, CGMobileLeaveCopyReq.wCmd, (c, m) =>
        {
            lock (s_lock)
            {
                Timer t;
                if (s_inWar.TryGetValue(c, out t) && t != null)
                {
                    t.Dispose();
                }
                s_inWar.Remove(c);
            }
        });
    }

    /// <summary>The hall: held by its last winner (else the world's oldest union), its war on (state 1) until the war's end.</summary>
    private static GoldenHallInfo Hall(GameWorld w)
    {
        GuildHandlers.Guild holder;
        lock (w.Lock)
        {
            holder = GuildHandlers.Guilds(w).Contains(s_winner) ? s_winner : GuildHandlers.Guilds(w).FirstOrDefault();
        }
        lock (s_lock)
        {
            if (s_hall == null || DateTime.UtcNow >= s_warEnd)
            {
                s_warEnd = DateTime.UtcNow.AddSeconds(WarSeconds);
                s_hall = new GoldenHallInfo { curState = 1, crystalHP = 10000, crystalHPMax = 10000 };
                s_hall.stateEndTime = (uint)new DateTimeOffset(s_warEnd).ToUnixTimeSeconds();
            }
            s_hall.guardUnionID = holder == null ? 0 : holder.Info.simpleInfo.unionID;
            s_hall.guardUnionName = holder == null ? string.Empty : holder.Info.simpleInfo.unionName;
            return s_hall;
        }
    }

    /// <summary>The crystal broken by an attacker in the war: his war ends, the guard union lost the hall
    /// to his (the war's next round starts at the next look). False for another copy's report.</summary>
    private static bool OnCrystalBroken(GameConnection c)
    {
        GoldenHallInfo hall;
        GuildHandlers.Guild his;
        lock (c.World.Lock)
        {
            his = GuildHandlers.Guilds(c.World).Find(g => g.Roles.Contains(c.Role));
        }
        lock (s_lock)
        {
            Timer t;
            if (!s_inWar.TryGetValue(c, out t))
            {
                return false;
            }
            if (t != null)
            {
                t.Dispose();
            }
            s_inWar[c] = null;
            hall = s_hall;
            hall.crystalHP = 0;
            s_warEnd = DateTime.UtcNow;
            s_winner = his;
        }
        c.Send(new GCGoldenHallFightEnd { isGuardSucceed = false, guardUnionID = hall.guardUnionID, guardUnionName = hall.guardUnionName });
        return true;
    }

    /// <summary>The war's level has loaded: when the war's time is up the hall's guard union has held it.</summary>
    private static void OnWarLoaded(GameConnection c, byte[] m)
    {
        GoldenHallInfo hall = Hall(c.World);
        lock (s_lock)
        {
            if (!s_inWar.ContainsKey(c) || s_inWar[c] != null)
            {
                return;
            }
            TimeSpan left = s_warEnd - DateTime.UtcNow;
            s_inWar[c] = new Timer(o =>
            {
                lock (s_lock)
                {
                    if (!s_inWar.ContainsKey(c))
                    {
                        return;
                    }
                }
                c.Send(new GCGoldenHallFightEnd { isGuardSucceed = true, guardUnionID = hall.guardUnionID, guardUnionName = hall.guardUnionName });
            }, null, left < TimeSpan.Zero ? TimeSpan.Zero : left, Timeout.InfiniteTimeSpan);
        }
    }
}
