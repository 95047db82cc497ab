// Stands in for the game server's arena and ranking logic (job 32): the in-group PvP leaders and
// the power, level and union boards are built from the roles the world keeps; each request is
// answered with the game's own reply message.
using System;
using System.Collections.Generic;

public static class ArenaHandlers
{
    public static void Register(GameServerStub s)
    {
        s.Handlers[CGIngroupPvpCurStatusReq.wCmd] = (c, m) => Answer(c, OnIngroupPvpStatus);
        s.Handlers[CGMobileFightingRankListReq.wCmd] = (c, m) => Answer(c, w => OnFightingRankList(w));
        s.Handlers[CGMobileFightingSelfRankReq.wCmd] = (c, m) => Answer(c, w => new GCMobileFightingSelfRankRst { selfRank = Ranked(w).IndexOf(c.Role) + 1 });
        s.Handlers[CGMobileLevelRankListReq.wCmd] = (c, m) => Answer(c, w => OnLevelRankList(w));
        s.Handlers[CGMobileUnionRankListReq.wCmd] = (c, m) => Answer(c, w => new GCMobileUnionRankListRst { isEnd = true });
    }

    private static void Answer(GameConnection c, Func<GameWorld, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(c.World);
        }
        c.Send(msg);
    }

    /// <summary>Every role of the world, highest level first (the server keeps no power).</summary>
    private static List<GameRole> Ranked(GameWorld w)
    {
        List<GameRole> roles = new List<GameRole>();
        foreach (GameAccount a in w.Accounts.Values)
        {
            roles.AddRange(a.Roles);
        }
        roles.Sort((x, y) => x.Level != y.Level ? y.Level.CompareTo(x.Level) : x.ID.CompareTo(y.ID));
        return roles;
    }

    /// <summary>One leader a job (slot = job): the highest-ranked role of that job.</summary>
    private static MsgBase OnIngroupPvpStatus(GameWorld w)
    {
        GCIngroupPvpCurStatusRst rst = new GCIngroupPvpCurStatusRst { curSeasonID = 1 };
        foreach (GameRole r in Ranked(w))
        {
            if (r.Job >= 0 && r.Job < rst.firstPlayers.Length && rst.firstPlayers[r.Job].playerInfo.roleUID == 0)
            {
                IngroupPvpRankPlayerInfo p = rst.firstPlayers[r.Job].playerInfo;
                p.roleUID = r.ID;
                p.playerRoleName = r.Name;
                p.playerRoleJob = (uint)r.Job;
            }
        }
        return rst;
    }

    /// <summary>The board on one page (five rows, the page the message holds).</summary>
    private static MsgBase OnFightingRankList(GameWorld w)
    {
        GCMobileFightingRankListRst rst = new GCMobileFightingRankListRst { isEnd = true };
        List<GameRole> roles = Ranked(w);
        for (int i = 0; i < roles.Count && i < rst.items.Length; i++)
        {
            rst.items[i] = new FightingRankListItem { roleId = roles[i].ID, roleName = roles[i].Name, roleLevel = (ushort)roles[i].Level, roleClass = roles[i].Job, roleRank = (uint)(i + 1) };
        }
        return rst;
    }

    private static MsgBase OnLevelRankList(GameWorld w)
    {
        GCMobileLevelRankListRst rst = new GCMobileLevelRankListRst { isEnd = true };
        List<GameRole> roles = Ranked(w);
        for (int i = 0; i < roles.Count && i < rst.items.Length; i++)
        {
            rst.items[i] = new LevelRankListItem { roleId = roles[i].ID, roleName = roles[i].Name, roleLevel = (ushort)roles[i].Level, roleClass = roles[i].Job, roleRank = (uint)(i + 1) };
        }
        return rst;
    }
}
