// Stands in for the game server's tower and abyss logic (job 33): a new role's tower state (no floor
// climbed, none held); each role's abyss floors (the levels the client drew for them, passed floors
// and unclaimed chests) are kept in memory, and each request is answered with the game's own reply
// message, built from the request and that state.
using System;
using System.Runtime.CompilerServices;

public static class TowerHandlers
{
    // Tower-master challenges a day (the count travels in nextChallengeTime).
    private const ulong ChallengeTimes = 3;

    private static readonly ConditionalWeakTable<GameRole, AbyssSys> s_abyss = new ConditionalWeakTable<GameRole, AbyssSys>();

    public static void Register(GameServerStub s)
    {
        // The tower: the role's own climbing state, then the floors' holders (nobody holds one yet).
        s.Handlers[CGGetTowerInfoReq.wCmd] = (c, m) =>
        {
            if (c.Role == null)
            {
                return;
            }
            c.Send(new GCGetSelfTowerInfoRes { nextChallengeTime = ChallengeTimes });
            c.Send(new GCGetTowerInfoRes());
        };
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
