// Stands in for the game server's friend service, kept in memory per role: its friends,
// the roles asking to befriend it, the action point gifts friends sent it and not yet taken, and
// how many it took today. The friend list goes out with the invitations (both with the roles'
// names) and the gift counts (the client asks for the list alone, on entering the city and
// opening the friend screen). A friend
// request waits among the target's invitations until the target agrees or refuses; agreeing
// makes both friends. A friend may be sent one gift a day; taking one is counted against the day's
// limit and adds its points to the role's action points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class FriendHandlers
{
    public class FriendState
    {
        public List<ulong> Friends = new List<ulong>();
        public List<ulong> Invites = new List<ulong>();
        public HashSet<ulong> SentAPTo = new HashSet<ulong>();
        public HashSet<ulong> APFrom = new HashSet<ulong>();
        public uint RecvTimes;
    }

    private const int Ok = 68000;
    private const int RecvLimit = 68010;
    // The client's text for a gift not sent; any other code refuses (the client names none: an
    // invitation refused and an agreement to one no longer there show their OperationFeedback row,
    // a deletion refused shows nothing).
    private const int SendRefused = 68010;
    private const int Refused = 68001, AgreeRefused = 68002;
    private const uint RecvTimesPerDay = 10;
    private const byte APPerGift = 2;
    private static readonly ConditionalWeakTable<GameRole, FriendState> ms_states = new ConditionalWeakTable<GameRole, FriendState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetFriendListReq.wCmd] = s.Handlers[CGGetFriendInviteListReq.wCmd] = s.Handlers[CGGetFriendRecvAPInfoReq.wCmd] = (c, m) => SendAll(c);
        s.Handlers[CGAddFriendReq.wCmd] = OnAdd;
        s.Handlers[CGAgreeFriendReq.wCmd] = OnAgree;
        s.Handlers[CGDelFriendReq.wCmd] = OnDel;
        s.Handlers[CGFriendSendAPReq.wCmd] = (c, m) =>
        {
            CGFriendSendAPReq req = Read(new CGFriendSendAPReq(), m);
            int rst;
            lock (c.World.Lock)
            {
                rst = SendAP(c.World, c.Role, req.targetRoleUID) ? Ok : SendRefused;
            }
            c.Send(new GCFriendSendAPRst { errorCode = rst });
        };
        s.Handlers[CGFriendBatchSendAPReq.wCmd] = (c, m) =>
        {
            int sent = 0;
            lock (c.World.Lock)
            {
                foreach (ulong id in State(c.Role).Friends.ToList())
                {
                    sent += SendAP(c.World, c.Role, id) ? 1 : 0;
                }
            }
            c.Send(new GCFriendBatchSendAPRst { errorCode = sent > 0 ? Ok : SendRefused });
        };
        s.Handlers[CGFriendRecvAPReq.wCmd] = (c, m) =>
        {
            CGFriendRecvAPReq req = Read(new CGFriendRecvAPReq(), m);
            GCFriendRecvAPRst rst = new GCFriendRecvAPRst();
            GCObjEventMobile ap = null;
            lock (c.World.Lock)
            {
                int n = RecvAP(c.Role, new[] { req.targetRoleUID });
                rst.errorCode = n > 0 ? (int)EFriendRstType.EFriendRstType_RecvAPSuccess : State(c.Role).RecvTimes >= RecvTimesPerDay ? RecvLimit : Refused;
                rst.recvAPNum = (byte)(n * APPerGift);
                ap = n > 0 ? RewardHandlers.GiveActionPoints(c.Role, rst.recvAPNum) : null;
            }
            if (ap != null)
            {
                c.Send(ap);
            }
            c.Send(rst);
            SendAll(c);
        };
        s.Handlers[CGFriendBatchRecvAPReq.wCmd] = (c, m) =>
        {
            GCFriendBatchRecvAPRst rst = new GCFriendBatchRecvAPRst();
            GCObjEventMobile ap = null;
            lock (c.World.Lock)
            {
                int n = RecvAP(c.Role, State(c.Role).APFrom.ToList());
                rst.errorCode = n > 0 ? (int)EFriendRstType.EFriendRstType_RecvAPSuccess : State(c.Role).RecvTimes >= RecvTimesPerDay ? RecvLimit : Refused;
                rst.recvAPNum = (byte)(n * APPerGift);
                ap = n > 0 ? RewardHandlers.GiveActionPoints(c.Role, rst.recvAPNum) : null;
            }
            if (ap != null)
            {
                c.Send(ap);
            }
            c.Send(rst);
            SendAll(c);
        };
    }

    public static FriendState State(GameRole r)
    {
        return ms_states.GetValue(r, x => new FriendState());
    }

    private static GameRole Role(GameWorld w, ulong id)
    {
        return w.Accounts.Values.SelectMany(a => a.Roles).FirstOrDefault(r => r.ID == id);
    }

    /// <summary>A request from one role to another (the caller holds the world's lock).</summary>
    public static bool Invite(GameWorld w, GameRole from, ulong to)
    {
        GameRole target = Role(w, to);
        if (from == null || target == null || target == from || State(from).Friends.Contains(to) || State(target).Invites.Contains(from.ID))
        {
            return false;
        }
        State(target).Invites.Add(from.ID);
        return true;
    }

    /// <summary>Today's gift to a friend, once (the caller holds the world's lock).</summary>
    public static bool SendAP(GameWorld w, GameRole from, ulong to)
    {
        GameRole target = Role(w, to);
        if (from == null || target == null || !State(from).Friends.Contains(to) || !State(from).SentAPTo.Add(to))
        {
            return false;
        }
        State(target).APFrom.Add(from.ID);
        return true;
    }

    /// <summary>Takes the gifts of these friends, within the day's limit; how many were taken.</summary>
    private static int RecvAP(GameRole r, IEnumerable<ulong> from)
    {
        FriendState st = State(r);
        int n = 0;
        foreach (ulong id in from)
        {
            if (st.RecvTimes < RecvTimesPerDay && st.APFrom.Remove(id))
            {
                st.RecvTimes++;
                n++;
            }
        }
        return n;
    }

    private static FriendListItem Item(GameWorld w, FriendState st, ulong id)
    {
        return new FriendListItem { targetId = id, roleName = Role(w, id).Name, isCanRecvAP = st.APFrom.Contains(id) };
    }

    /// <summary>The friend list in pages of eight, the invitations in pages of ten, the gift counts.</summary>
    private static void SendAll(GameConnection c)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> replies = new List<MsgBase>();
        lock (c.World.Lock)
        {
            FriendState st = State(c.Role);
            for (int at = 0; at == 0 || at < st.Friends.Count; at += 8)
            {
                GCGetFriendListRst page = new GCGetFriendListRst { isListStart = at == 0, isListEnd = at + 8 >= st.Friends.Count };
                for (int i = 0; i < page.friendList.Length && at + i < st.Friends.Count; i++, page.validEleNum++)
                {
                    page.friendList[i] = Item(c.World, st, st.Friends[at + i]);
                }
                replies.Add(page);
            }
            for (int at = 0; at == 0 || at < st.Invites.Count; at += 10)
            {
                GCGetFriendInviteListRst page = new GCGetFriendInviteListRst { isListStart = at == 0, isListEnd = at + 10 >= st.Invites.Count };
                for (int i = 0; i < page.inviteList.Length && at + i < st.Invites.Count; i++, page.validEleNum++)
                {
                    page.inviteList[i] = new FriendInviteListItem { targetId = (uint)st.Invites[at + i], roleName = Role(c.World, st.Invites[at + i]).Name };
                }
                replies.Add(page);
            }
            replies.Add(new GCGetFriendRecvAPInfoRst { recvInfo = new FriendRecvAPInfo { curRecvTimes = st.RecvTimes, totalRecvTimes = RecvTimesPerDay } });
        }
        foreach (MsgBase msg in replies)
        {
            c.Send(msg);
        }
    }

    private static void OnAdd(GameConnection c, byte[] m)
    {
        CGAddFriendReq req = Read(new CGAddFriendReq(), m);
        bool ok;
        lock (c.World.Lock)
        {
            ok = Invite(c.World, c.Role, req.targetId);
        }
        c.Send(new GCAddFriendRst { rstCode = ok ? Ok : Refused });
    }

    private static void OnAgree(GameConnection c, byte[] m)
    {
        CGAgreeFriendReq req = Read(new CGAgreeFriendReq(), m);
        GCAgreeFriendRst rst = new GCAgreeFriendRst { isagree = req.isagree, targetId = req.targetId, rstCode = AgreeRefused };
        rst.newFriend.targetId = req.targetId;
        lock (c.World.Lock)
        {
            GameRole other = Role(c.World, req.targetId);
            FriendState st = c.Role == null ? null : State(c.Role);
            if (st != null && other != null && st.Invites.Remove(req.targetId))
            {
                if (req.isagree)
                {
                    st.Friends.Add(other.ID);
                    State(other).Friends.Add(c.Role.ID);
                    State(other).Invites.Remove(c.Role.ID);
                    rst.newFriend = Item(c.World, st, other.ID);
                }
                rst.rstCode = Ok;
            }
        }
        c.Send(rst);
    }

    private static void OnDel(GameConnection c, byte[] m)
    {
        CGDelFriendReq req = Read(new CGDelFriendReq(), m);
        GCDelFriendRst rst = new GCDelFriendRst { targetId = req.targetId, rstCode = Refused };
        lock (c.World.Lock)
        {
            GameRole other = Role(c.World, req.targetId);
            if (c.Role != null && other != null && State(c.Role).Friends.Remove(other.ID))
            {
                State(other).Friends.Remove(c.Role.ID);
                rst.rstCode = Ok;
            }
        }
        c.Send(rst);
    }
}
