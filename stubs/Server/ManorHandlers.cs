// Stands in for the game server's manor (union fight) service, its smallest part: a
// union member joins a manor fight (a row of the union fight table) and is sent to the fight's
// level (the scene-loaded handshake answered for it); the fight ends when its time (the row's
// FightDuration, in seconds from the first member's joining) is up, and names the union (the
// stand-in pairs no unions and counts no kills: the union holds the manor) the winner to everyone
// who joined it. Fighters are kept in memory by union and fight.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

public static class ManorHandlers
{
    // No code names a refusal of the fight request; any value but 0 is one for the client.
    private const int Refused = -1;
    private static readonly ConditionalWeakTable<GuildHandlers.Guild, Dictionary<byte, List<GameConnection>>> ms_fights = new ConditionalWeakTable<GuildHandlers.Guild, Dictionary<byte, List<GameConnection>>>();
    private static readonly List<Timer> ms_timers = new List<Timer>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileUnionFightReq.wCmd] = OnFight;
        Action<GameConnection, byte[]> loaded = s.Handlers[CGMobileCopyLoadingComplete.wCmd];
        s.Handlers[CGMobileCopyLoadingComplete.wCmd] = (c, m) =>
        {
            if (InFight(c))
            {
                CityHandlers.LeaveMap(c, m);
                c.Send(new GCPlayerSceneLoadedAck());
            }
            else
            {
                loaded(c, m);
            }
        };
    }

    /// <summary>Whether the connection joined a fight of its union that has not ended.</summary>
    private static bool InFight(GameConnection c)
    {
        lock (c.World.Lock)
        {
            GuildHandlers.Guild g = c.Role == null ? null : GuildHandlers.Guilds(c.World).Find(x => x.Members.ContainsKey(c.Role));
            Dictionary<byte, List<GameConnection>> fights;
            return g != null && ms_fights.TryGetValue(g, out fights) && fights.Values.Any(f => f.Contains(c));
        }
    }

    /// <summary>The column of the union fight table's row fightId, or 0.</summary>
    private static uint FightCell(byte fightId, string column)
    {
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "UnionFight_mobile.csv"));
        int at = Array.IndexOf(lines[0].Split(','), column);
        foreach (string line in lines)
        {
            string[] cells = line.Split(',');
            if (cells[0] == fightId.ToString())
            {
                return uint.Parse(cells[at]);
            }
        }
        return 0;
    }

    private static void OnFight(GameConnection c, byte[] m)
    {
        CGMobileUnionFightReq req = new CGMobileUnionFightReq();
        req.FromByteArray(m, 0, m.Length);
        uint level = FightCell(req.fightId, "LevelID");
        GuildHandlers.Guild g = null;
        lock (c.World.Lock)
        {
            if (c.Role != null)
            {
                g = GuildHandlers.Guilds(c.World).Find(x => x.Members.ContainsKey(c.Role));
            }
            if (g != null && level != 0)
            {
                Dictionary<byte, List<GameConnection>> fights = ms_fights.GetOrCreateValue(g);
                List<GameConnection> fighters;
                if (!fights.TryGetValue(req.fightId, out fighters))
                {
                    fighters = fights[req.fightId] = new List<GameConnection>();
                    GameWorld w = c.World;
                    GuildHandlers.Guild union = g;
                    byte fightId = req.fightId;
                    lock (ms_timers)
                    {
                        ms_timers.Add(new Timer(x => End(w, union, fightId), null, FightCell(fightId, "FightDuration") * 1000L, Timeout.Infinite));
                    }
                }
                if (!fighters.Contains(c))
                {
                    fighters.Add(c);
                }
            }
        }
        if (g == null || level == 0)
        {
            c.Send(new GCMobileUnionFightRst { fightId = req.fightId, rst = Refused });
            return;
        }
        c.Send(new GCMobileUnionFightRst { fightId = req.fightId });
        c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = level });
    }

    /// <summary>The fight's time is up: the union is its winner, and each of its members who
    /// joined the fight is told so.</summary>
    private static void End(GameWorld w, GuildHandlers.Guild g, byte fightId)
    {
        List<GameConnection> fighters;
        GCMobileUnionFightEndNtf ntf = new GCMobileUnionFightEndNtf { fightId = fightId };
        lock (w.Lock)
        {
            Dictionary<byte, List<GameConnection>> fights;
            if (!ms_fights.TryGetValue(g, out fights) || !fights.TryGetValue(fightId, out fighters))
            {
                return;
            }
            fights.Remove(fightId);
            ntf.winUnionId = g.Info.simpleInfo.unionID;
            ntf.scones[0].unionID = g.Info.simpleInfo.unionID;
            ntf.scones[0].unionName = g.Info.simpleInfo.unionName;
        }
        foreach (GameConnection c in fighters)
        {
            c.Send(ntf);
        }
    }
}
