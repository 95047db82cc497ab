// Stands in for the game server's daily task board: each role's board (a task on each
// square of the grid table, the square and round it stands on, the dice thrown today, the task of
// its square, the valuable box of each round gone round), kept in memory. The dice and the random
// squares' awards are drawn here; each request is answered with the game's own reply message,
// built from the request and that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class DailyBoardHandlers
{
    /// <summary>What the server keeps per role for its board.</summary>
    private class BoardState
    {
        public DailyTaskList Board = new DailyTaskList { curGridID = 1 };
        // The grid table's random squares.
        public HashSet<int> RandomGrids = new HashSet<int>();
    }

    // Squares of one round; a failed request's result (E_DailyTasks_ReqRstType has only 0 and 1).
    private const int Grids = 24, Refused = 1;
    // The item that adds a die (gamestatecity_dailytask.HandleOnUseAddDiceItem).
    private const ushort DiceItem = 12071;

    private static readonly Random s_dice = new Random();
    private static readonly ConditionalWeakTable<GameRole, BoardState> s_states = new ConditionalWeakTable<GameRole, BoardState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetDailyTaskListReq.wCmd] = (c, m) => Answer(c, (role, b) =>
        {
            b.levelYesterday = role.Level;
            return new GCGetDailyTaskListRes { dailyTaskList = b };
        });
        s.Handlers[CGDiceReq.wCmd] = (c, m) => Answer(c, (role, b) => OnDice(b));
        s.Handlers[CGGetRandGridAwardReq.wCmd] = (c, m) =>
        {
            if (c.Role == null)
            {
                return;
            }
            GCGetRandGridAwardRes rst;
            List<MsgBase> given = new List<MsgBase>();
            lock (c.World.Lock)
            {
                rst = OnRandomGrid(c, s_states.GetValue(c.Role, NewBoard), given);
            }
            given.ForEach(c.Send);
            c.Send(rst);
        };
        s.Handlers[CGAbandonTaskReq.wCmd] = (c, m) => Answer(c, (role, b) =>
            new GCAbandonTaskRes { result = SetStatus(b, TaskStatusForDailyTask.Abandon_DailyTask, TaskStatusForDailyTask.No_Status_DailyTask) });
        s.Handlers[CGGetTaskGiftForDailytaskReq.wCmd] = (c, m) => Answer(c, (role, b) =>
        {
            int result = SetStatus(b, TaskStatusForDailyTask.AlreadyRevAward_DailyTask, TaskStatusForDailyTask.CompleteTask_DailyTask);
            if (result != Refused)
            {
                Gift(c).ForEach(c.Send);
            }
            return new GCGetTaskGiftForDailytaskRes { result = result };
        });
        s.Handlers[CGCompleteTaskRNReq.wCmd] = OnCompleteAtOnce;
        s.Handlers[CGGetValuableBoxInDailyBoxReq.wCmd] = (c, m) =>
        {
            CGGetValuableBoxInDailyBoxReq req = GameHandlers.Read(new CGGetValuableBoxInDailyBoxReq(), m);
            Answer(c, (role, b) =>
            {
                // The box of a round gone round the board opens once.
                DailyTaskRoundBox box = req.round < b.roundValuableBox.Length ? b.roundValuableBox[req.round] : null;
                GCGetValuableBoxInDailyBoxRes rst = new GCGetValuableBoxInDailyBoxRes { result = box != null && box.canRev ? 0 : Refused };
                if (box != null)
                {
                    box.canRev = false;
                }
                return rst;
            });
        };
        Action<GameConnection, byte[]> use = s.Handlers[CGUseItemRequest.wCmd];
        s.Handlers[CGUseItemRequest.wCmd] = (c, m) => OnAddDice(c, m, use);
    }

    /// <summary>The task of the player's square completed at once, for the crystals of the VIP
    /// table's DailyCompleteTaskPrice (the stand-in's roles are VIP 0): the crystals paid, then the
    /// result.</summary>
    private static void OnCompleteAtOnce(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        GCCompleteTaskRNRes rst = new GCCompleteTaskRNRes { result = Refused };
        GCObjEventMobile paid = null;
        lock (c.World.Lock)
        {
            DailyTaskStruct task = s_states.GetValue(c.Role, NewBoard).Board.alreadyAcceptTask;
            if (task.taskID != 0 && task.curTaskStatus == (int)TaskStatusForDailyTask.No_Status_DailyTask
                && (paid = ShopHandlers.Pay(c.Role, false, ShopHandlers.Vip0(VipPlusConfig.Type.DailyCompleteTaskPrice))) != null)
            {
                task.curTaskStatus = (int)TaskStatusForDailyTask.CompleteTask_DailyTask;
                rst.result = (int)E_DailyTasks_ReqRstType.get_daily_task_award_success;
            }
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    /// <summary>The bag's use answer first; a dice item from the normal bag then adds a die, told
    /// by the add-dice result (on which the client asks for the board again).</summary>
    private static void OnAddDice(GameConnection c, byte[] m, Action<GameConnection, byte[]> use)
    {
        CGUseItemRequest req = GameHandlers.Read(new CGUseItemRequest(), m);
        bool dice;
        lock (c.World.Lock)
        {
            dice = c.Role != null && req.bagType == (int)BagType.Bag_Normal && BagHandlers.Cell(c.Role, DiceItem) == req.itemPosInBag;
        }
        use(c, m);
        if (!dice)
        {
            return;
        }
        lock (c.World.Lock)
        {
            s_states.GetValue(c.Role, NewBoard).Board.changeUseCountByAward++;
        }
        c.Send(new GCAddDiceCountRes { result = (int)E_DailyTasks_ReqRstType.get_daily_task_award_success });
    }

    private static void Answer(GameConnection c, Func<GameRole, DailyTaskList, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(c.Role, s_states.GetValue(c.Role, NewBoard).Board);
        }
        c.Send(msg);
    }

    /// <summary>A new board: the daily task table's tasks in turn on the squares that hold one
    /// (neither the start nor a random square).</summary>
    private static BoardState NewBoard(GameRole role)
    {
        BoardState st = new BoardState();
        string res = Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources");
        string[] grids = File.ReadAllLines(Path.Combine(res, "DailyTaskGrid_mobile.csv"));
        string[] tasks = File.ReadAllLines(Path.Combine(res, "DailyTaskTask_mobile.csv"));
        int next = 0;
        for (int i = 1; i < grids.Length; i++)
        {
            string[] cells = grids[i].Split(',');
            if (cells.Length > 2 && cells[1] == "1")
            {
                st.RandomGrids.Add(int.Parse(cells[0]));
            }
            else if (cells.Length > 2 && cells[2] != "0")
            {
                st.Board.taskList[int.Parse(cells[0])] = uint.Parse(tasks[1 + next++ % (tasks.Length - 1)].Split(',')[0]);
            }
        }
        return st;
    }

    /// <summary>A die of 1 to 6 while a throw is left: the player goes that many squares on (a
    /// new round past the last) and takes the task of the square it stops on.</summary>
    private static GCDiceRes OnDice(DailyTaskList b)
    {
        GCDiceRes rst = new GCDiceRes { result = (int)E_DailyTasks_ReqRstType.error_no_dice_count_left };
        if (DailyTaskInfo.CalculateCanUseCount(DailyTaskInfo.CalucateMaxUseCount(b.addUseCountByVIP), b.changeUseCountByAward, b.alreadyUseCount) > 0)
        {
            int grid = (int)b.curGridID + s_dice.Next(1, 7);
            if (grid > Grids)
            {
                grid -= Grids;
                NextRound(b);
            }
            b.alreadyUseCount++;
            b.curGridID = (uint)grid;
            b.alreadyAcceptTask = new DailyTaskStruct { taskID = b.taskList[grid] };
            rst.curGridID = b.curGridID;
            rst.result = (int)E_DailyTasks_ReqRstType.get_daily_task_award_success;
        }
        return rst;
    }

    /// <summary>A random square gives once one of the random award table's rows, drawn here: more
    /// dice, squares further on, or gold, experience (its part of the experience table's need of
    /// yesterday's level) or knowledge, granted to the role.</summary>
    private static GCGetRandGridAwardRes OnRandomGrid(GameConnection c, BoardState st, List<MsgBase> given)
    {
        DailyTaskList b = st.Board;
        GCGetRandGridAwardRes rst = new GCGetRandGridAwardRes { curGridID = b.curGridID, result = Refused };
        if (!st.RandomGrids.Contains((int)b.curGridID) || b.alreadyAcceptTask.curTaskStatus == (int)TaskStatusForDailyTask.CompleteTask_DailyTask)
        {
            return rst;
        }
        string[] rows = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "DailyTaskRandGrid_mobile.csv"));
        string[] row = rows[s_dice.Next(1, rows.Length)].Split(',');
        float value = float.Parse(row[3], System.Globalization.CultureInfo.InvariantCulture);
        switch ((E_DailyTasks_ResultType)int.Parse(row[2]))
        {
            case E_DailyTasks_ResultType.UseDice:
                b.changeUseCountByAward += (int)value;
                break;
            case E_DailyTasks_ResultType.Move:
                int grid = (int)b.curGridID + (int)value;
                if (grid > Grids)
                {
                    NextRound(b);
                }
                b.curGridID = (uint)(grid > Grids ? grid - Grids : grid);
                break;
            case E_DailyTasks_ResultType.Coin:
                given.AddRange(RewardHandlers.Grant(c, RewardHandlers.GoldItem, (uint)value));
                break;
            case E_DailyTasks_ResultType.EXP:
                given.AddRange(RewardHandlers.Grant(c, RewardHandlers.ExpItem, (uint)(RewardHandlers.LevelExp(b.levelYesterday) * value)));
                break;
            case E_DailyTasks_ResultType.Seeing:
                given.AddRange(RewardHandlers.Grant(c, RewardHandlers.KnowledgeItem, (uint)value));
                break;
        }
        // The square is done; moved on, the player takes the task of the square it stops on.
        b.alreadyAcceptTask = rst.curGridID == b.curGridID
            ? new DailyTaskStruct { curTaskStatus = (int)TaskStatusForDailyTask.CompleteTask_DailyTask }
            : new DailyTaskStruct { taskID = b.taskList[b.curGridID] };
        rst.rewardConfigID = uint.Parse(row[0]);
        rst.curGridID = b.curGridID;
        rst.result = (int)E_DailyTasks_ReqRstType.get_daily_task_award_success;
        return rst;
    }

    /// <summary>A task's gift: the fixed award table's coin and experience for the role's level,
    /// granted, then shown in the got-items popup.</summary>
    private static List<MsgBase> Gift(GameConnection c)
    {
        List<MsgBase> sent = new List<MsgBase>();
        Dictionary<string, string> row = ShopHandlers.Table("DailyTaskFixedAward_mobile").Find(r => c.Role.Level >= int.Parse(r["level_min"]) && c.Role.Level <= int.Parse(r["level_max"]));
        if (row != null)
        {
            KeyValuePair<uint, uint>[] gift = { new KeyValuePair<uint, uint>(RewardHandlers.GoldItem, uint.Parse(row["coin"])), new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, uint.Parse(row["exp"])) };
            sent.AddRange(RewardHandlers.Grant(c, gift));
            GCGainItemDispNoti shown = new GCGainItemDispNoti { itemNum = (ushort)gift.Length };
            for (int i = 0; i < gift.Length; i++)
            {
                shown.gainedItems[i].itemType = (ushort)gift[i].Key;
                shown.gainedItems[i].itemNum = gift[i].Value;
            }
            sent.Add(shown);
        }
        return sent;
    }

    /// <summary>A round gone round the board: its valuable box can be taken.</summary>
    private static void NextRound(DailyTaskList b)
    {
        if (b.round < b.roundValuableBox.Length)
        {
            b.roundValuableBox[b.round].canRev = true;
        }
        b.round++;
    }

    /// <summary>The task of the player's square goes to status when it has one and stands at from.</summary>
    private static int SetStatus(DailyTaskList b, TaskStatusForDailyTask status, TaskStatusForDailyTask from)
    {
        DailyTaskStruct task = b.alreadyAcceptTask;
        if (task.taskID == 0 || task.curTaskStatus != (int)from)
        {
            return Refused;
        }
        task.curTaskStatus = (int)status;
        return (int)E_DailyTasks_ReqRstType.get_daily_task_award_success;
    }
}
