/*
 * Keeps client-side carnival event state for each set type and turns server replies into UI
 * events. OnEnter or RefreshData clears all cached state and requests the task list. The task-list
 * reply builds CarnivalTask objects for that set type. The role-info reply then copies status and
 * rank onto those tasks, groups them by tag, counts finished tasks per tag for red points, and
 * tells the main UI whether to show the carnival button. m_tagIDDic, m_taskList and m_redPointDic
 * are reassigned from the per-type dictionaries on each call, so they hold whichever set type was
 * touched last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CarnivalManager : ICommonManager
{
    #region 静态变量
    /// <summary>
    /// Created on the first call to Instance(), so the constructor's subscriptions happen at most
    /// once per created instance.
    /// </summary>
    private static CarnivalManager m_instance;
    #endregion

    #region 成员变量
    /// <summary>
    /// Set from the last role-info reply for set type 1; any other set type writes
    /// activeMainUIBtn2. Clear resets both to false.
    /// </summary>
    public bool activeMainUIBtn { get; private set; } // 一个非常丑陋的激活系统，刷新system
    public bool activeMainUIBtn2 { get; private set; } // 一个非常丑陋的激活系统，超神系统，刷新system
    /// <summary>
    /// OnEnter raises this so that the next role-info reply opens the carnival UI once; that reply
    /// lowers it again.
    /// </summary>
    private bool m_showUI = false;
    /// <summary>
    /// Points at whichever per-type tag dictionary GetTagIDDic returned last; it is not a separate
    /// store.
    /// </summary>
    private Dictionary<int,List<CarnivalTask>> m_tagIDDic;
    private List<CarnivalTask> m_taskList;
    private Dictionary<int,int> m_redPointDic;

    /// <summary>
    /// Set by RefreshData. The next role-info reply runs it and then clears it, so it fires once.
    /// </summary>
    private Action m_recvEndCallback = null;
    private Dictionary<CarnivalSetType, Dictionary<int, List<CarnivalTask>>> m_tagIDDicTypeDic = new Dictionary<CarnivalSetType, Dictionary<int, List<CarnivalTask>>>(); // key: tagID, value: 包含tagID的carnivalTask list
    private Dictionary<CarnivalSetType, List<CarnivalTask>> m_taskListTypeDic = new Dictionary<CarnivalSetType, List<CarnivalTask>>();
    private Dictionary<CarnivalSetType, Dictionary<int, int>> m_redPointDicDic = new Dictionary<CarnivalSetType, Dictionary<int, int>>();

    /// <summary>
    /// Picks the tab the UI opens with after data arrives, changed through SetType.
    /// </summary>
    private CarnivalSetType m_currentType = CarnivalSetType.CarnivalSetType_1;
    #endregion

    #region 系统函数
	private CarnivalManager()
    {
         // When world parameter 186 exists with value 0, the constructor returns before
         // subscribing, so no replies or UI requests reach this manager. A missing config still
         // subscribes.
         WorldParConfig config = WorldParConfigManager.Instance().getParConfig(186) ;
         if (config != null && config.parValue == 0) return;

	    GlobalEvent.Instance().OnCarnivalGetTaskListRst += OnCarnivalGetTaskListRst;
	    GlobalEvent.Instance().OnCarnivalGetRoleTaskInfoRst += OnCarnivalGetRoleTaskInfoRst;
	    GlobalEvent.Instance().OnCarnivalRewardRst += OnCarnivalRewardRst;

        GUIGlobalEventHandler.Instance().OnGetCarnivalTasksByID += OnGetCarnivalTasksByID;
        GUIGlobalEventHandler.Instance().OnCarnivalRewardReq += OnCarnivalRewardReq;
	}

	public static CarnivalManager Instance()
	{
		if(m_instance == null)
			m_instance = new CarnivalManager();
		return m_instance;
	}

    void OnCarnivalRewardReq(int ID)
    {
        CGCarnivalRewardReq req = new CGCarnivalRewardReq() ;
        // The ID is narrowed to a byte, so only 0 to 255 pass unchanged; 300 would go out as 44.
        req.carnivalID = (byte)ID;
        NetworkProxy.SendMsg(req, true, false) ;
    }

    void OnGetCarnivalTasksByID(int tagID, CarnivalSetType type)
    {
        // GetTagIDDic creates an empty dictionary for an unseen type, so an unknown tagID simply
        // sends nothing.
        m_tagIDDic = GetTagIDDic(type);

        if (m_tagIDDic == null) return;

        if (m_tagIDDic.ContainsKey(tagID))
        {
            GUIGlobalEvent.Instance().GetCarnivalTasksByTagID(m_tagIDDic[tagID]);
        }
    }
    #endregion

    #region 功能函数

    /// <summary>
    /// Get-or-create: an unseen type gets an empty dictionary stored under that key, so callers
    /// never get null. GetTaskListTypeDic and GetRedPointDic follow the same pattern.
    /// </summary>
    private Dictionary<int, List<CarnivalTask>> GetTagIDDic(CarnivalSetType type)
    {
        Dictionary<int, List<CarnivalTask>> tagIDListDic = null;
        if (m_tagIDDicTypeDic.ContainsKey(type))
        {
            tagIDListDic = m_tagIDDicTypeDic[type];
        }
        else
        {
            tagIDListDic = new Dictionary<int, List<CarnivalTask>>();
            m_tagIDDicTypeDic.Add(type, tagIDListDic);
        }
        return tagIDListDic;
    }

    private List<CarnivalTask> GetTaskListTypeDic(CarnivalSetType type)
    {
        List<CarnivalTask> taskList = null;
        if (m_taskListTypeDic.ContainsKey(type))
        {
            taskList = m_taskListTypeDic[type];
        }
        else
        {
            taskList = new List<CarnivalTask>();
            m_taskListTypeDic.Add(type, taskList);
        }
        return taskList;
    }

    private Dictionary<int, int> GetRedPointDic(CarnivalSetType type)
    {
        Dictionary<int, int> rpDic = null;
        if (m_redPointDicDic.ContainsKey(type))
        {
            rpDic = m_redPointDicDic[type];
        }
        else
        {
            rpDic = new Dictionary<int, int>();
            m_redPointDicDic.Add(type, rpDic);
        }
        return rpDic;
    }

    void OnCarnivalRewardRst(GCCarnivalRewardRst msg)
    {
        // Only error code 69900 updates task state; any other code leaves tasks as they are.
        if (msg.errorCode == 69900)
        {
            m_tagIDDic = GetTagIDDic((CarnivalSetType)msg.setType);

            // Marks the task with the matching carnivalID as rewarded in every tag list; the break
            // leaves only the inner loop.
            foreach (List<CarnivalTask> taskList in m_tagIDDic.Values)
            {
                foreach (CarnivalTask task in taskList)
                {
                    if (task.carnivalID == msg.carnivalID)
                    {
                        task.status = CarnivalTaskStatus.CarnivalTaskStatus_Rewarded;
                        break;
                    }
                }
            }
        }
    }

    void OnCarnivalGetRoleTaskInfoRst(GCCarnivalGetRoleTaskInfoRst rst)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("嘉年华： 接收 GCCarnivalGetRoleTaskInfoRst");
        }

        if (rst == null || rst.taskInfoList == null)
        {
            Logger.LogError("服务器返回GCCarnivalGetRoleTaskInfoRst为空！！");
            return;
        }

        // Status and rank are copied only onto tasks that OnCarnivalGetTaskListRst already built
        // for this set type. Info for an unknown carnivalID is ignored, and an empty list means
        // nothing is updated.
        m_taskList = GetTaskListTypeDic((CarnivalSetType)rst.setType);

        for (int i = 0; i < rst.taskInfoList.Length; ++i)
        {
            for (int j = 0; j < m_taskList.Count; ++j)
            {
                if (rst.taskInfoList[i].carnivalID == m_taskList[j].carnivalID)
                {
                    m_taskList[j].status = (CarnivalTaskStatus)rst.taskInfoList[i].status;
                    m_taskList[j].selfRankValue = (int)rst.taskInfoList[i].selfRankValue;
                    break;
                }
            }
        }


        // Groups tasks by their tag's tagID and skips carnivalIDs already in that tag's list, so
        // repeated replies add no duplicates.
        m_tagIDDic = GetTagIDDic((CarnivalSetType)rst.setType);
        for (int i = 0; i < m_taskList.Count; i++)
        {
            int tagID = m_taskList[i].tag.tagID;
            if (m_tagIDDic.ContainsKey(tagID))
            {
                if (!m_tagIDDic[tagID].Exists(x => { return x.carnivalID == m_taskList[i].carnivalID; }))
                {
                    m_tagIDDic[tagID].Add(m_taskList[i]);
                }
            }
            else
            {
                m_tagIDDic[tagID] = new List<CarnivalTask>();
                m_tagIDDic[tagID].Add(m_taskList[i]);
            }
        }

        List<CarnivalTag> tags = new List<CarnivalTag>();
        bool activeFlag = false;
        m_redPointDic = GetRedPointDic((CarnivalSetType)rst.setType); //key: tagID, value: red红点数量
        foreach (int key in m_tagIDDic.Keys)
        {
            // Each non-empty tag adds its first task's tag to the left tag list and to activeFlag.
            // Its red-point count is the number of tasks in Done status; a tag with tasks Done,
            // Rewarded, Done stores 2.
            if (m_tagIDDic[key] != null && m_tagIDDic[key].Count > 0)
            {
                tags.Add(m_tagIDDic[key][0].tag);

                activeFlag |= m_tagIDDic[key][0].tag.bGoing;

                int count = 0;
                for (int i = 0; i < m_tagIDDic[key].Count; ++i)
                {
                    if (m_tagIDDic[key][i].status == CarnivalTaskStatus.CarnivalTaskStatus_Done)
                    {
                        count += 1;
                    }
                }
                if (m_redPointDic.ContainsKey(key))
                {
                    m_redPointDic[key] = count;
                }
                else
                {
                    m_redPointDic.Add(key, count);
                }
            }
        }

        // The button shows when any tag is in progress, or, with none in progress, when some tag
        // still has a Done task. Both cases also need a non-empty task list; otherwise isActive
        // stays false and no show event is sent.
        bool isActive = false;
        if (activeFlag == true)
        {
                if (m_taskList.Count > 0)
                {
                    isActive = true;
                    GUIGlobalEvent.Instance().ShowCarnivalBtnInMainUI(true, (CarnivalSetType)rst.setType);
                    GUIGlobalEvent.Instance().CarnivalRedPoint(hasRedPoint((CarnivalSetType)rst.setType), (CarnivalSetType)rst.setType);
                }
        }
        else
        {
            if (hasRedPoint((CarnivalSetType)rst.setType) && m_taskList.Count > 0)
            {
                isActive = true;
                GUIGlobalEvent.Instance().ShowCarnivalBtnInMainUI(true, (CarnivalSetType)rst.setType);
                GUIGlobalEvent.Instance().CarnivalRedPoint(true, (CarnivalSetType)rst.setType);
            }
        }

        // Set type 1 maps to activeMainUIBtn; every other value maps to activeMainUIBtn2.
        if (rst.setType == 1)
        {
            activeMainUIBtn = isActive;
        }
        else
        {
            activeMainUIBtn2 = isActive;
        }
        
        if (m_showUI)   // 请求完最初的数据后显示嘉年华UI
        {
            m_showUI = false ;
            // Opens with m_currentType from SetType, not with the set type of this reply.
            ComponentSingleton<CarnivalUI>.Ins.ShowWithType(m_currentType);
        }

        GUIGlobalEvent.Instance().GetCarnivalLeftTags(tags, (CarnivalSetType)rst.setType);

        // Runs after the tag and red-point events are sent, so the callback sees updated state.
        if (m_recvEndCallback != null)
        {
            m_recvEndCallback();
            m_recvEndCallback = null;
        }
    }

    void OnCarnivalGetTaskListRst(GCCarnivalGetTaskListRst rst)
    {
        if (rst == null || rst.taskList == null)
        {
            Logger.LogError("服务器返回GCCarnivalGetTaskListRst为空！！");
            return;
        }

        
        m_taskList = GetTaskListTypeDic((CarnivalSetType)rst.setType);

        for (int i = 0; i < rst.taskList.Length; ++i)
        {
            // Entries with carnivalID 0 are skipped entirely.
            if (rst.taskList[i].carnivalID == 0)
            {
                continue;
            }
            CarnivalTask task = new CarnivalTask();
            task.carnivalID = rst.taskList[i].carnivalID;
            task.tag = new CarnivalTag();
            task.tag.tagID = rst.taskList[i].carnivalTagID;
            // dayIndex copies the tagID.
            task.tag.dayIndex = task.tag.tagID;
            task.type = (CarnivalType)rst.taskList[i].carnivalType;
            // Only the listed rank types get a fixed tag name; any other type leaves the name
            // unset.
            switch (task.type)
            {
                case CarnivalType.CarnivalType_Level_Rank: task.tag.name = "Level Rank"; break;
                case CarnivalType.CarnivalType_Fight_Rank: task.tag.name = "Combat Overlord"; break;
                case CarnivalType.CarnivalType_Recharge_Rank: task.tag.name = "Wilful due to wealth"; break;
                case CarnivalType.CarnivalType_PetFighting_Rank: task.tag.name = "Pet's got Talent"; break;
                case CarnivalType.CarnivalType_WingLevel_Rank: task.tag.name = "Angel Wings"; break;
                case CarnivalType.CarnivalType_TotalConsume_Rank: task.tag.name =  "Wilful Forever"; break;
                case CarnivalType.CarnivalType_ArtifactFighting_Rank: task.tag.name =  "Artifact Talent"; break;
                case CarnivalType.CarnivalType_AstrologyFighting_Rank: task.tag.name =  "Astrology Zealot"; break;
                case CarnivalType.CarnivalType_MayaFighting_Rank: task.tag.name =  "Maya Lord"; break;
                case CarnivalType.CarnivalType_SupplicateFighting_Rank: task.tag.name =  "Supplicating Fighter"; break;
                case CarnivalType.CarnivalType_EquipStoneFighting_Rank: task.tag.name =  "Gem King"; break;
            }
            task.startTime = Helper.StandardTimeToDateTime(rst.taskList[i].openStartTime);
            // m_taskList[0] is the first task kept for this type, so every later task takes its
            // start time.
            task.modifyStartTime = m_taskList.Count == 0 ? task.startTime : m_taskList[0].startTime; //同一个“连续多日活动”的开始时间是同一个, 用于第一个标签的日期修改
            // The end is taken one unit past openEndTime, and bGoing compares CurrentTime <
            // endTime. This makes the whole openEndTime unit count as going.
            task.endTime = Helper.StandardTimeToDateTime(rst.taskList[i].openEndTime + 1);
            task.tag.bGoing = GameInfo.Instance().CurrentTime >= task.startTime && GameInfo.Instance().CurrentTime < task.endTime;
            task.roleInfo = rst.taskList[i].rankRoleInfo;
            task.needRankValue = (int)rst.taskList[i].canivalValue;
            task.inRankCondition = (int)rst.taskList[i].inRankCondition;
            // Reward fields are filled only when both the reward and its item array exist. Items
            // whose config lookup returns null are dropped, so items can be shorter than
            // rewardItems.
            if (rst.taskList[i].carnivalReward != null && rst.taskList[i].carnivalReward.rewardItems != null)
            {
                task.rewardValue = (int)rst.taskList[i].carnivalReward.rewardValue;
                int itemCount = rst.taskList[i].carnivalReward.rewardItems.Length;
                List<UIItem> uiItems = new List<UIItem>();
                for (int j = 0; j < itemCount; ++j)
                {
                    UIItem uiItem = new UIItem();
                    uiItem.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(rst.taskList[i].carnivalReward.rewardItems[j].itemID);
                    uiItem.Count = (int)rst.taskList[i].carnivalReward.rewardItems[j].itemNum;
                    uiItem.Level = (int)rst.taskList[i].carnivalReward.rewardItems[j].itemLv;
                    if (uiItem.Cfg != null)
                    {
                        uiItems.Add(uiItem);
                    }
                }
                task.items = uiItems.ToArray();
            }
            // A task whose carnivalID is already listed is discarded, and the earlier one is kept.
            if (!m_taskList.Exists(x => { return x.carnivalID == task.carnivalID; }))
            {
                m_taskList.Add(task);
            }
        }

        
    }
    #endregion

    /// <summary>
    /// True when any tag of the type has a positive count; an unseen type gets an empty dictionary
    /// and returns false.
    /// </summary>
    public bool hasRedPoint(CarnivalSetType type)
    {
        m_redPointDic = GetRedPointDic(type);
        foreach (int redPoint in m_redPointDic.Values)
        {
            if (redPoint > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns 0 for an empty dictionary or an unknown tag.
    /// </summary>
    public int GetRedCntByTagID(int tagID, CarnivalSetType type)
    {
        m_redPointDic = GetRedPointDic(type);
        if (m_redPointDic == null || m_redPointDic.Count == 0)
        {
            return 0;
        }

        if (m_redPointDic.ContainsKey(tagID))
        {
            return m_redPointDic[tagID];
        }
        return 0;
    }

    // 不在嘉年华界面阅读嘉年华活动时调用
    public void DecRedCntByTagID(int tagID, CarnivalSetType type)
    {
        // Decrements the stored count for the tag; a tag with no entry is left alone.
        m_redPointDic = GetRedPointDic(type);
        if (m_redPointDic == null || m_redPointDic.Count == 0)
        {
            return;
        }

        if (m_redPointDic.ContainsKey(tagID))
        {
            m_redPointDic[tagID]--;
        }
    }

    public void SendMsg()
    {
        // Clear drops every type's tasks, tags and red points before the request, so the replies
        // rebuild from empty.
        Clear();
        NetworkProxy.CarnivalGetTaskListReq();
    }

    public void RefreshData(Action action)
    {
        SendMsg();
        // Stored after the request goes out; the next role-info reply consumes it.
        m_recvEndCallback = action;
    }

    void Clear()
    {
        m_tagIDDicTypeDic.Clear();
        m_taskListTypeDic.Clear();
        m_redPointDicDic.Clear();

        activeMainUIBtn = false;
        activeMainUIBtn2 = false;
    }

    public void SetType(CarnivalSetType type)
    {
        m_currentType = type;
    }

    #region ICommonManager
    public void OnEnter()
    {
        // Flags the UI to open once fresh data arrives, instead of opening it now.
        m_showUI = true;
        SendMsg();
    }

    public void OnExit()
    {
    }

    public void OnReset()
    {
    }
    #endregion
}
