// Stands in for the game server's opening events and carnival.
// Opening events: the operating activities (as the admin tool sets them) are Activities below, by
// default one level gift running from today with the rewards of the activity table's row 1; asked
// for them, the server sends the tasks three a message, the role's progress and the end; a task
// whose goal the role has reached can be taken once, its reward items granted.
// Carnival: the carnival's tasks (as the admin tool adds
// them, WA_AddCarnivalTaskReq) are Tasks below, by default one set-1 day running from today: a
// level goal and the level ranking's first place. Asked for the task list, the server sends each
// set's tasks and then the role's state of each; a level goal is done once the role's level reaches
// it, a ranking's holder is the world's role of that place; a done task's reward is taken once
// (its reward items granted).
// Red envelopes: a lucky-money activity (tag 2) runs a week from today with its envelopes (the red
// envelope table's rows, by envelope type); the base info and the role's state go out before the
// activities. Saving an envelope takes its Condition_Num crystals and keeps its type; a saved
// envelope's reward (gold 65535, crystals 65534, or an item) can be taken once a day, GetTheTime days at most.
// Other operation activities: the reach-tower gifts (the reach-tower table's rows of the role's job
// whose floors it has climbed). The recharge-point exchange: no such activity runs (its end time 0),
// and the role's points are its recharges (PayHandlers). The carnival ranking asks for roles' VIP
// levels (PayHandlers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

public static class CarnivalHandlers
{
    /// <summary>A carnival task: its set and its wire form.</summary>
    public class Task
    {
        public int SetType;
        public CarnivalTaskStruct Def;
    }

    // The claim's success code, as the client checks it.
    private const int RewardOk = 69900;
    private const int RewardRefused = 69901;

    public static readonly List<Task> Tasks = DefaultTasks();

    public static readonly List<OperateActionTaskStruct> Activities = DefaultActivities();

    private static readonly ConditionalWeakTable<GameRole, HashSet<int>> s_activityTaken = new ConditionalWeakTable<GameRole, HashSet<int>>();

    private static readonly ConditionalWeakTable<GameRole, HashSet<int>> s_rewarded = new ConditionalWeakTable<GameRole, HashSet<int>>();

    /// <summary>The red envelopes' activity tag (the red envelope table's activityTagID).</summary>
    public const ushort EnvelopeTag = 2;
    private const int EnvelopeRefused = 1;

    private class Envelope
    {
        public RedEnvelopeStructInPlayerInfo Info = new RedEnvelopeStructInPlayerInfo { tagID = EnvelopeTag, redEnvelopeStatusType = (int)E_RED_ENVELOPE_TYPE.NONE };
        public DateTime LastTaken;
    }

