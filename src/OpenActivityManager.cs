/*
 * Keeps the client's copy of the operating activities and relays it between server messages
 * (GlobalEvent) and the activity window (requests come in through GUIGlobalEventHandler, answers
 * go out through GUIGlobalEvent). A task request clears the pending batches. Task and progress
 * batches then collect until the end message, where BuildTasks turns them into sorted tags,
 * per-tag task lists and red-point counts. The window is then fed according to m_onTasksArrived,
 * m_showUI and m_reqTagID. Red envelopes, recharge points and exchanges each have their own
 * request and answer handlers. OnReset clears every cache; OnExit clears only the window state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The operating activities (运营活动) the server hands out: the tasks of every activity tag, the
/// player's progress on them, the growth fund, red envelopes, recharge points and item exchanges.
/// The tasks arrive as several GCGetOperationActionTaskInfoRes batches followed by the player's
/// progress and GCGetOperationActionTaskInfoEndRes; the lists are built when the end arrives.
/// The UI asks through GUIGlobalEventHandler and is answered through GUIGlobalEvent.
/// </summary>
public class OpenActivityManager : ICommonManager
{
    /// <summary>One side of an exchange: the item, how many the exchange takes or gives, how many are owned.</summary>
    public class ConvertItemBase
    {
        /// <summary>
        /// Null when the item table has no such id.
        /// </summary>
        public ItemConfig item;
        public int needNum;
        /// <summary>
        /// For the gold id this holds the player's gold; for any other id, the bag total.
        /// </summary>
        public long ownNum;
    }

    /// <summary>One exchange: what it takes, what it gives and how often it can still be done.</summary>
    public class ConvertItemDetail
    {
        public ushort activityId;
        public List<ConvertItemBase> from = new List<ConvertItemBase>();
        public List<ConvertItemBase> to = new List<ConvertItemBase>();
        public int maxCount;
        public int rcvCount;

        /// <summary>
        /// True only while uses remain and every input is fully owned. Example: maxCount 3,
        /// rcvCount 2, one input needing 10 with ownNum 12 gives true; with rcvCount 3 it is false
        /// whatever is owned. Null inputs are ignored, so with no inputs only the remaining uses
        /// matter.
        /// </summary>
        public bool CanbeGet
        {
            get
            {
                if (rcvCount >= maxCount)
                {
                    return false;
                }
                for (int i = 0; i < from.Count; i++)
                {
                    if (from[i] != null && from[i].ownNum < from[i].needNum)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }

    /// <summary>Item id that stands for gold in an exchange.</summary>
    public const uint GOLD_ITEM_ID = 65535u;

    /// <summary>
    /// Created on the first Instance() call. The constructor subscribes every server and window
    /// handler, so nothing is handled before that call.
    /// </summary>
    private static OpenActivityManager m_instance;

    public static OpenActivityManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new OpenActivityManager();
        }
        return m_instance;
    }

    // batches of the current request
    private List<OperateActionTaskStruct> m_pendingTasks = new List<OperateActionTaskStruct>();
    /// <summary>
    /// Progress per activity id from the player batches. Filled between a request and its end
    /// message, and read by BuildTasks.
    /// </summary>
    private Dictionary<int, OperateActionTaskExeInfo> m_exeInfos = new Dictionary<int, OperateActionTaskExeInfo>();
    private List<OperateActionTaskStructInConfig> m_configTasks = new List<OperateActionTaskStructInConfig>();

    // built lists
    private List<OpenActivityTag> m_tags = new List<OpenActivityTag>();
    /// <summary>
    /// Tag id to that tag's tasks, in the order the batches delivered them. Rebuilt whole by
    /// BuildTasks.
    /// </summary>
    private Dictionary<int, List<OpenActivityTask>> m_tasksByTag = new Dictionary<int, List<OpenActivityTask>>();
    /// <summary>
    /// Tag id to the number of awards waiting. Red-envelope tags use their own envelope tag id as
    /// the key.
    /// </summary>
    private Dictionary<int, int> m_redPoints = new Dictionary<int, int>();
    /// <summary>
    /// -1 means no fund has been bought. Set from the end message or from a successful deposit
    /// answer.
    /// </summary>
    private int m_depositFundType = -1;
    private bool m_canAward;

    // what the UI asked for last
    private int m_reqBtnIndex = -1;
    /// <summary>
    /// -1 means no tag has been asked for. When it is 0 or more, the end handler sends that tag's
    /// tasks instead of the tag list.
    /// </summary>
    private int m_reqTagID = -1;
    /// <summary>
    /// True from a task request until its end message. While it is set, tag requests from the
    /// window are only recorded.
    /// </summary>
    private bool m_waitingTasks;
    /// <summary>
    /// Called once and then cleared by the end handler; in that case the window path is skipped.
    /// </summary>
    private Action m_onTasksArrived;
    /// <summary>
    /// False means end messages update the lists but send nothing to the window.
    /// </summary>
    private bool m_uiOpen;
    // the window opens once the answer asked for by OnEnter is complete
    private bool m_showUI;
    /// <summary>
    /// 0 means no scroll is pending. A requested type waits here until the lists are ready.
    /// </summary>
    private OperateActionTaskType m_scrollType;

    // red envelopes
    private Dictionary<int, RedEnvelopeConfigBaseInfo> m_redEnvelopeBase = new Dictionary<int, RedEnvelopeConfigBaseInfo>();
    /// <summary>
    /// The player's envelope state per tag. GetOrAddRedEnvelope can create an entry locally before
    /// the server has sent one.
    /// </summary>
    private Dictionary<int, RedEnvelopeStructInPlayerInfo> m_redEnvelopeInPlayer = new Dictionary<int, RedEnvelopeStructInPlayerInfo>();
    // envelopes whose reward was taken since the player's info last arrived
    private HashSet<int> m_redEnvelopeTakenToday = new HashSet<int>();

    // exchanges
    private Dictionary<ushort, ushort> m_exchangeRcv = new Dictionary<ushort, ushort>();

    public RechargePointActivityInfo rechargePointActivityInfo;
    public int rechargePointMyPoint;

    /// <summary>
    /// Sum of countOfFinishB over buy-stone tasks. Recomputed by BuildTasks and raised by
    /// RefrashBuyStoneInfo.
    /// </summary>
    private int m_buyStoneCount;

    /// <summary>How many stones the player has bought in the buy-stone activity.</summary>
    public int BuyStoneCount
    {
        get { return m_buyStoneCount; }
    }

    OpenActivityManager()
    {
        GlobalEvent.Instance().OnGetOperationActionTaskInfoRes += OnGetOperationActionTaskInfoRes;
        GlobalEvent.Instance().OnGetOperationActionTaskInfoInThePlayerRes += OnGetOperationActionTaskInfoInThePlayerRes;
        GlobalEvent.Instance().OnGetOperationActionTaskInfoInConfigRes += OnGetOperationActionTaskInfoInConfigRes;
        GlobalEvent.Instance().OnGetOperationActionTaskInfoEndRes += OnGetOperationActionTaskInfoEndRes;
        GlobalEvent.Instance().OnGetOperationActionTaskAwardRes += OnGetOperationActionTaskAwardRes;
        GlobalEvent.Instance().OnDepositFundRes += OnDepositFundRes;
        GlobalEvent.Instance().OnGetNormalRedEnvelopeRes += OnGetNormalRedEnvelopeRes;
        GlobalEvent.Instance().OnGetRedEnvelopeInfoInPlayerRes += OnGetRedEnvelopeInfoInPlayerRes;
        GlobalEvent.Instance().OnSaveRedEnvelopeRes += OnSaveRedEnvelopeRes;
        GlobalEvent.Instance().OnGetRedEnvelopeRewardRes += OnGetRedEnvelopeRewardRes;
        GlobalEvent.Instance().OnGetRechargePointExchangeInfoRstDelegate += OnGetRechargePointExchangeInfoRst;
        GlobalEvent.Instance().OnGetRechargePointExchangeItemRstDelegate += OnGetRechargePointExchangeItemRst;
        GlobalEvent.Instance().OnExchangeFromLocalDelegate += OnExchangeFromLocal;
        GlobalEvent.Instance().OnExchangeProgressDataDelegate += OnExchangeProgressData;
        GlobalEvent.Instance().OnGetExchangeItemRstDelegate += OnGetExchangeItemRst;

        GUIGlobalEventHandler.Instance().OnGetOperationActionTaskInfoReq += OnGetOperationActionTaskInfoReq;
        GUIGlobalEventHandler.Instance().OnGetOperationActionTaskAwardReq += OnGetOperationActionTaskAwardReq;
        GUIGlobalEventHandler.Instance().OnDepositFundReq += OnDepositFundReq;
        GUIGlobalEventHandler.Instance().OnResetOperationActionTask += OnResetOperationActionTask;
        GUIGlobalEventHandler.Instance().OnScrollToActionTaskByType += OnScrollToActionTaskByType;
        GUIGlobalEventHandler.Instance().OnGetRedEnvelopeTaskReq += OnGetRedEnvelopeTaskReq;
        GUIGlobalEventHandler.Instance().OnSaveRedEnvelopeReq += OnSaveRedEnvelopeReq;
        GUIGlobalEventHandler.Instance().OnGetRedEnvelopeRewardReq += OnGetRedEnvelopeRewardReq;
        GUIGlobalEventHandler.Instance().OnGetExchangeItemDelegate += OnGetExchangeItem;
    }

    #region ICommonManager

    /// <summary>
    /// Entering the city or opening the activity window asks the server for every activity again;
    /// the tag list goes to the window once the answer is complete.
    /// </summary>
    public void OnEnter()
    {
        // The flags are set before the request goes out so that the end handler knows to open the
        // window and send the full tag list.
        m_uiOpen = true;
        m_showUI = true;
        m_reqBtnIndex = -1;
        m_reqTagID = -1;
        // A null callback sends the answer down the window path in the end handler.
        SendGetOperationActionTaskInfoReq(null);
        // Recharge-point info is requested at the same time; its answer arrives and is handled on
        // its own.
        NetworkProxy.SendMsg(new CGGetRechargePointExchangeInfoReq(), true, false);
    }

    public void OnExit()
    {
        m_uiOpen = false;
        m_showUI = false;
        m_scrollType = 0;
        // A callback still waiting when the window closes is dropped; the end handler will then
        // find the window closed and send nothing.
        m_onTasksArrived = null;
        m_reqBtnIndex = -1;
        m_reqTagID = -1;
    }

    public void OnReset()
    {
        // OnExit runs first to clear the window state, then every cache and counter is emptied.
        OnExit();
        m_pendingTasks.Clear();
        m_exeInfos.Clear();
        m_configTasks.Clear();
        m_tags.Clear();
        m_tasksByTag.Clear();
        m_redPoints.Clear();
        m_redEnvelopeBase.Clear();
        m_redEnvelopeInPlayer.Clear();
        m_redEnvelopeTakenToday.Clear();
        m_exchangeRcv.Clear();
        m_exchangeIDs.Clear();
        m_exchangeWaiting = false;
        m_depositFundType = -1;
        m_canAward = false;
        m_buyStoneCount = 0;
        rechargePointActivityInfo = null;
        rechargePointMyPoint = 0;
    }

    #endregion

    #region Tasks

    /// <summary>
    /// Asks for every activity task; onArrived runs once the end of the answer is in.
    /// </summary>
    public void SendGetOperationActionTaskInfoReq(Action onArrived)
    {
        // A newer request replaces any earlier callback, so only the latest caller is called back.
        m_onTasksArrived = onArrived;
        m_waitingTasks = true;
        // The previous answer's batches are cleared so that BuildTasks sees only what arrives for
        // this request.
        m_pendingTasks.Clear();
        m_exeInfos.Clear();
        m_configTasks.Clear();
        NetworkProxy.SendMsg(new CGGetOperationActionTaskInfoReq(), true, false);
    }

    void OnGetOperationActionTaskInfoRes(OperateActionTaskStruct[] arrTasks)
    {
        if (arrTasks == null)
        {
            return;
        }
        for (int i = 0; i < arrTasks.Length; i++)
        {
            // unused slots of the fixed-size batch carry id 0
            if (arrTasks[i] == null || arrTasks[i].activityID == 0)
            {
                continue;
            }
            // a second request while the first is answered: keep one entry per task
            int id = arrTasks[i].activityID;
            // A later copy of the same activity id replaces the earlier entry in place, so the
            // task keeps its first position in the list.
            int at = m_pendingTasks.FindIndex(x => x.activityID == id);
            if (at >= 0)
            {
                m_pendingTasks[at] = arrTasks[i];
            }
            else
            {
                m_pendingTasks.Add(arrTasks[i]);
            }
        }
    }

    void OnGetOperationActionTaskInfoInThePlayerRes(OperateActionTaskExeInfo[] allActionTask)
    {
        if (allActionTask == null)
        {
            return;
        }
        for (int i = 0; i < allActionTask.Length; i++)
        {
            if (allActionTask[i] != null && allActionTask[i].activityID != 0)
            {
                // A later entry for the same activity id overwrites the earlier one.
                m_exeInfos[allActionTask[i].activityID] = allActionTask[i];
            }
        }
    }

    void OnGetOperationActionTaskInfoInConfigRes(OperateActionTaskStructInConfig[] allActionTask)
    {
        if (allActionTask == null)
        {
            return;
        }
        for (int i = 0; i < allActionTask.Length; i++)
        {
            if (allActionTask[i] != null)
            {
                m_configTasks.Add(allActionTask[i]);
            }
        }
    }

    void OnGetOperationActionTaskInfoEndRes(bool end, int depositFundType)
    {
        m_canAward = end;
        // Stored before BuildTasks, because CanTakeAward reads it when deciding the fund tasks'
        // red points.
        m_depositFundType = depositFundType;
        m_waitingTasks = false;
        // The lists are rebuilt before anyone is notified, so the callback and the window both see
        // this answer.
        BuildTasks();

        GUIGlobalEvent.Instance().DepositedFundType(depositFundType);
        RefreshActivityMainUIRedPoint();

        if (m_onTasksArrived != null)
        {
            // Cleared before the call, so a callback that starts a new request keeps the callback
            // it sets.
            Action callback = m_onTasksArrived;
            m_onTasksArrived = null;
            callback();
            return;
        }

        // With the window closed, the lists and red points are updated but nothing more is sent.
        if (!m_uiOpen)
        {
            return;
        }
        if (m_showUI)
        {
            // Cleared so that later answers during the same window session don't show the window
            // again.
            m_showUI = false;
            ComponentSingleton<OpenActivityUI>.Ins.Show();
        }
        // A tag asked for while the request was running, or chosen by a scroll, gets its tasks.
        // Otherwise the full tag list goes out and any pending scroll is applied.
        if (m_reqTagID >= 0)
        {
            SendTagTasksToUI(m_reqBtnIndex, m_reqTagID);
        }
        else
        {
            // Sent as a copy, so the window cannot change m_tags.
            GUIGlobalEvent.Instance().GetOpenActivityLeftTags(new List<OpenActivityTag>(m_tags));
            ScrollToWantedType();
        }
    }

    /// <summary>The window was opened for one kind of activity (the first recharge button): show its tag.</summary>
    void OnScrollToActionTaskByType(OperateActionTaskType taskType)
    {
        m_scrollType = taskType;
        // Applied at once only if the lists are ready and the window has already been shown.
        // Otherwise the type waits in m_scrollType for the end handler.
        if (!m_waitingTasks && m_uiOpen && !m_showUI)
        {
            ScrollToWantedType();
        }
    }

    void ScrollToWantedType()
    {
        if (m_scrollType == 0)
        {
            return;
        }
        // Picks the first tag of that type in the sorted order.
        int index = m_tags.FindIndex(x => x.activityType == m_scrollType);
        // Cleared whether or not a tag is found, so a type with no tag does not linger for the
        // next answer.
        m_scrollType = 0;
        if (index >= 0)
        {
            m_reqBtnIndex = index;
            m_reqTagID = m_tags[index].activityTagID;
            SendTagTasksToUI(index, m_reqTagID);
        }
    }

    void BuildTasks()
    {
        // Everything is rebuilt from m_pendingTasks and m_exeInfos, so new tag and task objects
        // replace the ones from earlier answers.
        m_tags.Clear();
        m_tasksByTag.Clear();
        m_redPoints.Clear();
        m_buyStoneCount = 0;

        // Read once so every task is compared against the same moment.
        DateTime now = GameInfo.Instance().CurrentTime;
        for (int i = 0; i < m_pendingTasks.Count; i++)
        {
            OperateActionTaskStruct src = m_pendingTasks[i];
            OpenActivityTag tag = GetOrAddTag(src);

            OpenActivityTask task = new OpenActivityTask();
            task.activityID = src.activityID;
            task.tag = tag;
            task.activityType = (OperateActionTaskType)src.activityType;
            task.startTime = Helper.StandardTimeToDateTime(src.startTime);
            task.endTime = Helper.StandardTimeToDateTime(src.endTime);
            task.completionA = src.completionA;
            task.completionB = src.completionB;
            task.needLev = src.needLev;
            task.canRevNum = src.canRevNum;
            task.comsumptionItem = MakeItem(src.consumptionItemID, src.consumptionItemNum);
            task.packageOfGift = MakeGift(src.rewardItemIDs, src.rewardItemNums);
            task.subContent = src.subContent;
            // An endTime of 0 means the task has no end and is never out of date.
            task.isOutOfDate = src.endTime != 0 && now > task.endTime;
            task.status = OperateActionTaskStatusType.OperateActionTaskStatus_Executing;

            OperateActionTaskExeInfo exe;
            if (m_exeInfos.TryGetValue(task.activityID, out exe))
            {
                task.countOfFinishA = exe.countOfFinishA;
                task.countOfFinishB = exe.countOfFinishB;
                task.countOfRev = exe.countOfRev;
                // Server progress overrides the default Executing status. Tasks without progress
                // stay Executing with zero counts.
                task.status = (OperateActionTaskStatusType)exe.status;
            }
            if (task.activityType == OperateActionTaskType.OperateActionTask_BuyStone)
            {
                m_buyStoneCount += task.countOfFinishB;
            }
            // Only Executing tasks turn invalid after their end time; a Finish status is kept past
            // it.
            if (task.isOutOfDate && task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Executing)
            {
                task.status = OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyInvalid;
            }

            List<OpenActivityTask> list;
            if (!m_tasksByTag.TryGetValue(tag.activityTagID, out list))
            {
                list = new List<OpenActivityTask>();
                m_tasksByTag[tag.activityTagID] = list;
            }
            list.Add(task);

            if (CanTakeAward(task))
            {
                // Each buy-stone task adds canRevNum red points, at least 1; any other task adds
                // 1. Example: canRevNum 3 adds 3, and 0 adds 1.
                int count = task.activityType == OperateActionTaskType.OperateActionTask_BuyStone ? Mathf.Max(task.canRevNum, 1) : 1;
                AddRedPoint(tag.activityTagID, count);
            }
        }

        // a tag is out of date only when all of its tasks are
        foreach (KeyValuePair<int, List<OpenActivityTask>> pair in m_tasksByTag)
        {
            // A list exists only after a task is added to it, so [0] is always present, and every
            // task in it shares the same tag object.
            OpenActivityTag tag = pair.Value[0].tag;
            tag.isOutOfDate = pair.Value.TrueForAll(x => x.isOutOfDate);
        }

        // red envelopes have their own tags
        foreach (KeyValuePair<int, RedEnvelopeConfigBaseInfo> pair in m_redEnvelopeBase)
        {
            if (GetRedEnvelopeStatusValue(pair.Key) == E_RED_ENVELOPE_STATUS.CAN_AWARD)
            {
                AddRedPoint(pair.Key, 1);
            }
        }

        // Tags still running come first, then ascending priority. Example: live tags with priority
        // 3 and 2 and an expired tag with priority 1 sort as 2, 3, 1. List.Sort is not stable, so
        // tags with equal keys may swap.
        m_tags.Sort((a, b) =>
        {
            if (a.isOutOfDate != b.isOutOfDate)
            {
                return a.isOutOfDate ? 1 : -1;
            }
            return a.priority.CompareTo(b.priority);
        });
    }

    OpenActivityTag GetOrAddTag(OperateActionTaskStruct src)
    {
        // Name, type, priority and picture are taken from the first task seen for a tag id; later
        // tasks of that tag don't change them.
        OpenActivityTag tag = m_tags.Find(x => x.activityTagID == src.activityTagID);
        if (tag == null)
        {
            tag = new OpenActivityTag();
            tag.activityTagID = src.activityTagID;
            tag.activityType = (OperateActionTaskType)src.activityType;
            tag.name = src.tagName;
            tag.priority = src.priority;
            tag.tagPicUrl = src.tagPicUrl;
            m_tags.Add(tag);
        }
        return tag;
    }

    static UIItem MakeItem(uint itemID, int num)
    {
        // Item id 0 means no item; an id missing from the item table also gives null.
        if (itemID == 0)
        {
            return null;
        }
        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(itemID);
        if (cfg == null)
        {
            return null;
        }
        UIItem item = new UIItem();
        item.Cfg = cfg;
        item.Count = num;
        return item;
    }

    static UIItem[] MakeGift(uint[] ids, int[] nums)
    {
        List<UIItem> items = new List<UIItem>();
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                // A missing or short count array gives a count of 1. Example: ids [5, 6] with nums
                // [2] give counts 2 and 1, as long as both ids are in the item table.
                UIItem item = MakeItem(ids[i], nums != null && i < nums.Length ? nums[i] : 1);
                if (item != null)
                {
                    items.Add(item);
                }
            }
        }
        return items.ToArray();
    }

    bool CanTakeAward(OpenActivityTask task)
    {
        if (task.status != OperateActionTaskStatusType.OperateActionTaskStatus_Finish)
        {
            return false;
        }
        // A finished task still gets no red point while the player is below its needed level.
        if (MyPlayerInfo.Instance().Level < task.needLev)
        {
            return false;
        }
        switch (task.activityType)
        {
            case OperateActionTaskType.OperateActionTask_Level_Fund_A:
            case OperateActionTaskType.OperateActionTask_Level_Fund_B:
            case OperateActionTaskType.OperateActionTask_Level_Fund_C:
                // the fund pays out only once it is bought
                return m_depositFundType >= 0;
            case OperateActionTaskType.OperateActionTask_RechargePoint:
                // Recharge-point tasks never add red points here.
                return false;
        }
        return true;
    }

    void OnGetOperationActionTaskInfoReq(int btnIndex, int activityTagID)
    {
        m_reqBtnIndex = btnIndex;
        m_reqTagID = activityTagID;
        // The tag is remembered, and the end handler sends it once the lists are rebuilt.
        if (m_waitingTasks)
        {
            // the answer to the running request will be sent to the window
            return;
        }
        SendTagTasksToUI(btnIndex, activityTagID);
    }

    void SendTagTasksToUI(int btnIndex, int activityTagID)
    {
        List<OpenActivityTask> list;
        // Tags that are unknown or have no tasks get nothing. This includes red-envelope tags,
        // which never enter m_tasksByTag.
        if (!m_tasksByTag.TryGetValue(activityTagID, out list) || list.Count == 0)
        {
            return;
        }
        List<OpenActivityTask> tasks = new List<OpenActivityTask>(list);
        GUIGlobalEvent.Instance().GetOpenActivityTask(btnIndex, tasks);

        // The first task's type decides the follow-up for the whole tag.
        OperateActionTaskType type = tasks[0].activityType;
        if (type == OperateActionTaskType.OperateActionTask_ExchangeItem)
        {
            // Every time an exchange tag is shown, a fresh exchange request is sent.
            RequestExchange();
        }
        else if (type == OperateActionTaskType.OperateActionTask_BuyStone)
        {
            GUIGlobalEventHandler.Instance().SetBuyStoneInfo(tasks);
        }
        else if (type == OperateActionTaskType.OperateActionTask_RechargePoint)
        {
            GUIGlobalEvent.Instance().RefreshRechargePointTask(tasks);
        }
    }

    /// <summary>
    /// Returns the stored list itself, or null for an unknown tag.
    /// </summary>
    List<OpenActivityTask> GetTasksByTagID(int tagID)
    {
        List<OpenActivityTask> list;
        m_tasksByTag.TryGetValue(tagID, out list);
        return list;
    }

    void OnGetOperationActionTaskAwardReq(int activityID)
    {
        CGGetOperationActionTaskAwardReq req = new CGGetOperationActionTaskAwardReq();
        req.activityID = (ushort)activityID;
        // The award answer carries only a result code; it is reported against this stored id.
        m_lastAwardActivityID = activityID;
        NetworkProxy.SendMsg(req, true, false);
    }

    private int m_lastAwardActivityID;

    void OnGetOperationActionTaskAwardRes(int resCode)
    {
        OperationActionTaskResCode code = (OperationActionTaskResCode)resCode;
        // FINISH is the success code. Any other code is shown as a message, and the window is told
        // the result in both cases.
        if (code != OperationActionTaskResCode.OperationActionTask_FINISH)
        {
            Helper.showOpMsg(resCode);
        }
        GUIGlobalEvent.Instance().GetOperationActionTaskAwardRes(code, m_lastAwardActivityID);
    }

    /// <summary>
    /// A single-recharge task that has been taken as often as it may starts over; the window has
    /// already reset its copy, this keeps the stored one the same.
    /// </summary>
    void OnResetOperationActionTask(int tagID, int activityID)
    {
        List<OpenActivityTask> list = GetTasksByTagID(tagID);
        if (list == null)
        {
            return;
        }
        OpenActivityTask task = list.Find(x => x.activityID == activityID);
        if (task != null)
        {
            task.status = OperateActionTaskStatusType.OperateActionTaskStatus_Executing;
            task.countOfRev = 0;
        }
    }

    void OnDepositFundReq(int depositFundType)
    {
        CGDepositFundReq req = new CGDepositFundReq();
        req.fundType = depositFundType;
        // Remembered so that a successful answer can record which fund was bought.
        m_lastFundType = depositFundType;
        NetworkProxy.SendMsg(req, true, false);
    }

    private int m_lastFundType = -1;

    void OnDepositFundRes(int resCode)
    {
        OperationActionTaskResCode code = (OperationActionTaskResCode)resCode;
        if (code == OperationActionTaskResCode.OperationActionTask_FINISH)
        {
            // Red points for the fund tasks are not recomputed here; that waits for the next
            // BuildTasks.
            m_depositFundType = m_lastFundType;
            GUIGlobalEvent.Instance().DepositedFundType(m_depositFundType);
        }
        else
        {
            Helper.showOpMsg(resCode);
        }
        GUIGlobalEvent.Instance().DepositFundRes(code);
    }

    #endregion

    #region Red points

    void AddRedPoint(int tagID, int count)
    {
        int old;
        // A tag with no entry starts from 0.
        m_redPoints.TryGetValue(tagID, out old);
        m_redPoints[tagID] = old + count;
    }

    public int GetRedPointCountByTagID(int tagID)
    {
        int count;
        m_redPoints.TryGetValue(tagID, out count);
        return count;
    }

    public void DecRedPointCountByTagID(int tagID, int count = 1)
    {
        int old;
        // Tags with no entry are left alone. The new count is never below 0; for example, 2 minus
        // 5 becomes 0.
        if (!m_redPoints.TryGetValue(tagID, out old))
        {
            return;
        }
        int now = Mathf.Max(old - count, 0);
        m_redPoints[tagID] = now;
        // The window gets the new count for the tag, then the main button's red point is worked
        // out again from every tag.
        GUIGlobalEvent.Instance().RefreshOpenActivityRedPoint(tagID, now);
        RefreshActivityMainUIRedPoint();
    }

    /// <summary>
    /// The main window's activity button shows a red point while any tag has an award waiting;
    /// the second flag marks the first recharge reward still to pick.
    /// </summary>
    public void RefreshActivityMainUIRedPoint()
    {
        bool any = false;
        foreach (KeyValuePair<int, int> pair in m_redPoints)
        {
            if (pair.Value > 0)
            {
                any = true;
                break;
            }
        }
        GUIGlobalEvent.Instance().OpenActivityRedPoint(any, FirstRechargeCanPick());
    }

    bool FirstRechargeCanPick()
    {
        GamePayManager pay = GamePayManager.Instance();
        if (!pay.isFirstPay)
        {
            return false;
        }
        bool[] flags = pay.firstRechargePickFlags;
        for (int i = 0; i < flags.Length; i++)
        {
            // Reward i counts as pickable when it is not picked and firstRechargeHowLong is at
            // least i. Example: flags [true, false, false] with firstRechargeHowLong 1 gives true
            // at i = 1.
            if (!flags[i] && pay.firstRechargeHowLong >= i)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>First recharge done and every reward of it picked.</summary>
    public bool FirstRechareFinished()
    {
        GamePayManager pay = GamePayManager.Instance();
        if (!pay.isFirstPay)
        {
            return false;
        }
        // With first pay done and an empty flag array, this returns true.
        bool[] flags = pay.firstRechargePickFlags;
        for (int i = 0; i < flags.Length; i++)
        {
            if (!flags[i])
            {
                return false;
            }
        }
        return true;
    }

    #endregion

    #region Buy stone

    /// <summary>
    /// count rewards of the buy-stone task were taken: the stored task follows, and the window's
    /// buy-stone rows are redrawn.
    /// </summary>
    public void RefrashBuyStoneInfo(int tagID, int count)
    {
        List<OpenActivityTask> list = GetTasksByTagID(tagID);
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            OpenActivityTask task = list[i];
            if (task.activityType != OperateActionTaskType.OperateActionTask_BuyStone)
            {
                continue;
            }
            // The total goes up once per buy-stone task in the tag, so two such tasks add 2 ×
            // count.
            m_buyStoneCount += count;
            task.countOfFinishB += count;
        }
        // The window gets a copy of the whole tag list, not only the buy-stone rows.
        GUIGlobalEventHandler.Instance().SetBuyStoneInfo(new List<OpenActivityTask>(list));
    }

    #endregion

    #region Recharge points

    void OnGetRechargePointExchangeInfoRst(RechargePointActivityInfo activityInfo, RechargePointPlayerInfo playerInfo)
    {
        // Replaced even with null, which makes CheckCanRecharge return false. A null playerInfo
        // keeps the old point count.
        rechargePointActivityInfo = activityInfo;
        if (playerInfo != null)
        {
            rechargePointMyPoint = playerInfo.myPoint;
        }
        RefreshRechargePointTasks();
    }

    void OnGetRechargePointExchangeItemRst(RechargePointPlayerInfo playerInfo)
    {
        if (playerInfo != null)
        {
            rechargePointMyPoint = playerInfo.myPoint;
        }
        RefreshRechargePointTasks();
    }

    void RefreshRechargePointTasks()
    {
        // Each tag whose first task is a recharge-point task is sent to the window again as a
        // fresh copy.
        foreach (KeyValuePair<int, List<OpenActivityTask>> pair in m_tasksByTag)
        {
            if (pair.Value.Count > 0 && pair.Value[0].activityType == OperateActionTaskType.OperateActionTask_RechargePoint)
            {
                GUIGlobalEvent.Instance().RefreshRechargePointTask(new List<OpenActivityTask>(pair.Value));
            }
        }
    }

    /// <summary>Points can still be earned while the recharge-point activity runs.</summary>
    public bool CheckCanRecharge()
    {
        if (rechargePointActivityInfo == null)
        {
            return false;
        }
        // True while Helper reports a positive number of seconds left before the activity's end
        // time.
        return Helper.EndTimeToTimeSpanSeconds(rechargePointActivityInfo.activityEndTime) > 0;
    }

    #endregion

    #region Red envelopes

    void OnGetNormalRedEnvelopeRes(RedEnvelopeConfigBaseInfo[] baseInfos)
    {
        if (baseInfos == null)
        {
            return;
        }
        for (int i = 0; i < baseInfos.Length; i++)
        {
            // Tag 0 entries are skipped. Entries are merged by tag and are only removed by
            // OnReset.
            if (baseInfos[i] != null && baseInfos[i].tagID != 0)
            {
                m_redEnvelopeBase[baseInfos[i].tagID] = baseInfos[i];
            }
        }
    }

    void OnGetRedEnvelopeInfoInPlayerRes(RedEnvelopeStructInPlayerInfo[] redEnvelopeInfos)
    {
        if (redEnvelopeInfos == null)
        {
            return;
        }
        for (int i = 0; i < redEnvelopeInfos.Length; i++)
        {
            if (redEnvelopeInfos[i] != null && redEnvelopeInfos[i].tagID != 0)
            {
                m_redEnvelopeInPlayer[redEnvelopeInfos[i].tagID] = redEnvelopeInfos[i];
                // Fresh server data clears the local taken mark, so the server's day count decides
                // the status again.
                m_redEnvelopeTakenToday.Remove(redEnvelopeInfos[i].tagID);
            }
        }
    }

    void OnGetRedEnvelopeTaskReq(int tagID)
    {
        RedEnvelopeConfigBaseInfo baseInfo;
        if (!m_redEnvelopeBase.TryGetValue(tagID, out baseInfo))
        {
            return;
        }
        RedEnvelopeStructInPlayerInfo inPlayer;
        m_redEnvelopeInPlayer.TryGetValue(tagID, out inPlayer);

        // Envelope tags are normally not in m_tags; in that case a new tag object is made with
        // only the id and the Lucky_Money type.
        OpenActivityTag tag = m_tags.Find(x => x.activityTagID == tagID);
        if (tag == null)
        {
            tag = new OpenActivityTag();
            tag.activityTagID = tagID;
            tag.activityType = OperateActionTaskType.OperateActionTask_Lucky_Money;
        }

        List<RedEnvelopeTask> tasks = new List<RedEnvelopeTask>();
        DateTime now = GameInfo.Instance().CurrentTime;
        // One task per envelope type that has config rows; a type with no rows is skipped.
        foreach (E_RED_ENVELOPE_TYPE type in new E_RED_ENVELOPE_TYPE[] { E_RED_ENVELOPE_TYPE.RED, E_RED_ENVELOPE_TYPE.GOLDEN })
        {
            List<ActivityRedEnvelopeConfig> cfgs = ActivityRedEnvelopeConfigManager.Instance().GetCfgListByType(type);
            if (cfgs == null || cfgs.Count == 0)
            {
                continue;
            }
            RedEnvelopeTask task = new RedEnvelopeTask();
            task.tag = tag;
            task.activityType = OperateActionTaskType.OperateActionTask_Lucky_Money;
            task.startTime = Helper.StandardTimeToDateTime(baseInfo.startTime);
            task.endTime = Helper.StandardTimeToDateTime(baseInfo.endTime);
            task.rewardEndTime = Helper.StandardTimeToDateTime(baseInfo.rewardEndTime);
            task.cfg = cfgs[0];
            // Days received count only for the type the player saved into; the other type shows 0.
            task.alreadyRcvDays = inPlayer != null && (E_RED_ENVELOPE_TYPE)inPlayer.redEnvelopeStatusType == type ? inPlayer.alreadyRcvDays : 0;
            // A saved envelope whose reward can be taken is finished: the screen's button takes it.
            task.status = now > task.rewardEndTime
                ? OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyInvalid
                : inPlayer != null && (E_RED_ENVELOPE_TYPE)inPlayer.redEnvelopeStatusType == type && GetRedEnvelopeStatusValue(tagID) == E_RED_ENVELOPE_STATUS.CAN_AWARD
                    ? OperateActionTaskStatusType.OperateActionTaskStatus_Finish
                    : OperateActionTaskStatusType.OperateActionTaskStatus_Executing;
            tasks.Add(task);
        }
        // The tag's out-of-date flag uses endTime, while the task status above uses rewardEndTime.
        tag.isOutOfDate = now > Helper.StandardTimeToDateTime(baseInfo.endTime);
        GUIGlobalEvent.Instance().GetRedEnvelopeTaskRes(tasks);
    }

    void OnSaveRedEnvelopeReq(int tagID, E_RED_ENVELOPE_TYPE type)
    {
        CGSaveMobileRedEnvelopeReq req = new CGSaveMobileRedEnvelopeReq();
        req.tagID = (ushort)tagID;
        req.redEnvelopeStatusType = (int)type;
        NetworkProxy.SendMsg(req, true, false);
    }

    void OnSaveRedEnvelopeRes(int tagID, int redEnvelopeStatusType, int result)
    {
        // Any result other than 0 is a failure; it is shown as a message and nothing is stored.
        if (result != 0)
        {
            Helper.showOpMsg(result);
            return;
        }
        // The entry is created if the server has not sent one yet.
        RedEnvelopeStructInPlayerInfo info = GetOrAddRedEnvelope(tagID);
        info.redEnvelopeStatusType = redEnvelopeStatusType;
        GUIGlobalEvent.Instance().RefreshRedEnvelopeTask(tagID);
    }

    void OnGetRedEnvelopeRewardReq(int tagID, E_RED_ENVELOPE_TYPE type)
    {
        CGGetMobileRedEnvelopeRewardReq req = new CGGetMobileRedEnvelopeRewardReq();
        req.tagID = (ushort)tagID;
        req.redEnvelopeStatusType = (int)type;
        NetworkProxy.SendMsg(req, true, false);
    }

    void OnGetRedEnvelopeRewardRes(int tagID, int redEnvelopeStatusType, int result)
    {
        if (result != 0)
        {
            Helper.showOpMsg(result);
            return;
        }
        RedEnvelopeStructInPlayerInfo info = GetOrAddRedEnvelope(tagID);
        info.redEnvelopeStatusType = redEnvelopeStatusType;
        // Counted locally until the server sends fresh info. The taken mark keeps the status at
        // ALREADY_AWARDED until then.
        info.alreadyRcvDays++;
        m_redEnvelopeTakenToday.Add(tagID);
        // Removes one red point from the tag and refreshes the main button.
        DecRedPointCountByTagID(tagID);
        GUIGlobalEvent.Instance().RefreshRedEnvelopeTask(tagID);
    }

    RedEnvelopeStructInPlayerInfo GetOrAddRedEnvelope(int tagID)
    {
        RedEnvelopeStructInPlayerInfo info;
        if (!m_redEnvelopeInPlayer.TryGetValue(tagID, out info))
        {
            info = new RedEnvelopeStructInPlayerInfo();
            info.tagID = (ushort)tagID;
            info.redEnvelopeStatusType = (int)E_RED_ENVELOPE_TYPE.NONE;
            m_redEnvelopeInPlayer[tagID] = info;
        }
        return info;
    }

    /// <summary>
    /// No entry, nothing saved yet, or a reward already taken since the last server info all give
    /// ALREADY_AWARDED, as does reaching the type's remaining-day count. Example: saved RED with
    /// alreadyRcvDays 2 and GetRemainDays 7 gives CAN_AWARD; with alreadyRcvDays 7 it gives
    /// ALREADY_AWARDED.
    /// </summary>
    E_RED_ENVELOPE_STATUS GetRedEnvelopeStatusValue(int tagID)
    {
        RedEnvelopeStructInPlayerInfo info;
        if (!m_redEnvelopeInPlayer.TryGetValue(tagID, out info))
        {
            return E_RED_ENVELOPE_STATUS.ALREADY_AWARDED;
        }
        E_RED_ENVELOPE_TYPE type = (E_RED_ENVELOPE_TYPE)info.redEnvelopeStatusType;
        if (type == E_RED_ENVELOPE_TYPE.NONE || m_redEnvelopeTakenToday.Contains(tagID))
        {
            return E_RED_ENVELOPE_STATUS.ALREADY_AWARDED;
        }
        if (info.alreadyRcvDays >= ActivityRedEnvelopeConfigManager.Instance().GetRemainDays(type))
        {
            return E_RED_ENVELOPE_STATUS.ALREADY_AWARDED;
        }
        return E_RED_ENVELOPE_STATUS.CAN_AWARD;
    }

    /// <summary>Whether today's reward of the saved envelope can be taken.</summary>
    public E_RED_ENVELOPE_STATUS GetRedEnvelopeSatus(int tagID)
    {
        return GetRedEnvelopeStatusValue(tagID);
    }

    /// <summary>Which envelope the player put money into; NONE before that.</summary>
    public E_RED_ENVELOPE_TYPE GetRedEnvelopeTypeSave(int tagID)
    {
        RedEnvelopeStructInPlayerInfo info;
        if (!m_redEnvelopeInPlayer.TryGetValue(tagID, out info))
        {
            return E_RED_ENVELOPE_TYPE.NONE;
        }
        return (E_RED_ENVELOPE_TYPE)info.redEnvelopeStatusType;
    }

    #endregion

    #region Exchange

    /// <summary>
    /// Asking for the exchanges: the server answers with the live exchanges and their times
    /// (GCMobileExchangeItemRes, in batches until end) and the player's use of them
    /// (GCMobileExchangeInfoInPlayerRes).
    /// </summary>
    void RequestExchange()
    {
        // The id list is emptied and the waiting flag opens OnExchangeFromLocal to this answer's
        // batches.
        m_exchangeIDs.Clear();
        m_exchangeWaiting = true;
        NetworkProxy.SendMsg(new CGMobileExchangeItemReq(), true, false);
    }

    private List<ushort> m_exchangeIDs = new List<ushort>();
    private bool m_exchangeWaiting;

    // the handler hands every answer twice: once for the main window's exchange panel (true),
    // once for the activity window (false)
    void OnExchangeFromLocal(GCMobileExchangeItemRes data, bool inMainUI)
    {
        // Copies meant for the main window, and batches that arrive while no request is waiting,
        // are ignored.
        if (inMainUI || data == null || !m_exchangeWaiting)
        {
            return;
        }
        // Ids collect across batches. Each batch with a live entry sends its first entry's time,
        // so the window ends up with the last such batch's time.
        ExchangeItemConfigBaseInfo first = CollectExchangeIDs(data.baseInfo, m_exchangeIDs);
        if (first != null)
        {
            GUIGlobalEvent.Instance().SetExchangeScopeTime(first);
        }
        if (data.end)
        {
            m_exchangeWaiting = false;
            // When the answer ends with no live exchanges, the exchange panel is hidden.
            if (m_exchangeIDs.Count == 0)
            {
                GUIGlobalEvent.Instance().SetHideConvertDataUI();
            }
        }
    }

    /// <summary>Adds the live exchange ids of one batch; returns its first live entry.</summary>
    public static ExchangeItemConfigBaseInfo CollectExchangeIDs(ExchangeItemConfigBaseInfo[] infos, List<ushort> ids)
    {
        ExchangeItemConfigBaseInfo first = null;
        if (infos == null)
        {
            return null;
        }
        for (int i = 0; i < infos.Length; i++)
        {
            // Entries with id 0 are skipped and repeated ids are added once. Example: ids 0, 4, 4
            // add only 4 and return the first entry with id 4.
            if (infos[i] == null || infos[i].activityID == 0)
            {
                continue;
            }
            if (!ids.Contains(infos[i].activityID))
            {
                ids.Add(infos[i].activityID);
            }
            if (first == null)
            {
                first = infos[i];
            }
        }
        return first;
    }

    void OnExchangeProgressData(GCMobileExchangeInfoInPlayerRes data)
    {
        ReadExchangeProgress(data, m_exchangeRcv);
        // Progress that arrives before any ids are known is stored but not sent. The window is
        // updated with whatever ids have been collected so far.
        if (m_exchangeIDs.Count > 0)
        {
            SendExchangeToUI();
        }
    }

    /// <summary>How often each exchange has been done, from the player's progress answer.</summary>
    public static void ReadExchangeProgress(GCMobileExchangeInfoInPlayerRes data, Dictionary<ushort, ushort> rcv)
    {
        if (data == null || data.transitionItemInfoInPlayer == null)
        {
            return;
        }
        // Cleared only when the data is present, so a null answer keeps the old counts; otherwise
        // the counts are replaced as a whole.
        rcv.Clear();
        for (int i = 0; i < data.transitionItemInfoInPlayer.Length; i++)
        {
            ExchangeItemBaseInfoInPlayer info = data.transitionItemInfoInPlayer[i];
            if (info != null && info.exchangeID != 0)
            {
                rcv[info.exchangeID] = info.exchangeCount;
            }
        }
    }

    void SendExchangeToUI()
    {
        Dictionary<ushort, List<ConvertItemDetail>> byTag = BuildConvertDetails(m_exchangeIDs, m_exchangeRcv);
        foreach (KeyValuePair<ushort, List<ConvertItemDetail>> pair in byTag)
        {
            GUIGlobalEvent.Instance().SetRefreshConvertData(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// The given exchanges as the exchange table describes them, grouped by activity tag, with
    /// what the player owns now and how often each was done.
    /// </summary>
    public static Dictionary<ushort, List<ConvertItemDetail>> BuildConvertDetails(List<ushort> ids, Dictionary<ushort, ushort> rcv)
    {
        Dictionary<ushort, List<ConvertItemDetail>> byTag = new Dictionary<ushort, List<ConvertItemDetail>>();
        for (int i = 0; i < ids.Count; i++)
        {
            // Ids that are not in the exchange table are skipped.
            ActivityExchangeConfig cfg = ActivityExchangeConfigManager.Instance().GetDataById(ids[i]);
            if (cfg == null)
            {
                continue;
            }
            ConvertItemDetail detail = new ConvertItemDetail();
            detail.activityId = cfg.activityID;
            detail.maxCount = (int)cfg.Count;
            ushort done;
            // An exchange with no recorded progress counts as done 0 times.
            rcv.TryGetValue(cfg.activityID, out done);
            detail.rcvCount = done;
            // Up to four inputs and one reward. A slot with item id 0 or count 0 is left out.
            AddConvertItem(detail.from, cfg.Condition_A, cfg.Condition_A_Num);
            AddConvertItem(detail.from, cfg.Condition_B, cfg.Condition_B_Num);
            AddConvertItem(detail.from, cfg.Condition_C, cfg.Condition_C_Num);
            AddConvertItem(detail.from, cfg.Condition_D, cfg.Condition_D_Num);
            AddConvertItem(detail.to, cfg.rewards_ID, cfg.rewards_Num);

            List<ConvertItemDetail> list;
            if (!byTag.TryGetValue(cfg.activityTagID, out list))
            {
                list = new List<ConvertItemDetail>();
                byTag[cfg.activityTagID] = list;
            }
            list.Add(detail);
        }
        return byTag;
    }

    static void AddConvertItem(List<ConvertItemBase> list, ushort itemID, uint num)
    {
        if (itemID == 0 || num == 0)
        {
            return;
        }
        ConvertItemBase item = new ConvertItemBase();
        item.item = ItemConfigManager.Instance().GetItemConfigFromCSV(itemID);
        item.needNum = (int)num;
        // The gold id is read from the player's gold, or 0 when there is no asset property; any
        // other id uses the bag total.
        if (itemID == GOLD_ITEM_ID)
        {
            AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
            item.ownNum = asset != null ? asset.gold : 0;
        }
        else
        {
            item.ownNum = BagManager.Instance().getItemTotalNum(itemID);
        }
        list.Add(item);
    }

    void OnGetExchangeItem(ushort activityId)
    {
        SendExchangeItem(activityId);
    }

    public static void SendExchangeItem(ushort activityId)
    {
        CGExeMobileExchangeItemReq req = new CGExeMobileExchangeItemReq();
        req.activityID = activityId;
        NetworkProxy.SendMsg(req, true, false);
    }

    void OnGetExchangeItemRst(OperationActionSysRst rst, ushort activityId, ushort alreadyRcvNum)
    {
        // Results for exchanges that are not in the current list are ignored.
        if (!m_exchangeIDs.Contains(activityId))
        {
            return;
        }
        if (rst != OperationActionSysRst.E_OperationActionSys_OK)
        {
            Helper.showOpMsg((int)rst);
            return;
        }
        // The server's count replaces the local one. SendExchangeToUI then rebuilds every detail,
        // reading owned amounts again.
        m_exchangeRcv[activityId] = alreadyRcvNum;
        SendExchangeToUI();
    }

    #endregion
}
