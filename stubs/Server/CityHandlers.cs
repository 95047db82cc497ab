// Stands in for the game server's city: who is in which map (GameRole.MapID); a client whose
// local player is set up in the city (CGClientPlayerInitComplete) is put in the city's map and told,
// once a stay, of the other roles there (GCGetOtherPlayerInfoInMC, four a message, then
// GCGetOtherPlayerInfoInMCEnd), and a client there that was told of no one yet is told of it the same
// way; a role's move (Move) goes to the clients of the other roles in its map (GCMobileMoveInfo);
// the money, skill point and experience events and the escort's result, which the client hears only
// in the city (SendInCity), go at once while its role is in the city's map, else wait till its player
// is set up there.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class CityHandlers
{
    private static readonly ConditionalWeakTable<GameWorld, List<GameConnection>> ms_inMaps = new ConditionalWeakTable<GameWorld, List<GameConnection>>();
    // The clients told of another role since their player entered the city: the client spawns every
    // role it knows at each list's end, so only a client told of no one yet can be told of a
    // newcomer without the roles it shows standing there twice.
    private static readonly ConditionalWeakTable<GameWorld, HashSet<GameConnection>> ms_showing = new ConditionalWeakTable<GameWorld, HashSet<GameConnection>>();
    // What a client hears only in the city (GameStateCity hooks the money, skill point and experience
    // data events and the escort's result; a level's rewards come while it is in the level), kept when
    // sent while its role is out of the city's map, till its player is set up there.
    private static readonly ConditionalWeakTable<GameConnection, List<MsgBase>> ms_held = new ConditionalWeakTable<GameConnection, List<MsgBase>>();

    public static void Register(GameServerStub s)
    {
        After(s, CGClientPlayerInitComplete.wCmd, OnPlayerInitComplete);
        // Selected (the city's map follows) or in a level: out of the city until its player is
        // set up there again.
        After(s, CGSelectRole.wCmd, LeaveMap);
        After(s, CGMobileCopyLoadingComplete.wCmd, LeaveMap);
        After(s, CGClientPlayerInitComplete.wCmd, (c, m) =>
        {
            List<MsgBase> held;
            lock (ms_held)
            {
                if (!ms_held.TryGetValue(c, out held))
                {
                    return;
                }
                ms_held.Remove(c);
            }
            held.ForEach(c.Send);
        });
    }

    /// <summary>Sends msgs at once while the client's role is in the city's map; else its money,
    /// skill point and experience events and escort results once the client's player is set up in
    /// the city (only GameStateCity hears them), the others (level-ups too) at once.</summary>
    internal static void SendInCity(GameConnection c, List<MsgBase> msgs)
    {
        Predicate<MsgBase> held = x => x is GCEscortResultNtf || x is GCObjEventMobile e && (e.eventType == (int)EDataEvent.DataEvent_GOLD || e.eventType == (int)EDataEvent.DataEvent_SKILLPOINT || e.eventType == (int)EDataEvent.DataEvent_EXP);
        lock (ms_held)
        {
            if (c.Role.MapID != c.World.CityMapID)
            {
                ms_held.GetValue(c, x => new List<MsgBase>()).AddRange(msgs.FindAll(held));
                msgs = msgs.FindAll(x => !held(x));
            }
        }
        msgs.ForEach(c.Send);
    }

    /// <summary>Runs then after the handler cmd has (if any).</summary>
    internal static void After(GameServerStub s, ushort cmd, Action<GameConnection, byte[]> then)
    {
        Action<GameConnection, byte[]> first;
        s.Handlers.TryGetValue(cmd, out first);
        s.Handlers[cmd] = (c, m) =>
        {
            first?.Invoke(c, m);
            then(c, m);
        };
    }

    /// <summary>Out of the city's map (the world boss's, the qualifying duel's and the union fight's
    /// levels, which answer their loading themselves, call it there).</summary>
    internal static void LeaveMap(GameConnection c, byte[] m)
    {
        lock (c.World.Lock)
        {
            if (c.Role != null)
            {
                c.Role.MapID = 0;
            }
        }
    }

    private static List<GameConnection> InMaps(GameWorld w)
    {
        return ms_inMaps.GetValue(w, x => new List<GameConnection>());
    }

    private static void OnPlayerInitComplete(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<GameRole> others = new List<GameRole>();
        List<GameConnection> there;
        lock (c.World.Lock)
        {
            // Told once a stay: the local player is made again (new equipment) in the same city.
            if (c.Role.MapID == c.World.CityMapID)
            {
                return;
            }
            c.Role.MapID = c.World.CityMapID;
            if (!InMaps(c.World).Contains(c))
            {
                InMaps(c.World).Add(c);
            }
            foreach (GameAccount a in c.World.Accounts.Values)
            {
                others.AddRange(a.Roles.FindAll(r => r != c.Role && r.MapID == c.Role.MapID));
            }
            HashSet<GameConnection> showing = ms_showing.GetValue(c.World, x => new HashSet<GameConnection>());
            there = InMaps(c.World).FindAll(x => x != c && x.Role != null && x.Role.MapID == c.Role.MapID && !showing.Contains(x));
            showing.UnionWith(there);
            if (others.Count > 0)
            {
                showing.Add(c);
            }
            else
            {
                showing.Remove(c);
            }
        }
        for (int i = 0; i < others.Count; i += 4)
        {
            GCGetOtherPlayerInfoInMC page = new GCGetOtherPlayerInfoInMC();
            for (int k = 0; k < 4 && i + k < others.Count; k++)
            {
                Fill(page.remotePlayerInfoList[k], others[i + k]);
            }
            c.Send(page);
        }
        c.Send(new GCGetOtherPlayerInfoInMCEnd { end = true });
        foreach (GameConnection x in there)
        {
            GCGetOtherPlayerInfoInMC page = new GCGetOtherPlayerInfoInMC();
            Fill(page.remotePlayerInfoList[0], c.Role);
            x.Send(page);
            x.Send(new GCGetOtherPlayerInfoInMCEnd { end = true });
        }
    }

    private static void Fill(RemotePlayerInfoForMC p, GameRole r)
    {
        p.playerID = (uint)r.ID;
        p.playerRoleName = r.Name;
        p.playerRoleLevel = r.Level;
        p.playerRoleJob = (uint)r.Job;
        p.playerMaxHp = p.playerMaxMp = 100;
    }

    /// <summary>Role r moves towards pos (hundredths of a unit) at speed (0 stops it, facing yaw):
    /// the clients of the other roles in its map are told.</summary>
    public static void Move(GameWorld w, GameRole r, PosInMsg_CSharp pos, float yaw, float speed)
    {
        List<GameConnection> to;
        lock (w.Lock)
        {
            to = InMaps(w).FindAll(x => x.Role != null && x.Role != r && r.MapID != 0 && x.Role.MapID == r.MapID);
        }
        foreach (GameConnection x in to)
        {
            x.Send(new GCMobileMoveInfo { playerID = (uint)r.ID, pos = pos, yaw = yaw, speed = speed });
        }
    }
}