    private static readonly ConditionalWeakTable<GameRole, Envelope> s_envelopes = new ConditionalWeakTable<GameRole, Envelope>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGCarnivalGetTaskListReq.wCmd] = OnTaskList;
        s.Handlers[CGCarnivalGetRoleTaskInfoReq.wCmd] = (c, m) => SendRoleInfo(c);
        s.Handlers[CGCarnivalRewardReq.wCmd] = OnReward;
        s.Handlers[CGGetOperationActionTaskInfoReq.wCmd] = OnActivities;
        s.Handlers[CGGetOperationActionTaskAwardReq.wCmd] = OnActivityAward;
        s.Handlers[CGSaveMobileRedEnvelopeReq.wCmd] = OnSaveEnvelope;
        s.Handlers[CGGetMobileRedEnvelopeRewardReq.wCmd] = OnEnvelopeReward;
        s.Handlers[CGOperateOtherActionReq.wCmd] = OnOtherActivities;
        s.Handlers[CGGetRechargePointExchangeInfoReq.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                GCGetRechargePointExchangeInfoRst rst = new GCGetRechargePointExchangeInfoRst();
                lock (c.World.Lock)
                {
                    rst.playerInfo.myPoint = (int)PayHandlers.Vip(c.Role).totalRecharge;
                }
                c.Send(rst);
            }
        };
        s.Handlers[CGQueryRoleVipLvReq.wCmd] = OnVipLevels;
    }

    private static void OnOtherActivities(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        GCOperateOtherActionRes rst = new GCOperateOtherActionRes();
        lock (c.World.Lock)
        {
            int n = 0;
            foreach (Dictionary<string, string> row in ShopHandlers.Table("ReachTower_mobile"))
            {
                if (n < rst.operateOtherActionList.Action_ReachTowerNum_ID.Length && row["Job"] == ((E_JOB_TYPE)c.Role.Job).ToString() && TowerHandlers.Floors(c.Role) >= uint.Parse(row["TowerNum"]))
                {
                    rst.operateOtherActionList.Action_ReachTowerNum_ID[n++] = uint.Parse(row["ID"]);
                }
            }
        }
        c.Send(rst);
    }

    /// <summary>The VIP levels of the roles asked for (the world's roles; 0 for none).</summary>
    private static void OnVipLevels(GameConnection c, byte[] m)
    {
        CGQueryRoleVipLvReq req = GameHandlers.Read(new CGQueryRoleVipLvReq(), m);
        if (c.Role == null)
        {
            return;
        }
        GCQueryRoleVipLvRst rst = new GCQueryRoleVipLvRst();
        lock (c.World.Lock)
        {
            for (int i = 0; i < req.roleUIDs.Length && i < rst.datas.Length; i++)
            {
                GameRole role = c.World.Accounts.Values.SelectMany(a => a.Roles).FirstOrDefault(r => r.ID == req.roleUIDs[i] && r.ID != 0);
                rst.datas[i].roleUID = req.roleUIDs[i];
                rst.datas[i].vipLv = role == null ? (byte)0 : (byte)PayHandlers.Vip(role).vipLevel;
            }
        }
        c.Send(rst);
    }

    private static List<OperateActionTaskStruct> DefaultActivities()
    {
        uint start = (uint)new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeSeconds();
        OperateActionTaskStruct t = new OperateActionTaskStruct
        {
            activityID = 1,
            activityTagID = 1,
            activityType = (int)OperateActionTaskType.OperateActionTask_Reach_Level,
            startTime = start,
            endTime = start + 7 * 86400 - 1,
            completionA = 1,
            canRevNum = 1,
            tagName = "Level gift",
            priority = 1,
        };
        // The activity table's row 1: item ids and counts split on ';'.
        string[] row = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "Activity_mobile.csv"))[1].Split(',');
        string[] ids = row[1].Split(';'), nums = row[2].Split(';');
        for (int i = 0; i < ids.Length && i < t.rewardItemIDs.Length; i++)
        {
            t.rewardItemIDs[i] = uint.Parse(ids[i]);
            t.rewardItemNums[i] = int.Parse(nums[i]);
        }
        OperateActionTaskStruct envelopes = new OperateActionTaskStruct
        {
            activityID = 2,
            activityTagID = EnvelopeTag,
            activityType = (int)OperateActionTaskType.OperateActionTask_Lucky_Money,
            startTime = start,
            endTime = start + 7 * 86400 - 1,
            tagName = "Red envelope",
            priority = 2,
        };
        return new List<OperateActionTaskStruct> { t, envelopes };
    }

    /// <summary>The red envelope table's row of an envelope type, or null.</summary>
    private static Dictionary<string, string> EnvelopeRow(int type)
    {
        return ShopHandlers.Table("aactivity_RedEnvelope_mobile").Find(r => r["RedEnvelope_ID"] == type.ToString());
    }

    private static void OnSaveEnvelope(GameConnection c, byte[] m)
    {
        CGSaveMobileRedEnvelopeReq req = new CGSaveMobileRedEnvelopeReq();
        req.FromByteArray(m, 0, m.Length);
        if (c.Role == null)
        {
            return;
        }
        GCSaveMobileRedEnvelopeRes rst = new GCSaveMobileRedEnvelopeRes { tagID = req.tagID, redEnvelopeStatusType = req.redEnvelopeStatusType, result = EnvelopeRefused };
        Dictionary<string, string> row = EnvelopeRow(req.redEnvelopeStatusType);
        GCObjEventMobile paid = null;
        lock (c.World.Lock)
        {
            Envelope e = s_envelopes.GetOrCreateValue(c.Role);
            if (req.tagID == EnvelopeTag && row != null && e.Info.redEnvelopeStatusType == (int)E_RED_ENVELOPE_TYPE.NONE
                && (paid = ShopHandlers.Pay(c.Role, false, uint.Parse(row["Condition_Num"]))) != null)
            {
                e.Info.redEnvelopeStatusType = req.redEnvelopeStatusType;
                rst.result = 0;
            }
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    private static void OnEnvelopeReward(GameConnection c, byte[] m)
    {
        CGGetMobileRedEnvelopeRewardReq req = new CGGetMobileRedEnvelopeRewardReq();
        req.FromByteArray(m, 0, m.Length);
        if (c.Role == null)
        {
            return;
        }
        GCGetMobileRedEnvelopeRewardRes rst = new GCGetMobileRedEnvelopeRewardRes { tagID = req.tagID, redEnvelopeStatusType = req.redEnvelopeStatusType, result = EnvelopeRefused };
        Dictionary<string, string> row = EnvelopeRow(req.redEnvelopeStatusType);
        List<MsgBase> given = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Envelope e = s_envelopes.GetOrCreateValue(c.Role);
            if (req.tagID == EnvelopeTag && row != null && e.Info.redEnvelopeStatusType == req.redEnvelopeStatusType
                && e.LastTaken != DateTime.UtcNow.Date && e.Info.alreadyRcvDays < int.Parse(row["GetTheTime"]))
            {
                given = RewardHandlers.Grant(c, uint.Parse(row["Rewards_ID"]), uint.Parse(row["Rewards_Num"]));
                e.Info.alreadyRcvDays++;
                e.LastTaken = DateTime.UtcNow.Date;
                rst.result = 0;
            }
        }
        given.ForEach(c.Send);
        c.Send(rst);
    }

    /// <summary>The tasks three a message, the role's progress, then the end (nothing bought in the fund).</summary>
    private static void OnActivities(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> msgs = new List<MsgBase>();
        lock (c.World.Lock)
        {
            OperateActionTaskStruct lucky = Activities.Find(a => a.activityTagID == EnvelopeTag);
            if (lucky != null)
            {
                GCMobileNormalRedEnvelopeRes envelopes = new GCMobileNormalRedEnvelopeRes();
                envelopes.baseInfo[0] = new RedEnvelopeConfigBaseInfo { tagID = EnvelopeTag, startTime = lucky.startTime, endTime = lucky.endTime, rewardEndTime = lucky.endTime };
                GCMobileRedEnvelopeInfoInPlayerRes mine = new GCMobileRedEnvelopeInfoInPlayerRes();
                mine.redEnvelopeInfo[0] = s_envelopes.GetOrCreateValue(c.Role).Info;
                msgs.Add(envelopes);
                msgs.Add(mine);
            }
            GCGetOperationActionTaskInfoInThePlayerRes progress = new GCGetOperationActionTaskInfoInThePlayerRes();
            for (int i = 0; i < Activities.Count; i += 3)
            {
                GCGetOperationActionTaskInfoRes page = new GCGetOperationActionTaskInfoRes();
                for (int j = 0; j < 3 && i + j < Activities.Count; j++)
                {
                    page.allActionTask[j] = Activities[i + j];
                }
                msgs.Add(page);
            }
            for (int i = 0; i < Activities.Count && i < progress.allActionTask.Length; i++)
            {
                progress.allActionTask[i] = Progress(c, Activities[i]);
            }
            msgs.Add(progress);
            msgs.Add(new GCGetOperationActionTaskInfoEndRes { end = true, depositFundType = -1 });
        }
        msgs.ForEach(c.Send);
    }

    private static void OnActivityAward(GameConnection c, byte[] m)
    {
        CGGetOperationActionTaskAwardReq req = new CGGetOperationActionTaskAwardReq();
        req.FromByteArray(m, 0, m.Length);
        if (c.Role == null)
        {
            return;
        }
        GCGetOperationActionTaskAwardRes rst = new GCGetOperationActionTaskAwardRes { resCode = (int)OperationActionTaskResCode.OperationActionTask_No_FINISH };
        List<MsgBase> given = new List<MsgBase>();
        lock (c.World.Lock)
        {
            OperateActionTaskStruct t = Activities.Find(a => a.activityID == req.activityID);
            if (t != null && Progress(c, t).status == (int)OperateActionTaskStatusType.OperateActionTaskStatus_Finish)
            {
                s_activityTaken.GetOrCreateValue(c.Role).Add(t.activityID);
                rst.resCode = (int)OperationActionTaskResCode.OperationActionTask_FINISH;
                List<KeyValuePair<uint, uint>> items = new List<KeyValuePair<uint, uint>>();
                for (int i = 0; i < t.rewardItemIDs.Length; i++)
                {
                    items.Add(new KeyValuePair<uint, uint>(t.rewardItemIDs[i], (uint)t.rewardItemNums[i]));
                }
                given = RewardHandlers.Grant(c, items);
            }
        }
        given.ForEach(c.Send);
        c.Send(rst);
    }

    /// <summary>A level gift is finished at its level (completionA); taken once, it is received.</summary>
    private static OperateActionTaskExeInfo Progress(GameConnection c, OperateActionTaskStruct t)
    {
        OperateActionTaskExeInfo info = new OperateActionTaskExeInfo { activityID = t.activityID, countOfFinishA = c.Role.Level, status = (int)OperateActionTaskStatusType.OperateActionTaskStatus_Executing };
        if (s_activityTaken.GetOrCreateValue(c.Role).Contains(t.activityID))
        {
            info.countOfRev = 1;
            info.status = (int)OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev;
        }
        else if (t.activityType == (int)OperateActionTaskType.OperateActionTask_Reach_Level && c.Role.Level >= t.completionA)
        {
            info.status = (int)OperateActionTaskStatusType.OperateActionTaskStatus_Finish;
        }
        return info;
    }

    private static List<Task> DefaultTasks()
    {
        ulong start = (ulong)new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeSeconds();
        List<Task> tasks = new List<Task>();
        foreach (CarnivalType type in new CarnivalType[] { CarnivalType.CarnivalType_Level_All, CarnivalType.CarnivalType_Level_Rank })
        {
            CarnivalTaskStruct t = new CarnivalTaskStruct
            {
                carnivalID = tasks.Count + 1,
                carnivalTagID = 1,
                carnivalType = (uint)type,
                canivalValue = 1,
                inRankCondition = type == CarnivalType.CarnivalType_Level_Rank ? 1u : 0u,
                openStartTime = start,
                openEndTime = (uint)(start + 7 * 86400 - 1),
            };
            t.carnivalReward.rewardValue = 10;
            t.carnivalReward.rewardItems[0] = new CarnivalRewardItem { itemID = 1001, itemNum = 2, itemLv = 1 };
            tasks.Add(new Task { SetType = (int)CarnivalSetType.CarnivalSetType_1, Def = t });
        }
        return tasks;
    }

    /// <summary>Each set's tasks, three a message, then the role's state of them.</summary>
    private static void OnTaskList(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> msgs = new List<MsgBase>();
        lock (c.World.Lock)
        {
            foreach (int set in Enum.GetValues(typeof(CarnivalSetType)))
            {
                List<Task> tasks = Tasks.FindAll(t => t.SetType == set);
                for (int i = 0; i == 0 || i < tasks.Count; i += 3)
                {
                    GCCarnivalGetTaskListRst page = new GCCarnivalGetTaskListRst { setType = set, isListStart = i == 0, isListEnd = i + 3 >= tasks.Count };
                    for (int j = 0; j < 3 && i + j < tasks.Count; j++)
                    {
                        page.taskList[page.validEleNum++] = WithHolder(c, tasks[i + j].Def);
                    }
                    msgs.Add(page);
                }
            }
        }
        msgs.ForEach(c.Send);
        SendRoleInfo(c);
    }

    private static void SendRoleInfo(GameConnection c)
    {
        List<MsgBase> msgs = new List<MsgBase>();
        lock (c.World.Lock)
        {
            foreach (int set in Enum.GetValues(typeof(CarnivalSetType)))
            {
                GCCarnivalGetRoleTaskInfoRst info = new GCCarnivalGetRoleTaskInfoRst { setType = set };
                List<Task> tasks = Tasks.FindAll(t => t.SetType == set);
                for (int i = 0; i < tasks.Count && i < info.taskInfoList.Length; i++)
                {
                    info.taskInfoList[i] = State(c, tasks[i].Def);
                }
                msgs.Add(info);
            }
        }
        msgs.ForEach(c.Send);
    }

    private static void OnReward(GameConnection c, byte[] m)
    {
        CGCarnivalRewardReq req = new CGCarnivalRewardReq();
        req.FromByteArray(m, 0, m.Length);
        if (c.Role == null)
        {
            return;
        }
        GCCarnivalRewardRst rst = new GCCarnivalRewardRst { errorCode = RewardRefused, carnivalID = req.carnivalID };
        List<MsgBase> given = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Task task = Tasks.Find(t => t.Def.carnivalID == req.carnivalID);
            if (task != null)
            {
                rst.setType = task.SetType;
                if (State(c, task.Def).status == (uint)CarnivalTaskStatus.CarnivalTaskStatus_Done)
                {
                    s_rewarded.GetOrCreateValue(c.Role).Add(task.Def.carnivalID);
                    rst.errorCode = RewardOk;
                    given = RewardHandlers.Grant(c, task.Def.carnivalReward.rewardItems.Where(x => x != null).Select(x => new KeyValuePair<uint, uint>(x.itemID, x.itemNum)));
                }
                rst.taskInfo = State(c, task.Def);
            }
        }
        given.ForEach(c.Send);
        c.Send(rst);
    }

    /// <summary>Goals: done at the level asked (canivalValue). Rankings: done when the event is over
    /// and the role holds the place (canivalValue).</summary>
    private static CarnivalRoleTaskInfo State(GameConnection c, CarnivalTaskStruct t)
    {
        CarnivalRoleTaskInfo info = new CarnivalRoleTaskInfo { carnivalID = t.carnivalID, selfRankValue = (uint)c.Role.Level, status = (uint)CarnivalTaskStatus.CarnivalTaskStatus_Doing };
        bool done = t.carnivalType < (uint)CarnivalType.CarnivalType_WingLevel_Rank
            ? c.Role.Level >= t.canivalValue
            : DateTimeOffset.UtcNow.ToUnixTimeSeconds() > t.openEndTime && Holder(c, t) == c.Role;
        if (s_rewarded.GetOrCreateValue(c.Role).Contains(t.carnivalID))
        {
            info.status = (uint)CarnivalTaskStatus.CarnivalTaskStatus_Rewarded;
        }
        else if (done)
        {
            info.status = (uint)CarnivalTaskStatus.CarnivalTaskStatus_Done;
        }
        return info;
    }

    /// <summary>The role at the task's place of the level ranking, among those at inRankCondition.</summary>
    private static GameRole Holder(GameConnection c, CarnivalTaskStruct t)
    {
        List<GameRole> roles = new List<GameRole>();
        foreach (GameAccount a in c.World.Accounts.Values)
        {
            roles.AddRange(a.Roles.FindAll(r => r.Level >= t.inRankCondition));
        }
        roles.Sort((x, y) => y.Level.CompareTo(x.Level));
        return t.carnivalType >= (uint)CarnivalType.CarnivalType_WingLevel_Rank && t.canivalValue >= 1 && t.canivalValue <= roles.Count ? roles[(int)t.canivalValue - 1] : null;
    }

    /// <summary>The task as sent: a ranking names its place's holder.</summary>
    private static CarnivalTaskStruct WithHolder(GameConnection c, CarnivalTaskStruct t)
    {
        GameRole holder = Holder(c, t);
        t.rankRoleInfo = holder == null ? new CarnivalRankRoleInfo() : new CarnivalRankRoleInfo { roleUID = holder.ID, roleName = holder.Name, rankValue = (uint)holder.Level };
        return t;
    }
}
