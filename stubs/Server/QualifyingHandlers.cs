// Stands in for the game server's ranked challenge (qualifying): a rank list of the roles the
// world knows (in the order they are first seen: made first, ranked first); each role's
// challenges of the day (MsgType.QUALIFYING_DEFAULT_CHALLENGE_NUM, a minute apart; crystals buy
// the wait away or the count back), its records, the prayer's blessing (Buff 1, five minutes;
// the first prayer free, GameStateCity.QUALIFYING_PRAY_COST crystals a prayer made before), the
// daily reward by rank (QualifyingReward_mobile: gold and honor, once a reward day, which ends at
// 21:00 as the client's NotificationManager counts it; a role made since the last 21:00 waits for
// the next) and one worship a day. A challenge is granted at once: the client fights the rival
// (offline, an object of his own) on the arena duel's level and reports its end; a win over a
// better-ranked rival swaps their ranks and brings gold and honor (kept on GameRole). Apart from
// the reward day, the stand-in's day never ends.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class QualifyingHandlers
{
    private class Qualify
    {
        public int Left = MsgType.QUALIFYING_DEFAULT_CHALLENGE_NUM;
        public DateTime NextChallenge;
        public int Resets;
        public uint PickTime;
        public DateTime PrayUntil;
        public int Prays;
        public uint Worships;
        public bool Worshipped;
        public List<QualifyingChallengeRecord> Records = new List<QualifyingChallengeRecord>();
        /// <summary>The rival of the duel the role is in (null: none).</summary>
        public GameRole Rival;
    }

    // The rival is an object of his own in the duel, apart from the players' IDs.
    private const uint RivalObjectBase = 0x20000000;
    private const int WinGold = 500, WinHonor = 10, BlessingSeconds = MsgType.QUALIFYING_PRAY_CD_TIME;
    private const uint HonorItem = 65532;
    // The prayer's blessing (Buff_mobile).
    private const uint PrayBuff = 1;
    // The routine task type of a qualifying challenge fought (DailyTask_mobile).
    private const int RoutineQualifying = 3;
    // Seconds a role counts as made before it was (QualifyingTests sets it; 0 in play).
    public static uint Aged = 0;
    private static readonly ConditionalWeakTable<GameRole, Qualify> s_states = new ConditionalWeakTable<GameRole, Qualify>();
    private static readonly ConditionalWeakTable<GameWorld, List<GameRole>> s_ranks = new ConditionalWeakTable<GameWorld, List<GameRole>>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileQualifyingBaseInfoReq.wCmd] = (c, m) => Answer(c, () => BaseInfo(c));
        s.Handlers[CGMobileQualifyingMatchChallengeTargetReq.wCmd] = (c, m) => Answer(c, () => Targets(c));
        s.Handlers[CGMobileQualifyingChallengeReq.wCmd] = (c, m) => Answer(c, () => Challenge(c, Read(new CGMobileQualifyingChallengeReq(), m)));
        s.Handlers[CGMobileQualifyingRankListReq.wCmd] = (c, m) => Answer(c, () => RankList(c, Read(new CGMobileQualifyingRankListReq(), m).pageIndex));
        s.Handlers[CGMobileQualifyingChallengeRecordReq.wCmd] = (c, m) => Answer(c, () => RecordList(c, Read(new CGMobileQualifyingChallengeRecordReq(), m).pageIndex));
        s.Handlers[CGMobileQualifyingRankListRoleInfoReq.wCmd] = (c, m) => Answer(c, () => RoleInfo(c, Read(new CGMobileQualifyingRankListRoleInfoReq(), m)));
        s.Handlers[CGMobileQualifyingPrayReq.wCmd] = (c, m) => Answer(c, () => Pray(c));
        s.Handlers[CGMobileQualifyingPickRewardReq.wCmd] = (c, m) => Answer(c, () => PickReward(c));
        s.Handlers[CGMobileQualifyingWorshipReq.wCmd] = (c, m) => Answer(c, () => Worship(c, Read(new CGMobileQualifyingWorshipReq(), m)));
        s.Handlers[CGMobileQualifyingResetChallengeCDReq.wCmd] = (c, m) => Answer(c, () => ResetWait(c));
        s.Handlers[CGMobileQualifyingResetLeftCountReq.wCmd] = (c, m) => Answer(c, () => ResetCount(c));
        // The duel's loading, end and leave go in front of the arena's (registered before this).
        ArenaHandlers.Chain(s, CGMobileCopyLoadingComplete.wCmd, (c, m) =>
        {
            if (c.Role == null || Q(c.Role).Rival == null)
            {
                return false;
            }
            CityHandlers.LeaveMap(c, m);
            c.Send(new GCPlayerSceneLoadedAck());
            return true;
        }, false);
        ArenaHandlers.Chain(s, CGPvpSoloFightRst.wCmd, (c, m) =>
        {
            if (c.Role == null || Q(c.Role).Rival == null)
            {
                return false;
            }
            Answer(c, () => FightEnd(c, Read(new CGPvpSoloFightRst(), m).isWin));
            return true;
        }, false);
        ArenaHandlers.Chain(s, CGMobileLeaveCopyReq.wCmd, (c, m) =>
        {
            if (c.Role == null || Q(c.Role).Rival == null)
            {
                return false;
            }
            lock (c.World.Lock)
            {
                Q(c.Role).Rival = null;
            }
            c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = c.World.CityMapID });
            return true;
        }, false);
    }

    private static Qualify Q(GameRole r)
    {
        return s_states.GetValue(r, x => new Qualify());
    }

    /// <summary>The rank list: each role of the world, those first seen earlier (made earlier) first.</summary>
    private static List<GameRole> Ranks(GameWorld w)
    {
        List<GameRole> ranks = s_ranks.GetValue(w, x => new List<GameRole>());
        List<GameRole> fresh = new List<GameRole>();
        foreach (GameAccount a in w.Accounts.Values)
        {
            fresh.AddRange(a.Roles.FindAll(r => !ranks.Contains(r)));
        }
        fresh.Sort((x, y) => x.ID.CompareTo(y.ID));
        ranks.AddRange(fresh);
        return ranks;
    }

    private static uint RankOf(GameRole r, GameWorld w)
    {
        return (uint)(Ranks(w).IndexOf(r) + 1);
    }

    /// <summary>Seconds since the epoch.</summary>
    private static uint Now()
    {
        return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    private static uint SecondsTo(DateTime t)
    {
        return t > DateTime.UtcNow ? (uint)Math.Ceiling((t - DateTime.UtcNow).TotalSeconds) : 0;
    }

    private static IEnumerable<MsgBase> BaseInfo(GameConnection c)
    {
        Qualify q = Q(c.Role);
        GCMobileQualifyingBaseInfoRst rst = new GCMobileQualifyingBaseInfoRst();
        QualifyingData d = rst.QualifyingInfo;
        d.currentRank = RankOf(c.Role, c.World);
        d.lastDailyRewardPickTime = q.PickTime;
        d.leftCount = (byte)q.Left;
        d.lastChallengeCdTime = SecondsTo(q.NextChallenge);
        d.buffLeftTime = SecondsTo(q.PrayUntil);
        d.buffId = d.buffLeftTime > 0 ? PrayBuff : 0u;
        d.prayCount = (ushort)q.Prays;
        d.worshipTimes = q.Worships;
        rst.createRoleTime = c.Role.Created - Aged;
        yield return rst;
    }

    /// <summary>The three roles ranked nearest above the role (below it, for the first).</summary>
    private static IEnumerable<MsgBase> Targets(GameConnection c)
    {
        List<GameRole> ranks = Ranks(c.World);
        int mine = ranks.IndexOf(c.Role);
        GCMobileQualifyingMatchChallengeTargetRst rst = new GCMobileQualifyingMatchChallengeTargetRst();
        int first = Math.Max(0, mine - rst.items.Length);
        int n = 0;
        for (int i = first; i < ranks.Count && n < rst.items.Length; i++)
        {
            if (i == mine)
            {
                continue;
            }
            GameRole r = ranks[i];
            rst.items[n++] = new QualifyingChallengeTarget { roleUID = r.ID, rank = (uint)(i + 1), roleName = r.Name, roleJob = (byte)r.Job, roleLevel = (ushort)r.Level };
        }
        yield return rst;
    }

    /// <summary>A role as others see it: name, level, job and the cells of its equipment bag.</summary>
    internal static RemotePlayerInfo InfoOf(GameRole r)
    {
        RemotePlayerInfo info = new RemotePlayerInfo();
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
        return info;
    }

    /// <summary>A challenge of the day, a minute after the last: the rival, to fight on team 2.</summary>
    private static IEnumerable<MsgBase> Challenge(GameConnection c, CGMobileQualifyingChallengeReq req)
    {
        Qualify q = Q(c.Role);
        GameRole rival = Ranks(c.World).Find(r => r.ID == req.targetRoleId && r != c.Role);
        GCMobileQualifyingChallengeRst rst = new GCMobileQualifyingChallengeRst();
        rst.rst = rival == null ? 1016007 : q.Left <= 0 ? 1016001 : SecondsTo(q.NextChallenge) > 0 ? 1016002 : 0;
        if (rst.rst == 0)
        {
            q.Left--;
            q.NextChallenge = DateTime.UtcNow.AddSeconds(MsgType.QUALIFYING_CHALLENGE_CD);
            q.Rival = rival;
            rst.remotePlayerInfo = InfoOf(rival);
            rst.remotePlayerInfo.playerID = RivalObjectBase + (uint)rival.ID;
            rst.remotePlayerInfo.playerTeamNum = 2;
        }
        rst.newSystemRank = RankOf(c.Role, c.World);
        rst.leftCount = (byte)q.Left;
        rst.lastChallengeCdTime = SecondsTo(q.NextChallenge);
        yield return rst;
    }

    private static QualifyingChallengeRecord Record(GameRole rival, bool challenger, bool win, uint rank)
    {
        return new QualifyingChallengeRecord { recordTime = Now(), isChallenger = challenger, targetRoleUID = rival.ID, targetRoleName = rival.Name, targetRoleJob = (byte)rival.Job, isWin = win, newRank = rank };
    }

    /// <summary>The duel's end as the client reports it: a win over a better-ranked rival swaps the
    /// two, and brings gold (heard once the client is back in the city) and honor; both keep a record.</summary>
    private static IEnumerable<MsgBase> FightEnd(GameConnection c, bool win)
    {
        Qualify q = Q(c.Role);
        GameRole rival = q.Rival;
        List<GameRole> ranks = Ranks(c.World);
        int mine = ranks.IndexOf(c.Role), theirs = ranks.IndexOf(rival);
        if (win && theirs < mine)
        {
            ranks[theirs] = c.Role;
            ranks[mine] = rival;
        }
        QualifyingChallengeRecord record = Record(rival, true, win, RankOf(c.Role, c.World));
        q.Records.Insert(0, record);
        Q(rival).Records.Insert(0, Record(c.Role, false, !win, RankOf(rival, c.World)));
        GCMobilePvpFightEnd end = new GCMobilePvpFightEnd { winOrLost = win };
        List<MsgBase> sent = new List<MsgBase>();
        if (win)
        {
            end.prizeItems[0].itemType = (ushort)RewardHandlers.GoldItem;
            end.prizeItems[0].itemDurableOrNum = WinGold;
            end.prizeItems[1].itemType = (ushort)HonorItem;
            end.prizeItems[1].itemDurableOrNum = WinHonor;
            CityHandlers.SendInCity(c, RewardHandlers.Grant(c, RewardHandlers.GoldItem, WinGold));
            sent.Add(GiveHonor(c.Role, WinHonor));
        }
        sent.AddRange(TaskHandlers.Count(c.Role, RoutineQualifying));
        sent.Add(new GCMobileQualifyingNewChallengeRecordNtf { newRecord = record });
        sent.Add(end);
        return sent;
    }

    private static GCObjEventMobile GiveHonor(GameRole r, uint honor)
    {
        GCObjEventMobile evt = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_HONOR, originVal = r.Honor, chgVal = (int)honor };
        r.Honor += honor;
        return evt;
    }

    private static IEnumerable<MsgBase> RankList(GameConnection c, byte page)
    {
        List<GameRole> ranks = Ranks(c.World);
        GCMobileQualifyingRankListRst rst = new GCMobileQualifyingRankListRst { pageIndex = page };
        int first = page * rst.items.Length;
        for (int i = 0; i < rst.items.Length && first + i < ranks.Count; i++)
        {
            GameRole r = ranks[first + i];
            rst.items[i] = new QualifyingRankListItem { roleUID = r.ID, rank = (uint)(first + i + 1), roleName = r.Name, roleJob = (byte)r.Job, roleLevel = (ushort)r.Level, worshipTimes = Q(r).Worships };
        }
        rst.isEnd = first + rst.items.Length >= ranks.Count;
        yield return rst;
    }

    private static IEnumerable<MsgBase> RecordList(GameConnection c, ushort page)
    {
        List<QualifyingChallengeRecord> records = Q(c.Role).Records;
        GCMobileQualifyingChallengeRecordRst rst = new GCMobileQualifyingChallengeRecordRst { pageIndex = page };
        int first = page * rst.items.Length;
        for (int i = 0; i < rst.items.Length && first + i < records.Count; i++)
        {
            rst.items[i] = records[first + i];
        }
        yield return rst;
    }

    private static IEnumerable<MsgBase> RoleInfo(GameConnection c, CGMobileQualifyingRankListRoleInfoReq req)
    {
        GameRole r = Ranks(c.World).Find(x => x.ID == req.roleUID);
        if (r != null)
        {
            yield return new GCMobileQualifyingRankListRoleInfoRst { isRankListItem = req.isRankListItem, rank = RankOf(r, c.World), remoteInfo = InfoOf(r) };
        }
    }

    private static IEnumerable<MsgBase> Pray(GameConnection c)
    {
        Qualify q = Q(c.Role);
        GCMobileQualifyingPrayRst rst = new GCMobileQualifyingPrayRst();
        GCObjEventMobile paid = null;
        if (SecondsTo(q.PrayUntil) > 0)
        {
            rst.rst = 1016004;
        }
        else if (q.Prays > 0 && (paid = ShopHandlers.Pay(c.Role, false, (uint)(q.Prays * GameStateCity.QUALIFYING_PRAY_COST))) == null)
        {
            rst.rst = 1016006;
        }
        else
        {
            q.Prays++;
            q.PrayUntil = DateTime.UtcNow.AddSeconds(BlessingSeconds);
            rst.buffId = PrayBuff;
            rst.buffLeftTime = BlessingSeconds;
        }
        rst.prayCount = (ushort)q.Prays;
        if (paid != null)
        {
            yield return paid;
        }
        yield return rst;
    }

    /// <summary>The last 21:00 (local time), in seconds since the epoch: the reward day's start.</summary>
    private static uint RewardDayStart()
    {
        DateTime nine = DateTime.Today.AddHours(21);
        return (uint)new DateTimeOffset(nine > DateTime.Now ? nine.AddDays(-1) : nine).ToUnixTimeSeconds();
    }

    /// <summary>The reward of the role's rank (QualifyingReward_mobile), once a reward day; a role
    /// made since the last 21:00 waits for the next.</summary>
    private static IEnumerable<MsgBase> PickReward(GameConnection c)
    {
        Qualify q = Q(c.Role);
        List<MsgBase> sent = new List<MsgBase>();
        uint day = RewardDayStart();
        if (q.PickTime >= day || c.Role.Created - Aged >= day)
        {
            sent.Add(new GCMobileQualifyingPickRewardRst { rst = q.PickTime >= day ? 1016003 : 1016009 });
            return sent;
        }
        uint rank = RankOf(c.Role, c.World);
        Dictionary<string, string> row = ShopHandlers.Table("QualifyingReward_mobile").Find(r => rank >= uint.Parse(r["RankMin"]) && rank <= uint.Parse(r["RankMax"]));
        if (row != null)
        {
            sent.AddRange(RewardHandlers.Grant(c, RewardHandlers.GoldItem, uint.Parse(row["Coin"])));
            sent.Add(GiveHonor(c.Role, uint.Parse(row["Honor"])));
        }
        q.PickTime = Now();
        sent.Add(new GCMobileQualifyingPickRewardRst());
        return sent;
    }

    private static IEnumerable<MsgBase> Worship(GameConnection c, CGMobileQualifyingWorshipReq req)
    {
        Qualify q = Q(c.Role);
        GameRole target = Ranks(c.World).Find(r => r.ID == req.targetRoleUID && r != c.Role);
        GCMobileQualifyingWorshipRst rst = new GCMobileQualifyingWorshipRst { rankIndex = req.rankIndex, targetRoleUID = req.targetRoleUID };
        rst.rst = target == null ? 1016007 : q.Worshipped ? 1016005 : 0;
        if (rst.rst == 0)
        {
            q.Worshipped = true;
            Q(target).Worships++;
        }
        yield return rst;
    }

    private static IEnumerable<MsgBase> ResetWait(GameConnection c)
    {
        Qualify q = Q(c.Role);
        GCObjEventMobile paid = SecondsTo(q.NextChallenge) > 0 ? ShopHandlers.Pay(c.Role, false, MsgType.QUALIFYING_RESET_CHALLENGE_CD_COST_NUM) : null;
        if (paid != null)
        {
            q.NextChallenge = DateTime.MinValue;
            yield return paid;
        }
        yield return new GCMobileQualifyingResetChallengeCDRst { rst = paid != null ? 0 : SecondsTo(q.NextChallenge) > 0 ? 1016006 : 1016008 };
    }

    private static IEnumerable<MsgBase> ResetCount(GameConnection c)
    {
        Qualify q = Q(c.Role);
        GCObjEventMobile paid = ShopHandlers.Pay(c.Role, false, MsgType.QUALIFYING_RESET_CHALLENGE_LEFT_COUNT_COSY_NUM);
        if (paid != null)
        {
            q.Left = MsgType.QUALIFYING_RESET_CHALLENGE_NUM;
            q.Resets++;
            yield return paid;
        }
        yield return new GCMobileQualifyingResetLeftCountRst { rst = paid != null ? 0 : 1016006, leftCount = (byte)q.Left, resetChallengeLeftCountTimes = (byte)q.Resets };
    }

    /// <summary>Builds the replies under World.Lock and sends them (a role's requests only).</summary>
    private static void Answer(GameConnection c, Func<IEnumerable<MsgBase>> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> sent;
        lock (c.World.Lock)
        {
            sent = new List<MsgBase>(reply());
        }
        foreach (MsgBase msg in sent)
        {
            c.Send(msg);
        }
    }
}
