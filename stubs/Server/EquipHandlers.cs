// Stands in for the game server's equipment logic (jobs 9-11): another role's details and worn
// equipment for the look-up screen, each answered with the game's own reply message built from
// the request and the roles GameWorld keeps. Wearing and taking off go through BagHandlers' move.
using System;
using System.Collections.Generic;

public static class EquipHandlers
{
    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetFriendDetailInfoReq.wCmd] = OnRoleDetail;
    }

    private static T Read<T>(T msg, byte[] m) where T : MsgBase
    {
        msg.FromByteArray(m, 0, m.Length);
        return msg;
    }

    private static GameRole FindRole(GameWorld world, ulong id)
    {
        foreach (GameAccount a in world.Accounts.Values)
        {
            GameRole r = a.Roles.Find(x => x.ID == id);
            if (r != null)
            {
                return r;
            }
        }
        return null;
    }

    /// <summary>The looked-up role's name, level, job and the 8 cells of its equipment bag.</summary>
    private static void OnRoleDetail(GameConnection c, byte[] m)
    {
        CGGetFriendDetailInfoReq req = Read(new CGGetFriendDetailInfoReq(), m);
        GCGetFriendDetailInfoRst rst = new GCGetFriendDetailInfoRst();
        lock (c.World.Lock)
        {
            GameRole r = FindRole(c.World, req.targetId);
            if (r == null)
            {
                return;
            }
            RemotePlayerInfo info = rst.remoteInfo;
            info.roleUID = r.ID;
            info.playerRoleName = r.Name;
            info.playerRoleLevel = r.Level;
            info.playerRoleJob = (uint)r.Job;
            info.playerCurHp = info.playerMaxHp = 100;
            info.playerCurMp = info.playerMaxMp = 100;
            List<ItemInMsg_CSharp> equips;
            if (r.Bags.TryGetValue((int)BagType.EquipBlob, out equips))
            {
                for (int i = 0; i < info.playerEquip.Length && i < equips.Count; i++)
                {
                    if (equips[i] != null)
                    {
                        info.playerEquip[i] = equips[i];
                    }
                }
            }
        }
        c.Send(rst);
    }
}
