// Stands in for the game server's sign-in, total-login, online and reach-level reward logic:
// each role's state is kept in memory, and each request is answered with the game's own reply
// message, built from the request and that state. A reward taken grants what its table row names
// (signsysconf: the day's row; TotalLogin_mobile; onlinerewards: the stage's row) before the reply;
// a level gift is the reach-level table's row of the role's job, at its level (its items granted).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class SignHandlers
{
    /// <summary>What the server keeps per role for these rewards.</summary>
    private class SignState
    {
        public SignDailySys Sign = new SignDailySys();
        public LoginSevenDaysGiftStruct TotalLogin = new LoginSevenDaysGiftStruct();
        public int OnlineStep = 1;
        public DateTime OnlineReadyAt;
        public RewardToReachLevel ReachLevel = new RewardToReachLevel();
    }

    // The seconds online a new role starts with, counted towards the first stage (tests skip the wait).
    public static int OnlineSecondsAtStart = 0;
    // Non-zero answers a refused claim (a gift already taken, a reward not ready yet).
    private const int Refused = 1;

    private static Dictionary<string, string[]> s_totalLogin, s_online, s_sign, s_reachLevel;

    private static readonly ConditionalWeakTable<GameRole, SignState> s_states = new ConditionalWeakTable<GameRole, SignState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetSignDailySysInfoReq.wCmd] = (c, m) => Answer(c, st => new GCGetSignDailySysInfoRes { signDailySys = st.Sign });
        s.Handlers[CGGetSignGiftReq.wCmd] = (c, m) => Answer(c, (st, given) => OnSignGift(c, st, given));
        s.Handlers[CGGetLoginSevenGiftStatusReq.wCmd] = (c, m) => Answer(c, st => new GCGetLoginSevenGiftStatusRes { result = st.TotalLogin });
        s.Handlers[CGGetLoginSevenGiftReq.wCmd] = (c, m) =>
        {
            CGGetLoginSevenGiftReq req = new CGGetLoginSevenGiftReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, (st, given) => OnTotalLoginGift(c, st, req.ID_Config, given));
        };
        s.Handlers[CGMobileQueryOnlineRewardStateReq.wCmd] = (c, m) => Answer(c, st => new GCMobileQueryOnlineRewardStateRst { step = st.OnlineStep, leftTime = LeftSeconds(st) });
        s.Handlers[CGMobileGetOnlineRewardReq.wCmd] = (c, m) => Answer(c, (st, given) => OnOnlineReward(c, st, given));
        s.Handlers[CGGetRewardToReachLevelInfo.wCmd] = (c, m) => Answer(c, st => new GCGetRewardToReachLevelInfo { info = st.ReachLevel });
        s.Handlers[CGReceiveReachLevelGiftReq.wCmd] = (c, m) =>
        {
            CGReceiveReachLevelGiftReq req = new CGReceiveReachLevelGiftReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, (st, given) => OnReachLevelGift(c, st, (int)req.giftID, given));
        };
    }

    private static void Answer(GameConnection c, Func<SignState, MsgBase> reply)
    {
        Answer(c, (st, given) => reply(st));
    }

    /// <summary>reply may grant rewards (the messages go out before the reply).</summary>
    private static void Answer(GameConnection c, Func<SignState, List<MsgBase>, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        List<MsgBase> given = new List<MsgBase>();
        lock (c.World.Lock)
        {
            msg = reply(s_states.GetValue(c.Role, NewState), given);
        }
        given.ForEach(c.Send);
        c.Send(msg);
    }

    /// <summary>Grants a row's items: the ids and counts in the columns named.</summary>
    private static void Grant(GameConnection c, string[] row, int[] ids, int[] nums, List<MsgBase> given)
    {
        List<KeyValuePair<uint, uint>> items = new List<KeyValuePair<uint, uint>>();
        for (int i = 0; i < ids.Length; i++)
        {
            items.Add(new KeyValuePair<uint, uint>(uint.Parse(row[ids[i]]), uint.Parse(row[nums[i]])));
        }
        given.AddRange(RewardHandlers.Grant(c, items));
    }

    /// <summary>A new role has logged in on its first day: day 1 of the total login can be taken,
    /// the rest not yet; the first online stage counts down its time from now.</summary>
    private static SignState NewState(GameRole role)
    {
        SignState st = new SignState();
        st.Sign.nextResetSignTime = (ulong)new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
        st.TotalLogin.loginNum = 1;
        for (int i = 1; i < st.TotalLogin.revStatus.Length; i++)
        {
            st.TotalLogin.revStatus[i] = (uint)(i == 1 ? CurSevenDaysGiftStatus.Can_Rev_SevenDaysGift : CurSevenDaysGiftStatus.No_Rev_SevenDaysGift);
        }
        st.OnlineReadyAt = DateTime.UtcNow.AddSeconds(StageSeconds(1) - OnlineSecondsAtStart);
        return st;
    }

    /// <summary>Today's base gift once (the row of the day signed: the days signed before, plus
    /// one); the VIP gift needs a VIP level, which nobody has (unpaid).</summary>
    private static MsgBase OnSignGift(GameConnection c, SignState st, List<MsgBase> given)
    {
        GCGetSignGiftRes rst = new GCGetSignGiftRes { result = Refused };
        string[] row;
        if (!st.Sign.alreadyReceiveBaseGift && Table("signsysconf", ref s_sign).TryGetValue((st.Sign.alreadyReceiveNum + 1).ToString(), out row))
        {
            Grant(c, row, new[] { 1 }, new[] { 2 }, given);
            st.Sign.alreadyReceiveBaseGift = true;
            st.Sign.alreadyReceiveNum++;
            rst.result = 0;
        }
        rst.alreadyReceiveBaseGift = st.Sign.alreadyReceiveBaseGift;
        rst.alreadyReceiveVipGift = st.Sign.alreadyReceiveVipGift;
        return rst;
    }

    /// <summary>The table row (of the role's job) has its TotalDay; a day that can be taken becomes
    /// taken and its items are granted.</summary>
    private static MsgBase OnTotalLoginGift(GameConnection c, SignState st, uint configID, List<MsgBase> given)
    {
        string[] row;
        int day;
        uint[] status = st.TotalLogin.revStatus;
        if (!Table("TotalLogin_mobile", ref s_totalLogin).TryGetValue(configID.ToString(), out row) || row[1] != ((E_JOB_TYPE)c.Role.Job).ToString()
            || !int.TryParse(row[2], out day) || day >= status.Length || status[day] != (uint)CurSevenDaysGiftStatus.Can_Rev_SevenDaysGift)
        {
            return new GCGetLoginSevenGiftRes { result = Refused };
        }
        status[day] = (uint)CurSevenDaysGiftStatus.Already_Rev_SevenDaysGift;
        Grant(c, row, new[] { 3, 5, 7, 9, 11 }, new[] { 4, 6, 8, 10, 12 }, given);
        return new GCGetLoginSevenGiftRes { result = (int)ELoginSevenDaysRst.E_LoginSevenDays_OK };
    }

    /// <summary>A stage's time online before it is ready (its onlinerewards row's DemandTime).</summary>
    private static int StageSeconds(int step)
    {
        string[] row;
        return Table("onlinerewards", ref s_online).TryGetValue(step.ToString(), out row) ? int.Parse(row[1]) : 0;
    }

    private static uint LeftSeconds(SignState st)
    {
        return (uint)Math.Max(0, Math.Ceiling((st.OnlineReadyAt - DateTime.UtcNow).TotalSeconds));
    }

    /// <summary>A ready stage is taken (its row's rewards granted) and the next one starts counting
    /// its own time; early claims are refused.</summary>
    private static MsgBase OnOnlineReward(GameConnection c, SignState st, List<MsgBase> given)
    {
        GCMobileGetOnlineRewardRst rst = new GCMobileGetOnlineRewardRst { errCode = Refused };
        string[] row;
        if (st.OnlineStep > 0 && LeftSeconds(st) == 0 && Table("onlinerewards", ref s_online).TryGetValue(st.OnlineStep.ToString(), out row))
        {
            Grant(c, row, new[] { 2, 3, 4 }, new[] { 5, 6, 7 }, given);
            st.OnlineStep = Table("onlinerewards", ref s_online).ContainsKey((st.OnlineStep + 1).ToString()) ? st.OnlineStep + 1 : 0;
            st.OnlineReadyAt = DateTime.UtcNow.AddSeconds(StageSeconds(st.OnlineStep));
            rst.errCode = 0;
        }
        rst.newStep = st.OnlineStep;
        rst.newLeftTime = st.OnlineStep > 0 ? LeftSeconds(st) : 0;
        return rst;
    }

    /// <summary>A gift of the reach-level table once: the row of the role's job, at its level; its
    /// two items are granted.</summary>
    private static MsgBase OnReachLevelGift(GameConnection c, SignState st, int giftID, List<MsgBase> given)
    {
        GameRole role = c.Role;
        int[] got = st.ReachLevel.hasReceiveGift;
        int free = Array.IndexOf(got, 0);
        string[] row;
        if (!Table("ReachLevel_mobile", ref s_reachLevel).TryGetValue(giftID.ToString(), out row) || row[1] != ((E_JOB_TYPE)role.Job).ToString()
            || role.Level < int.Parse(row[2]) || free < 0 || Array.IndexOf(got, giftID) >= 0)
        {
            return new GCReceiveReachLevelGiftRes { result = Refused };
        }
        got[free] = giftID;
        Grant(c, row, new[] { 3, 5 }, new[] { 4, 6 }, given);
        return new GCReceiveReachLevelGiftRes { result = 0 };
    }

    /// <summary>A table of src/Resources by its first column (ID), rows split on commas.</summary>
    private static Dictionary<string, string[]> Table(string name, ref Dictionary<string, string[]> cache)
    {
        if (cache == null)
        {
            cache = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv")))
            {
                string[] cells = line.Split(',');
                cache[cells[0]] = cells;
            }
        }
        return cache;
    }
}
