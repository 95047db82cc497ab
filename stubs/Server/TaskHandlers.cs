// Stands in for the game server's task logic: the main task it hands the player once the
// player stands in the world, the routine (branch) tasks with their activeness and its boxes (the
// daily task board is DailyBoardHandlers). Each role's state is kept in memory; each request is
// answered with the game's own reply message, built from the request and that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class TaskHandlers
{
    /// <summary>What the server keeps per role for its tasks.</summary>
    private class TaskState
    {
        // The main task: the first of the task table, under way.
        public MobilePlayerTaskInfo Main = new MobilePlayerTaskInfo { currentTaskID = 1 };
        // Routine tasks: progress by type (index type - 1), taken rewards as bits (type - 1).
        public BranchTaskInfo Branch = new BranchTaskInfo();
        public uint Activeness;
        // Activeness boxes taken, by box id.
        public HashSet<int> BoxesTaken = new HashSet<int>();
    }

    // A refused request (EBranchTaskRst / box reward codes other than 0).
    private const int Refused = 1;

    // MobilePlayerTaskInfo.currentTaskStatus of a task done (past EMobileTaskInProcedure).
    private const uint Done = 1;

    private static Dictionary<string, string[]> s_routine, s_boxes, s_tasks;

    private static readonly ConditionalWeakTable<GameRole, TaskState> s_states = new ConditionalWeakTable<GameRole, TaskState>();

    public static void Register(GameServerStub s)
    {
        // The player stands in the world: the server hands it its current main task.
        Action<GameConnection, byte[]> init = s.Handlers[CGClientPlayerInitComplete.wCmd];
        s.Handlers[CGClientPlayerInitComplete.wCmd] = (c, m) =>
        {
            init(c, m);
            Answer(c, st => new GCMobileCurrentTaskInfo { playerTaskInfo = st.Main });
        };
        // A monster of the main task killed in a copy: the task's progress.
        s.Handlers[CGIncopyKillTaskMonsterReq.wCmd] = (c, m) =>
        {
            CGIncopyKillTaskMonsterReq req = GameHandlers.Read(new CGIncopyKillTaskMonsterReq(), m);
            Answer(c, st => OnKill(st, req));
        };
        s.Handlers[CGGetBranchTaskReq.wCmd] = (c, m) => Answer(c, st => new GCGetBranchTaskRst { branchTaskInfo = Branch(c.Role, st) });
        s.Handlers[CGDailyTaskActivenessInfoReq.wCmd] = (c, m) => Answer(c, st => Activeness(c.Role, st));
        s.Handlers[CGPickBranchTaskRewardReq.wCmd] = (c, m) =>
        {
            CGPickBranchTaskRewardReq req = new CGPickBranchTaskRewardReq();
            req.FromByteArray(m, 0, m.Length);
            OnPick(c, req.btType);
        };
        s.Handlers[CGDailyTaskActivenessRewardReq.wCmd] = (c, m) =>
        {
            CGDailyTaskActivenessRewardReq req = new CGDailyTaskActivenessRewardReq();
            req.FromByteArray(m, 0, m.Length);
            OnBox(c, req.boxID);
        };
    }

    private static void Answer(GameConnection c, Func<TaskState, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(s_states.GetValue(c.Role, NewState));
        }
        c.Send(msg);
    }

    /// <summary>A new role has done the first routine task of the table (its challenge count)
    /// and none of the others yet.</summary>
    private static TaskState NewState(GameRole role)
    {
        TaskState st = new TaskState();
        foreach (string[] row in Table("DailyTask_mobile", ref s_routine).Values)
        {
            st.Branch.performDatas[int.Parse(row[4]) - 1] = int.Parse(row[6]);
            break;
        }
        return st;
    }

    /// <summary>A kill of the current main task's monster (the task table's kill task and its
    /// monster; the table gives no count: one kill) counts and completes it; the task as it stands.</summary>
    private static GCMobileCurrentTaskInfo OnKill(TaskState st, CGIncopyKillTaskMonsterReq req)
    {
        string[] row;
        if (req.taskTypeID == st.Main.currentTaskID && st.Main.currentTaskStatus == (uint)EMobileTaskStatus.EMobileTaskInProcedure
            && Table("Task_mobile", ref s_tasks).TryGetValue(req.taskTypeID.ToString(), out row)
            && row[1] == ETaskCondType.EMobileTaskCondKillMonster.ToString() && row[2] == req.monsterTypeID.ToString())
        {
            st.Main.currentTaskProgress++;
            st.Main.currentTaskStatus = Done;
        }
        return new GCMobileCurrentTaskInfo { playerTaskInfo = st.Main };
    }

    /// <summary>One more done of the routine task of that type (DailyTask_mobile's taskType), up to
    /// its challengeNum, under World.Lock: the change notice for the role's client (none when no
    /// row of the role's level has that type).</summary>
    internal static List<MsgBase> Count(GameRole role, int type)
    {
        List<MsgBase> sent = new List<MsgBase>();
        foreach (string[] row in Table("DailyTask_mobile", ref s_routine).Values)
        {
            if (int.Parse(row[4]) == type && role.Level >= int.Parse(row[2]) && role.Level <= int.Parse(row[3]))
            {
                TaskState st = s_states.GetValue(role, NewState);
                st.Branch.performDatas[type - 1] = Math.Min(st.Branch.performDatas[type - 1] + 1, int.Parse(row[6]));
                sent.Add(new GCBranchTaskChangeNtf { btType = type, newVal = (ushort)st.Branch.performDatas[type - 1] });
                break;
            }
        }
        return sent;
    }

    /// <summary>The day's list is the one for the role's level.</summary>
    private static BranchTaskInfo Branch(GameRole role, TaskState st)
    {
        st.Branch.lastRefreshLevel = role.Level;
        return st.Branch;
    }

    /// <summary>The activeness and the boxes of the role's level: taken, reachable or not yet.</summary>
    private static GCDailyTaskActivenessInfoRst Activeness(GameRole role, TaskState st)
    {
        GCDailyTaskActivenessInfoRst rst = new GCDailyTaskActivenessInfoRst { lastRefreshLevel = (ushort)role.Level, curActiveness = st.Activeness };
        int i = 0;
        foreach (string[] row in Table("DailyTaskReward_mobile", ref s_boxes).Values)
        {
            int id = int.Parse(row[0]);
            if (i >= rst.curActivenessBoxList.Length || role.Level < int.Parse(row[3]) || role.Level > int.Parse(row[4]))
            {
                continue;
            }
            DailyTaskActivenessBoxStatus status = st.BoxesTaken.Contains(id) ? DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_AlreadyReward
                : st.Activeness >= uint.Parse(row[5]) ? DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanReward
                : DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanNotReward;
            rst.curActivenessBoxList[i++] = new DailyTaskActivenessBoxInfo { boxID = (ushort)id, boxStatus = (uint)status };
        }
        return rst;
    }

    /// <summary>A done task of the role's list is taken once: its activeness is added (the new
    /// activeness goes out first), then the result, then its row's experience and gold (more by
    /// each level past level_min) and items.</summary>
    private static void OnPick(GameConnection c, int type)
    {
        if (c.Role == null)
        {
            return;
        }
        GCPickBranchTaskRewardRst rst = new GCPickBranchTaskRewardRst { btType = type, rst = (int)EBranchTaskRst.EBranchTask_TASK_TYPE_INVALID };
        GCDailyTaskActivenessInfoRst activeness = null;
        List<MsgBase> won = new List<MsgBase>();
        lock (c.World.Lock)
        {
            TaskState st = s_states.GetValue(c.Role, NewState);
            foreach (string[] row in Table("DailyTask_mobile", ref s_routine).Values)
            {
                if (int.Parse(row[4]) != type || c.Role.Level < int.Parse(row[2]) || c.Role.Level > int.Parse(row[3]))
                {
                    continue;
                }
                uint bit = 1u << (type - 1);
                if ((st.Branch.pickRewards & bit) != 0)
                {
                    rst.rst = (int)EBranchTaskRst.EBranchTask_HAVE_PICKED;
                }
                else if (c.Role.Level < int.Parse(row[15]) || st.Branch.performDatas[type - 1] < int.Parse(row[6]))
                {
                    rst.rst = (int)EBranchTaskRst.EBranchTask_CANNOT_PICK;
                }
                else
                {
                    st.Branch.pickRewards |= bit;
                    st.Activeness += uint.Parse(row[16]);
                    activeness = Activeness(c.Role, st);
                    rst.rst = (int)EBranchTaskRst.EBranchTask_OK;
                    uint past = (uint)(c.Role.Level - int.Parse(row[2]));
                    won = RewardHandlers.Grant(c, new[]
                    {
                        new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, uint.Parse(row[7]) + past * uint.Parse(row[9])),
                        new KeyValuePair<uint, uint>(RewardHandlers.GoldItem, uint.Parse(row[8]) + past * uint.Parse(row[10])),
                        new KeyValuePair<uint, uint>(uint.Parse(row[11]), uint.Parse(row[12])),
                        new KeyValuePair<uint, uint>(uint.Parse(row[13]), uint.Parse(row[14])),
                    });
                }
            }
        }
        if (activeness != null)
        {
            c.Send(activeness);
        }
        c.Send(rst);
        won.ForEach(c.Send);
    }

    /// <summary>A reachable box is taken once, with its row's experience and gold (more by each
    /// level past level_min) and items; the boxes' new states follow. A box already taken gets no
    /// answer: the routine screen sends its claim on both press and release (RoutineTasksUI.OnClickBox).</summary>
    private static void OnBox(GameConnection c, int boxID)
    {
        if (c.Role == null)
        {
            return;
        }
        lock (c.World.Lock)
        {
            if (s_states.GetValue(c.Role, NewState).BoxesTaken.Contains(boxID))
            {
                return;
            }
        }
        GCDailyTaskActivenessRewardRst rst = new GCDailyTaskActivenessRewardRst { boxID = (ushort)boxID, errorCode = Refused };
        GCDailyTaskActivenessInfoRst activeness;
        List<MsgBase> won = new List<MsgBase>();
        lock (c.World.Lock)
        {
            TaskState st = s_states.GetValue(c.Role, NewState);
            activeness = Activeness(c.Role, st);
            if (Array.Exists(activeness.curActivenessBoxList, b => b.boxID == boxID && b.boxStatus == (uint)DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanReward))
            {
                st.BoxesTaken.Add(boxID);
                activeness = Activeness(c.Role, st);
                rst.errorCode = 0;
                string[] row = Table("DailyTaskReward_mobile", ref s_boxes)[boxID.ToString()];
                uint past = (uint)(c.Role.Level - int.Parse(row[3]));
                won = RewardHandlers.Grant(c, new[]
                {
                    new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, uint.Parse(row[6]) + past * uint.Parse(row[7])),
                    new KeyValuePair<uint, uint>(RewardHandlers.GoldItem, uint.Parse(row[8]) + past * uint.Parse(row[9])),
                    new KeyValuePair<uint, uint>(uint.Parse(row[10]), uint.Parse(row[11])),
                    new KeyValuePair<uint, uint>(uint.Parse(row[12]), uint.Parse(row[13])),
                    new KeyValuePair<uint, uint>(uint.Parse(row[14]), uint.Parse(row[15])),
                });
            }
        }
        c.Send(rst);
        won.ForEach(c.Send);
        c.Send(activeness);
    }

    /// <summary>A table of src/Resources by its first column (ID), rows split on commas, in file order.</summary>
    private static Dictionary<string, string[]> Table(string name, ref Dictionary<string, string[]> cache)
    {
        if (cache == null)
        {
            Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv"));
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                rows[cells[0]] = cells;
            }
            cache = rows;
        }
        return cache;
    }
}
