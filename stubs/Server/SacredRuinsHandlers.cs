// Stands in for the game server's sacred ruins: the ruins are open in the windows of the
// Sacredlevel table's rows (the status the ruins' screen asks for: open and the seconds left); the
// match button queues the role, and when the match time (the row's Teamtime) is up the role goes
// into the ruins' level through the copy entry BattleHandlers answers; the level's report of its
// fight (its guardians beaten) ends the ruins won for the role's group (no rewards: no table names
// them) with the role's statistics; cancelling leaves the queue. The stand-in matches each role
// alone (no other players, no relics).
using System;
using System.Collections.Generic;
using System.Threading;
using static GameHandlers;

public static class SacredRuinsHandlers
{
    /// <summary>The ruins' level, as the client enters it (GameStateCity_SacredRuins).</summary>
    private const uint RuinsLevel = 6017;
    /// <summary>The end notice's result for the group that won.</summary>
    private const int Won = 1;
    /// <summary>The match time in seconds; 0: the table row's Teamtime (a test may shorten it).</summary>
    public static uint MatchSeconds = 0;

    /// <summary>Roles queued (with the clock that ends their match) and roles in the ruins.</summary>
    private static readonly Dictionary<GameConnection, Timer> s_queued = new Dictionary<GameConnection, Timer>();
    private static readonly HashSet<GameConnection> s_inRuins = new HashSet<GameConnection>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGCrossBattleStatusReq.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                uint left = SecondsLeft(DateTime.Now);
                c.Send(new GCCrossBattleStatusRst { statusType = (int)(left > 0 ? ECrossBattleStatusType.ECBST_OPENING : ECrossBattleStatusType.ECBST_CLOSED), seconds = left });
            }
        };
        Action<GameConnection, byte[]> team = s.Handlers[CGMobileCopyTeamReq.wCmd];
        s.Handlers[CGMobileCopyTeamReq.wCmd] = (c, m) =>
        {
            CGMobileCopyTeamReq req = Read(new CGMobileCopyTeamReq(), m);
            if (req.copyTypeID != RuinsLevel || c.Role == null)
            {
                team(c, m);
            }
            else if (req.reqType == NetworkProxy.COPY_TEAM_REQ_ENTER)
            {
                Queue(c, req, team);
            }
            else
            {
                Cancel(c, req);
            }
        };
        Action<GameConnection, byte[]> report = s.Handlers[CGSoloCopyFightReport.wCmd];
        s.Handlers[CGSoloCopyFightReport.wCmd] = (c, m) =>
        {
            bool ended;
            lock (s_inRuins)
            {
                ended = s_inRuins.Remove(c);
            }
            if (!ended)
            {
                report(c, m);
                return;
            }
            // The end (the client's statistic screen opens on it), then the players' statistics:
            // the role alone in the blue group, with no kills or points (no other players, no relics).
            c.Send(new GCCrossBattleEndNoti { selfGroupResult = Won });
            GCCrossBattleEndPlayerInfoNoti players = new GCCrossBattleEndPlayerInfoNoti { eleNum = 1 };
            players.players[0].roleName = c.Role.Name;
            c.Send(players);
        };
        Action<GameConnection, byte[]> leave = s.Handlers[CGMobileLeaveCopyReq.wCmd];
        s.Handlers[CGMobileLeaveCopyReq.wCmd] = (c, m) =>
        {
            lock (s_inRuins)
            {
                s_inRuins.Remove(c);
            }
            leave(c, m);
        };
    }

    /// <summary>The seconds the ruins stay open at now: the first row whose window holds it (an end
    /// hour of 0 is midnight, an end not after the start is on the next day); 0 when closed.</summary>
    private static uint SecondsLeft(DateTime now)
    {
        foreach (Dictionary<string, string> row in ShopHandlers.Table("Sacredlevel"))
        {
            int start = int.Parse(row["starttime"]), end = int.Parse(row["endtime"]);
            if (end == 0)
            {
                end = 24;
            }
            if (end <= start)
            {
                end += 24;
            }
            DateTime st = now.Date.AddHours(start).AddMinutes(int.Parse(row["startmin"]));
            DateTime et = now.Date.AddHours(end).AddMinutes(int.Parse(row["endmin"]));
            if (st <= now && now < et)
            {
                return (uint)(et - now).TotalSeconds;
            }
        }
        return 0;
    }

    /// <summary>The match button: the role is queued while the ruins are open (closed, or queued
    /// already, it is refused), and goes in when the match time is up.</summary>
    private static void Queue(GameConnection c, CGMobileCopyTeamReq req, Action<GameConnection, byte[]> enter)
    {
        GCMobileCopyTeamRst rst = new GCMobileCopyTeamRst { copyTypeID = RuinsLevel, copyTeamID = c.Account.PlayerID };
        uint seconds = MatchSeconds;
        if (seconds == 0 && ShopHandlers.Table("Sacredlevel").Count > 0)
        {
            seconds = uint.Parse(ShopHandlers.Table("Sacredlevel")[0]["Teamtime"]);
        }
        lock (s_inRuins)
        {
            bool open = SecondsLeft(DateTime.Now) > 0;
            rst.rstType = (int)(!open ? ECopyTeamRstType.ECopyTeamActivityTobeClosed
                : s_queued.ContainsKey(c) ? ECopyTeamRstType.ECopyTeamAskForTeamTooFrequently : ECopyTeamRstType.ECopyTeamTeamQueuing);
            if (rst.rstType == (int)ECopyTeamRstType.ECopyTeamTeamQueuing)
            {
                byte[] m = new CGMobileCopyTeamReq { reqType = NetworkProxy.COPY_TEAM_REQ_ENTER, copyTypeID = RuinsLevel }.GetBytes();
                s_queued[c] = new Timer(o =>
                {
                    lock (s_inRuins)
                    {
                        Timer clock;
                        if (!s_queued.TryGetValue(c, out clock))
                        {
                            return;
                        }
                        clock.Dispose();
                        s_queued.Remove(c);
                        s_inRuins.Add(c);
                    }
                    enter(c, m);
                }, null, seconds * 1000L, Timeout.Infinite);
            }
        }
        c.Send(rst);
    }

    /// <summary>The cancel button: the role leaves the queue; not queued, the cancel is refused.</summary>
    private static void Cancel(GameConnection c, CGMobileCopyTeamReq req)
    {
        bool queued;
        lock (s_inRuins)
        {
            Timer clock;
            queued = s_queued.TryGetValue(c, out clock);
            if (queued)
            {
                clock.Dispose();
                s_queued.Remove(c);
            }
        }
        c.Send(new GCMobileCopyTeamRst
        {
            rstType = (int)(queued ? ECopyTeamRstType.ECopyTeamTeamQuitSuc : ECopyTeamRstType.ECopyTeamQuitTeamFailedNotInTeam),
            copyTypeID = RuinsLevel,
            copyTeamID = c.Account.PlayerID,
        });
    }
}
