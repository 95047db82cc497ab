// Stands in for the game server's manor (union fight) service (job 20), its smallest part: a
// union member joins a manor fight (a row of the union fight table) and is sent to the fight's
// level (the scene-loaded handshake answered for it); the fight's end (a test's call: the stand-in runs no fight and counts no kills) names
// the winning union to everyone who joined it. Fighters are kept in memory by union and fight.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

public static class ManorHandlers
{
    // No code names a refusal of the fight request; any value but 0 is one for the client.
    private const int Refused = -1;
    private static readonly ConditionalWeakTable<GuildHandlers.Guild, Dictionary<byte, List<GameConnection>>> ms_fights = new ConditionalWeakTable<GuildHandlers.Guild, Dictionary<byte, List<GameConnection>>>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileUnionFightReq.wCmd] = OnFight;
        Action<GameConnection, byte[]> loaded = s.Handlers[CGMobileCopyLoadingComplete.wCmd];
        s.Handlers[CGMobileCopyLoadingComplete.wCmd] = (c, m) =>
        {
            if (InFight(c))
            {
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

    /// <summary>The level of the union fight table's row fightId, or 0.</summary>
    private static uint FightLevel(byte fightId)
    {
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "UnionFight_mobile.csv"));
        int column = Array.IndexOf(lines[0].Split(','), "LevelID");
        foreach (string line in lines)
        {
            string[] cells = line.Split(',');
            if (cells[0] == fightId.ToString())
            {
                return uint.Parse(cells[column]);
            }
        }
        return 0;
    }

    private static void OnFight(GameConnection c, byte[] m)
    {
        CGMobileUnionFightReq req = new CGMobileUnionFightReq();
        req.FromByteArray(m, 0, m.Length);
        uint level = FightLevel(req.fightId);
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

    /// <summary>The fight ends with the union as its winner (a test's call): each of its members
    /// who joined the fight is told so.</summary>
    public static void End(GameWorld w, GuildHandlers.Guild g, byte fightId)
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
