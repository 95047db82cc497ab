/*
 * Drives the daily routine task window, which has three parts: a list of task rows built from
 * server task info and per-level configs, a progress bar of today's task activity, and reward
 * boxes placed along that bar. InitMenuProc takes the accessor, subscribes to the global task
 * list, progress and pick-result events, then draws the progress bar and the boxes.
 * DestroyMenuProc removes those handlers and destroys the rows, box clones and tip items. Task
 * rows live in itemlist keyed by task type. Box objects sit in m_routineTaskRewardBoxs, indexed in
 * step with the reward manager's box state list, and tip entries come from a reused pool. Pressing
 * a box either shows its reward tip or sends a claim request, and GetRoutineReward plays the
 * open-box animation for a claimed box.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
 
public class RoutineTasksUI : UILogicBase<RoutineTasksUI>
{
	public RoutineTasksAccessor m_accessor;
	/// <summary>
	/// Clones of the accessor's BoxPrefab, where entry i shows box state i of
	/// RoutineActivityRewardManager; CreateBox only ever grows this list, and UpdateBoxShow hides
	/// the surplus entries.
	/// </summary>
	List<GameObject> m_routineTaskRewardBoxs = null;//宝箱集合
    /// <summary>
    /// Pool of tip entries reused from box to box; GetItenVisitor grows it one entry at a time and
    /// UpdateTipsItem hides the entries it does not use.
    /// </summary>
    List<UIVisitor> m_tipsItem = null;//宝箱奖励的容器
    OpenAwardBoxAnim m_openAwardBoxAnim = null;
    /// <summary>
    /// Shown task rows keyed by task type; the second pass of showTasks relies on this key to skip
    /// rows the first pass already added.
    /// </summary>
    Dictionary<int ,TaskInfoTemplate> itemlist = new Dictionary<int, TaskInfoTemplate>();



    private float BoxLeft = -630f;                      //宝箱进度条左起点  X
    private float BoxWidth = 630f;                      //宝箱进度条总宽度

    private int m_tipsItemWidth = 100;                  //Tips上奖励道具的尺寸
    private int tipItemBGSpace = 50;                    //Tips背景上的空间预留，用来容纳文本等
    private int tipsUpMove = 80;                        //Tips体向上多移动的高度
    private int MaxRightLimit = 520;                    //Tips向右移动的最大值


    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuRoutineTasks;
        }
    }
    /// <summary>
    /// m_accessor has to be set here before SetTaskActivityProgress and UpdateBoxShow run, because
    /// both dereference it; each open also clears the open mark and turns the tips flag back on.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<RoutineTasksAccessor>();
        }
        GUIGlobalEvent.Instance().OnGetBranchTaskRst += RGetBranchTasksRst;
        GUIGlobalEvent.Instance().OnSetRoutineTaskProgress += SetTaskActivityProgress;
        GUIGlobalEvent.Instance().OnPickBranchTaskRewardRst += PickBranchTaskRewardRst;
        GameInfo.Instance().OpenRoutineTasksUIMark = false;

        
        SetTaskActivityProgress();


        RoutineActivityRewardManager.Instance().isShowTips = true;

        UpdateBoxShow();
    }


    /// <summary>
    /// Removes exactly the three handlers InitMenuProc added, so the global events hold no delegate
    /// to this menu after it is gone; the box and tip lists are nulled, so CreateBox and
    /// GetItenVisitor build them again if they are used later.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnGetBranchTaskRst -= RGetBranchTasksRst;
        GUIGlobalEvent.Instance().OnPickBranchTaskRewardRst -= PickBranchTaskRewardRst;
        GUIGlobalEvent.Instance().OnSetRoutineTaskProgress -= SetTaskActivityProgress;
        ClearItemlist();


        if (m_routineTaskRewardBoxs != null)
        {
            foreach (var ani in m_routineTaskRewardBoxs)
            {
                GameObject.Destroy(ani);
            }
            m_routineTaskRewardBoxs.Clear();
            m_routineTaskRewardBoxs = null;
        }

        if (m_tipsItem != null)
        {
            foreach (var item in m_tipsItem)
            {
                GameObject.Destroy(item.gameObject);
            }
            m_tipsItem.Clear();
            m_tipsItem = null;
        }

        RoutineActivityRewardManager.Instance().isShowTips = true;          //强行修改为真
    }

    /// <summary>
    /// 清除任务数据
    /// </summary>
    private void ClearItemlist()
    {
        // Keys are only read inside the loop and the dictionary is cleared after it, so the
        // dictionary is never changed while it is being enumerated.
        foreach (var item in itemlist.Keys)
        {
            if (itemlist[item].gameObject != null)
            {
                NGUITools.Destroy(itemlist[item].gameObject);
            }
        }
        itemlist.Clear();
    }



    /// <summary>
    /// 领取骑战任务请求返回
    /// </summary>
    /// <param name="type"></param>
    private void PickBranchTaskRewardRst(int type)
    {
        // Receives the task type whose reward was picked; an unknown type skips the removal and
        // still triggers the regrid, and repositionNow makes the grid close the gap the removed
        // row leaves.
        if (itemlist.ContainsKey(type))
        {
            if (itemlist[type].gameObject != null)
            {
                NGUITools.Destroy(itemlist[type].gameObject);
            }
            itemlist.Remove(type);
        }
        m_accessor.m_ItemListGrid.repositionNow = true;
    }

    /// <summary>
    /// 设置本日最大任务活跃度
    /// </summary>
    public void SetTaskActivityProgress()
    {
        // With task activity off, the bar and label keep whatever they showed before.
        if (!GameStateCity.Instance().isOpenTaskActvity)
            return;

        float currentActivity = 1;

        // The bar divides by the larger of the server maximum and the config total, but the label
        // shows the config total; for example, current 60, maximum 100 and config total 80 give a
        // bar at 0.6 and the text 60/80. A total of zero or less leaves the bar full at 1.
        float total = Mathf.Max(GameStateCity.Instance().MaxTaskActivity, RoutineTasksConfigManager.Instance().m_TotalActiviesFromTask);

        if (total > 0)
        {
            currentActivity = GameStateCity.Instance().CurrentTaskActivity / total;
        }

        m_accessor.ProgressSprite.value = currentActivity;
        m_accessor.ProgressLabel.text = GameStateCity.Instance().CurrentTaskActivity.ToString() + "/"
        + RoutineTasksConfigManager.Instance().m_TotalActiviesFromTask; 
    }


    /// <summary>
    /// 回复获取任务列表
    /// </summary>
    /// <param name="info"></param>
    void RGetBranchTasksRst(BranchTaskInfo info)
    {
        // Each reply rebuilds the list from scratch: old rows are destroyed first, then the
        // configs for the server's lastRefreshLevel are shown, and if that level has no configs
        // the list stays empty.
        if (info != null)
        {
            ClearItemlist();
            RoutineTasksConfig[] cfgs = RoutineTasksConfigManager.Instance().getTasksConfigdata((int)info.lastRefreshLevel);
            if (cfgs.Length > 0)
            {
                showTasks(cfgs, info);
            }
        }
    }



    /// <summary>
    /// 设置部分任务排序
    /// </summary>
    /// <param name="cfgs"></param>
    /// <returns></returns>
    private RoutineTasksConfig[] TasksSort(RoutineTasksConfig[] cfgs)
    {
        // Sorts by m_OpenLevel ascending by swapping inside the array it is given, so the caller's
        // array is reordered and returned; tasks with equal open levels may change their relative
        // order.
        for (int i = 0; i < cfgs.Length; i++)
        {
            for (int j = i; j < cfgs.Length; j++)
            {
                if (cfgs[i].m_OpenLevel > cfgs[j].m_OpenLevel)
                {
                    RoutineTasksConfig tmep = cfgs[i];
                    cfgs[i] = cfgs[j];
                    cfgs[j] = tmep;
                }
            }
        }
        return cfgs;
    }


    /// <summary>
    /// 展示任务列表
    /// </summary>
    /// <param name="Taskcfgs"></param>
    private void showTasks(RoutineTasksConfig[] Taskcfgs, BranchTaskInfo info)
    {
        // Rows are added in two passes over the sorted configs, so finished tasks come first. Pass
        // one adds tasks that are unlocked, unpicked and at or past m_ChallengeNum; pass two adds
        // every other unpicked task, whether or not it is unlocked. A picked task is marked by bit
        // (m_TaskType - 1) of pickRewards, so type 3 checks bit 2, and performDatas is indexed the
        // same way.
        RoutineTasksConfig[] cfgs = TasksSort(Taskcfgs);
        int playerLevel = MyPlayerInfo.Instance().Level;
        // The activeness format string is loaded only while task activity is open, which is the
        // only case that formats it.
        string str = null;
        if (GameStateCity.Instance().isOpenTaskActvity)
        {
            str = StringTable.GetString(EStrCategory.OperationFeedback, 1051010);
        }
        for (int i = 0; i < cfgs.Length; i++)
        {
            if (playerLevel < cfgs[i].m_OpenLevel)
                continue;
            if (((info.pickRewards >> (cfgs[i].m_TaskType - 1)) & 1) == 1)//已经领取的任务
                continue;
            if (cfgs[i].m_ChallengeNum <= info.performDatas[cfgs[i].m_TaskType - 1])//已经完成的任务
            {
                // Completed rows pass true for isEstablished, so TaskInfoTemplate gives them the
                // claim button.
                GameObject item = NGUITools.AddChild(m_accessor.m_ItemListGrid.gameObject, m_accessor.ItemPrefab);
                item.SetActive(true);
                TaskInfoTemplate itemtemp = item.GetComponent<TaskInfoTemplate>();
                itemtemp.initinfo(cfgs[i], info.performDatas[cfgs[i].m_TaskType - 1], true, info.lastRefreshLevel);
                itemtemp.TaskType = cfgs[i].m_TaskType;
                itemtemp.sprites[0].spriteName = string.Format("task_{0}", cfgs[i].m_TaskType);
                itemlist.Add(itemtemp.TaskType, itemtemp);
                
                if(GameStateCity.Instance().isOpenTaskActvity)
                {
                    itemtemp.labels[2].enabled = true;

                    string addstr = string.Format(str, cfgs[i].Activeness.ToString());
                    itemtemp.labels[2].text = addstr;
                    addstr = null;
                }
                else
                {
                    itemtemp.labels[2].enabled = false;
                }
            }
        }
        for (int j = 0; j < cfgs.Length; j++)
        {
            if (((info.pickRewards >> (cfgs[j].m_TaskType - 1)) & 1) == 1)//已经领取的任务
                continue;
            // Tasks already added by pass one are skipped; for the rest, completion is computed
            // again, and a task below its open level gets enabled false, which disables its
            // button.
            if (!itemlist.ContainsKey(cfgs[j].m_TaskType))
            {
                GameObject item = NGUITools.AddChild(m_accessor.m_ItemListGrid.gameObject, m_accessor.ItemPrefab);
                item.SetActive(true);
                TaskInfoTemplate itemtemp = item.GetComponent<TaskInfoTemplate>();
                itemtemp.initinfo(cfgs[j], info.performDatas[cfgs[j].m_TaskType - 1], cfgs[j].m_ChallengeNum <= info.performDatas[cfgs[j].m_TaskType - 1], info.lastRefreshLevel, playerLevel >= cfgs[j].m_OpenLevel);
                itemtemp.TaskType = cfgs[j].m_TaskType;
                itemtemp.sprites[0].spriteName = string.Format("task_{0}", cfgs[j].m_TaskType);
                itemlist.Add(itemtemp.TaskType, itemtemp);

                if (GameStateCity.Instance().isOpenTaskActvity)
                {
                    itemtemp.labels[2].enabled = true;
						string addstr = string.Format(str, cfgs[j].Activeness.ToString());
						itemtemp.labels[2].text = addstr;
						addstr = null;
                }
                else
                {
                    itemtemp.labels[2].enabled = false;
                }
            }
        }

        // Lays the new rows out in the grid and scrolls the view back to its start.
        m_accessor.m_ItemListGrid.repositionNow = true;
        m_accessor.m_uiPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Hides this window and reopens the main UI if the main UI is not already showing.
    /// </summary>
    private void exitRoutineTasksUIOnClick()
    {
		Hide(true);
        if (!ComponentSingleton<MainUI>.Ins.IsShow)
        {
            GUIHelper.OpenAndRefreshMainUI(false);
        }
    }


    /// <summary>
    /// Hides the box strip when task activity is off or no box states exist; otherwise CreateBox
    /// first makes sure every state has a box object, and then each box gets its threshold label,
    /// position, sprite and animation.
    /// </summary>
    public void UpdateBoxShow()
    {
        if ( (!GameStateCity.Instance().isOpenTaskActvity)
            ||RoutineActivityRewardManager.Instance().m_ListBoxState == null
            ||RoutineActivityRewardManager.Instance().m_ListBoxState.Count < 1)
        {
            m_accessor.BottomBox.gameObject.SetActive(false);
            return;
        }

        CreateBox();

        int boxAmount = RoutineActivityRewardManager.Instance().m_ListBoxState.Count;
        int boxPrefabAmount = m_routineTaskRewardBoxs.Count;

        UIVisitor visitorItem = null;
        float fMoveValue = 0f;
        // Uses the same denominator as the progress bar, so each box sits where the bar reaches
        // its threshold.
        float sumActiveness = Mathf.Max(GameStateCity.Instance().MaxTaskActivity, RoutineTasksConfigManager.Instance().m_TotalActiviesFromTask);
        int currActive = GameStateCity.Instance().CurrentTaskActivity;

        Vector3 tempVec = Vector3.zero;
        int rewardValue = 0;
        int boxID = 0;
        int boxOriType = 1;
        RoutineActivityReward rewardItem = null;
        DailyTaskActivenessBoxStatus boxStateItem = DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanNotReward;

        for (int i = 0; i < boxAmount; i++)
        {
            visitorItem = m_routineTaskRewardBoxs[i].GetComponent<UIVisitor>();
            // m_RewardActivityList is read with the same index as m_ListBoxState, so the two lists
            // have to be in the same order, and the threshold list has to be at least as long.
            rewardValue = RoutineActivityRewardManager.Instance().m_RewardActivityList[i];

            visitorItem.labels[0].text = rewardValue.ToString();

            //位置
            fMoveValue = (rewardValue * BoxWidth) / sumActiveness;
            // The box sits at BoxLeft plus its share of BoxWidth: a threshold of 50 out of a total
            // of 100 gives 50 * 630 / 100 = 315, so x = -315; y and z keep their current values.
            tempVec = m_routineTaskRewardBoxs[i].transform.localPosition;
            tempVec.x = BoxLeft + fMoveValue;
            m_routineTaskRewardBoxs[i].transform.localPosition = tempVec;

            //每一个里程碑宝箱数据
            boxID = RoutineActivityRewardManager.Instance().m_ListBoxState[i].boxID;
            boxStateItem = (DailyTaskActivenessBoxStatus)RoutineActivityRewardManager.Instance().m_ListBoxState[i].boxStatus;

            //宝箱类型
            rewardItem = RoutineActivityRewardManager.Instance().GetRoutineActivityRewardFromCSV(boxID);
            // boxOriType is not reset for each box, so a box id with no config row keeps the
            // previous box's type, or 1 for the first box.
            if (rewardItem != null)
            {
                boxOriType = rewardItem.RewardType;
            }

            visitorItem.sprites[0].spriteName = GetBoxSprite(boxOriType, boxStateItem);

            if(boxStateItem == DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanReward)
            {
                //Box摆动
                visitorItem.sprites[2].enabled = true;
                // Claimable boxes rock between -5 and 5 degrees around z in 0.15 s ping-pong
                // steps, on a curve that rises to 1 and falls back to 0 within each step.
                TweenRotation tw = TweenRotation.Begin(visitorItem.gameObject, 0.15f, Quaternion.Euler(new Vector3(0, 0, 5)));
                tw.from = new Vector3(0, 0, -5);
                tw.style = UITweener.Style.PingPong;
                tw.animationCurve = new AnimationCurve(
                    new Keyframe(0f, 0f),
                    new Keyframe(0.5f, 1f),
                    new Keyframe(1f, 0f)
                    );
            }
            else
            {
                // A box that was once claimable keeps the TweenRotation that Begin added, so other
                // states switch that tween off and reset the rotation.
                TweenRotation tw = visitorItem.mTrans.GetComponent<TweenRotation>();

                if (tw != null)
                {
                    tw.enabled = false;
                }

                visitorItem.mTrans.localRotation = Quaternion.identity;

                visitorItem.sprites[2].enabled = false;
            }
        }

        //隐藏多余的Prefab
        if (boxPrefabAmount > boxAmount)
        {
            // Surplus boxes are only deactivated and stay in the list for reuse.
            for (int i = boxAmount; i < boxPrefabAmount; i++)
            {
                m_routineTaskRewardBoxs[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// 创建宝箱
    /// </summary>
    public void CreateBox()
    {
        // Adds clones only for the shortfall between box states and existing objects and never
        // removes any, so 3 objects and 5 states adds 2. Clones share BoxPrefab's parent, start at
        // the local origin, and UpdateBoxShow positions them later.
        if (m_routineTaskRewardBoxs == null)
        {
            m_routineTaskRewardBoxs = new List<GameObject>();
        }

        if (RoutineActivityRewardManager.Instance().m_ListBoxState == null
            || RoutineActivityRewardManager.Instance().m_ListBoxState.Count < 1)
        {
            return;
        }


        int boxAmount = RoutineActivityRewardManager.Instance().m_ListBoxState.Count;
        int boxPrefabAmount = m_routineTaskRewardBoxs.Count;

        if (boxPrefabAmount >= boxAmount)
        {
            return;
        }

        for (int i = boxPrefabAmount; i < boxAmount; i++)
        {
            GameObject prefabObject = Instantiate(m_accessor.BoxPrefab.gameObject) as GameObject;
            prefabObject.gameObject.SetActive(true);
            Transform tr = prefabObject.transform;
            tr.parent = m_accessor.BoxPrefab.transform.parent;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;

            m_routineTaskRewardBoxs.Add(prefabObject);

            // onPress fires on both press and release, with isDown telling which one, and
            // OnClickBox relies on this to show and hide the tip.
            UIEventListener.Get(prefabObject).onPress = OnClickBox;
        }
    }


    public void OnClickBox(GameObject go, bool isDown)
    {
        // The pressed object's index in the box list is also its index into m_ListBoxState.
        int index = m_routineTaskRewardBoxs.IndexOf(go);

        DailyTaskActivenessBoxStatus boxState = (DailyTaskActivenessBoxStatus)RoutineActivityRewardManager.Instance().m_ListBoxState[index].boxStatus;
        switch (boxState)
        {
            case DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanNotReward:    //不可领
                {
                    // A box not yet reached shows its tip while it is held and hides the tip on
                    // release.
                    ShowTips(go, isDown);
                }
                break;

            case DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanReward:       //可领

                // While the global cooldown is active, the press is dropped without sending
                // anything.
                if (GUIHelper.InGCD())
                {
                    if(Logger.ms_bEnabled)
                        Logger.Log("I'm in gcd now!!!!!!!!!!!!!!!!!!!!!!");
                    return;
                }
                
                CGDailyTaskActivenessRewardReq recvMsg = new CGDailyTaskActivenessRewardReq();
                // The claim request carries the box id, and the tips flag is cleared before the
                // message is sent.
                recvMsg.boxID = RoutineActivityRewardManager.Instance().m_ListBoxState[index].boxID;
                RoutineActivityRewardManager.Instance().isShowTips = false;       //领取奖励后，把里程碑Tips的显示状态关闭
                NetworkProxy.SendMsg(recvMsg, true);
                break;

            case DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_AlreadyReward:   //已领
                if (Logger.ms_bEnabled)
                    Logger.Log("Alreadyget Reward!");

                break;

            default:
                break;

        }





    }


    /// <summary>
    /// 显示或隐藏里程碑箱子
    /// </summary>
    /// <param name="go"></param>
    /// <param name="showTips"></param>
    public void ShowTips(GameObject go, bool showTips)
    {
        // On press, this fills the tip for the box, enlarges the box to 1.3 times its size, draws
        // the tip panel two depths above the window panel and fades it in over 0.4 s. On release,
        // it restores the scale and fades the tip out over 0.1 s.
        if (showTips)
        {
            int index = m_routineTaskRewardBoxs.IndexOf(go);

            UpdateTipsItem(RoutineActivityRewardManager.Instance().m_ListBoxState[index].boxID, go);

            TweenScale.Begin(go, 0.2f, Vector3.one * 1.3f);
            //层次
            m_accessor.BoxTipsRoot.GetComponent<UIPanel>().depth = m_accessor.GetComponent<UIPanel>().depth + 2;

            TweenAlpha.Begin(m_accessor.BoxTipsRoot.gameObject, 0.4f, 1);
        }

        if (!showTips)
        {
            TweenScale.Begin(go, 0.2f, Vector3.one);
            TweenAlpha.Begin(m_accessor.BoxTipsRoot.gameObject, 0.1f, 0);
        }
    }


    /// <summary>
    /// 更新TTips上的items
    /// </summary>
    /// <param name="rewardID"></param>
    /// <param name="go"></param>
    private void UpdateTipsItem(int rewardID, GameObject go)
    {
        // Entries go in the order experience, coin, item 1, item 2, item 3. effctRewardIndex
        // counts only entries whose item config was found, so a missing one leaves no gap and the
        // next entry takes its slot. A box with no config row returns here and keeps the previous
        // content.
        RoutineActivityReward reward = RoutineActivityRewardManager.Instance().GetRoutineActivityRewardFromCSV(rewardID);
        //先去配置表找改宝箱，如果没找到，则返回
        if (reward == null)
        {
            return;
        }

        int effctRewardIndex = 0;

        m_accessor.TipsTitle.text = reward.RewardName;

        bool flagWithoutReward = false;     //此标记用于区分config表格里对应宝箱奖励配置——是否为未填写。

        //exp
        if (reward.getExp > 0)
        {
            // The fixed ids for experience and coin are looked up like any other item id to get
            // the icon and name, and both amounts are level-scaled.
            flagWithoutReward = SetTipsItemInfo(GetItenVisitor(effctRewardIndex), 65530u, reward.getExp, reward.levelExpPar, reward.level_min, effctRewardIndex);
            if (flagWithoutReward)
            {
                effctRewardIndex++;
            }
            flagWithoutReward = false;
        }

        //coin
        if (reward.getCoin > 0)
        {
            flagWithoutReward = SetTipsItemInfo(GetItenVisitor(effctRewardIndex), 65535u, reward.getCoin, reward.levelCoinPar, reward.level_min, effctRewardIndex);
            if (flagWithoutReward)
            {
                effctRewardIndex++;
            }
            flagWithoutReward = false;
        }

        //item 1
        if (reward.getItemID1 > 0)
        {
            flagWithoutReward = SetTipsItemInfo(GetItenVisitor(effctRewardIndex), (uint)reward.getItemID1, reward.getItemID1_num, effctRewardIndex);
            if (flagWithoutReward)
            {
                effctRewardIndex++;
            }
            flagWithoutReward = false;
        }

        //item 2
        if (reward.getItemID2 > 0)
        {
            flagWithoutReward = SetTipsItemInfo(GetItenVisitor(effctRewardIndex), (uint)reward.getItemID2, reward.getItemID2_num, effctRewardIndex);
            if (flagWithoutReward)
            {
                effctRewardIndex++;
            }
            flagWithoutReward = false;
        }

        //item 3
        if (reward.getItemID3 > 0)
        {
            flagWithoutReward = SetTipsItemInfo(GetItenVisitor(effctRewardIndex), (uint)reward.getItemID3, reward.getItemID3_num, effctRewardIndex);
            if (flagWithoutReward)
            {
                effctRewardIndex++;
            }
            flagWithoutReward = false;
        }

        // The background width fits the shown entries plus a margin: 2 entries give 2 * 100 + 50 =
        // 250.
        m_accessor.TipsBG.width = effctRewardIndex * m_tipsItemWidth + tipItemBGSpace;
        // The tip starts at the box's world position, and all later moves are in local space.
        m_accessor.BoxTipsRoot.position = go.transform.position;
        // x moves by half an entry width for each of the three slots left empty, so 2 entries move
        // 50 to the right and 3 entries do not move; y then rises by tipsUpMove.
        Vector3 tempPos = m_accessor.BoxTipsRoot.localPosition;
        //居中点基于总有效礼包数 %3
        tempPos.x += (3 - effctRewardIndex) * 0.5f * m_tipsItemWidth;
        tempPos.y += tipsUpMove;
        // The limit test reads the local x before the shifted value is written back; past 520, the
        // tip is pinned at x = 520.
        if (m_accessor.BoxTipsRoot.localPosition.x > MaxRightLimit)
        {
            tempPos.x = MaxRightLimit;
        }
        m_accessor.BoxTipsRoot.localPosition = tempPos;


        //其余部分隐藏
        int itemAmount = m_tipsItem.Count;
        // Pool entries left over from a box with more rewards would otherwise stay visible.
        for (int i = effctRewardIndex; i < itemAmount; i++)
		{
            m_tipsItem[i].gameObject.SetActive(false);
		}
    }


    /// <summary>
    /// Returns false and leaves the entry untouched when the item id has no config. The amount
    /// grows with yesterday's level, truncated to int: count 100, levelpar 1.5, levelYesterday 40
    /// and level_min 30 give 10 * 1.5 + 100 = 115. Entries sit 100 units apart, so index 2 is at x
    /// = 200.
    /// </summary>
    private bool SetTipsItemInfo(UIVisitor obj, uint itemID, int count, float levelpar, int level_min, int indexInlist)
    {
        ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemID);
        if (item == null)
        {
            return false;
        }

        int tempCount = (int)(((DailyTaskInfo.Instance().levelYesterday - level_min) * levelpar) + count);
        obj.labels[0].text = tempCount.ToString();
        obj.labels[1].text = item.name;
        obj.gameObject.transform.localPosition = m_tipsItemWidth * Vector3.right * (float)indexInlist;

        GUIHelper.FormatEquipView(obj.sprites[0], item, obj.sprites[1], true);


        return true;
    }


    /// <summary>
    /// Works like the level-scaled overload, but shows count unchanged.
    /// </summary>
    private bool SetTipsItemInfo(UIVisitor obj, uint itemID, int count, int indexInlist)
    {
        ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemID);
        if (item == null)
        {
            return false;
        }

        obj.labels[0].text = count.ToString();
        obj.labels[1].text = item.name;
        obj.gameObject.transform.localPosition = m_tipsItemWidth * Vector3.right * (float)indexInlist;

        GUIHelper.FormatEquipView(obj.sprites[0], item, obj.sprites[1], true);


        return true;
    }

    /// <summary>
    /// 获得Item
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private UIVisitor GetItenVisitor(int index)
    {
        // Adds at most one entry per call, so indices have to be requested in order with no gaps,
        // as UpdateTipsItem does by raising its index one step at a time; the entry returned is
        // always active.
        if (m_tipsItem == null)
        {
            m_tipsItem = new List<UIVisitor>();
        }

        if (m_tipsItem.Count <= index)
        {
            Transform ani = m_accessor.TipsItemPrefab.Add(string.Empty, false);
            m_tipsItem.Add(ani.GetComponent<UIVisitor>());
        }

        if (!m_tipsItem[index].gameObject.activeSelf)
        {
            m_tipsItem[index].gameObject.SetActive(true);
        }

        return m_tipsItem[index];
    }




    /// <summary>
    /// 领取里程碑奖励的动画
    /// </summary>
    /// <param name="RewardID"></param>
    public void GetRoutineReward(int RewardID)
    {
        // Builds the same entries as the tip for RewardID, with the same level scaling for
        // experience and coin, and hands them to the open-box animation; unlike the tip, item ids
        // are not checked against the item config here.
        if (!GameStateCity.Instance().isOpenTaskActvity
            )
        {
            return;
        }

        RoutineActivityReward reward = RoutineActivityRewardManager.Instance().GetRoutineActivityRewardFromCSV(RewardID);
        List<QTELateUI.ItemData> itemDataList = new List<QTELateUI.ItemData>();
        QTELateUI.ItemData tempData = null;
        //exp
        if (reward.getExp > 0)
        {
            tempData = new QTELateUI.ItemData();
            tempData.itemId = 65530;
            tempData.count = ((DailyTaskInfo.Instance().levelYesterday - reward.level_min) * reward.levelExpPar) + reward.getExp;
            itemDataList.Add(tempData);
        }

        //coin
        if (reward.getCoin > 0)
        {
            tempData = new QTELateUI.ItemData();
            tempData.itemId = 65535;
            tempData.count = ((DailyTaskInfo.Instance().levelYesterday - reward.level_min) * reward.levelCoinPar) + reward.getCoin;
            itemDataList.Add(tempData);
        }

        //item 1
        if (reward.getItemID1 > 0)
        {
            tempData = new QTELateUI.ItemData();
            tempData.itemId = reward.getItemID1;
            tempData.count = reward.getItemID1_num;
            itemDataList.Add(tempData);
        }

        //item 2
        if (reward.getItemID2 > 0)
        {
            tempData = new QTELateUI.ItemData();
            tempData.itemId = reward.getItemID2;
            tempData.count = reward.getItemID2_num;
            itemDataList.Add(tempData);
        }

        //item 3
        if (reward.getItemID3 > 0)
        {
            tempData = new QTELateUI.ItemData();
            tempData.itemId = reward.getItemID3;
            tempData.count = reward.getItemID3_num;
            itemDataList.Add(tempData);
        }

        QTELateUI.ItemData[] dataArry = itemDataList.ToArray();

        PlayOpenAwardAnim(dataArry);

        tempData = null;
        itemDataList = null;
    }



    /// <summary>
    /// Loads the animation component on first use and draws it three depths above the window panel,
    /// one above the tips; if loading fails, the field stays null and the next access tries again.
    /// </summary>
    private OpenAwardBoxAnim OpenAwardBoxAnim
    {
        get
        {
            if (m_openAwardBoxAnim == null)
            {
                GameObject prefab = GUIHelper.LoadMenuComponent("OpenAwardBoxAnim", m_accessor.transform, gameObject, m_accessor.GetComponent<UIPanel>().depth + 3);
                if (prefab != null)
                {
                    Transform ani = prefab.transform;
                    ani.localPosition = Vector3.zero;
                    ani.localRotation = Quaternion.identity;
                    ani.localScale = Vector3.one;
                    m_openAwardBoxAnim = prefab.GetComponent<OpenAwardBoxAnim>();
                }
            }
            return m_openAwardBoxAnim;
        }
    }


    /// <summary>
    /// Does nothing when the animation component could not be loaded.
    /// </summary>
    public void PlayOpenAwardAnim(QTELateUI.ItemData[] datas)
    {
        if (OpenAwardBoxAnim != null)
        {
            OpenAwardBoxAnim.Play(datas);
        }
    }


    /// <summary>
    /// 根据原始宝箱类型，和宝箱状态，获得图片名字。
    /// </summary>
    /// <param name="OriginType"></param>
    /// <param name="boxState"></param>
    public string GetBoxSprite(int OriginType, DailyTaskActivenessBoxStatus boxState)
    {
        //图片切换   不可领取——>黄色，可领——>蓝，  已领——》浅灰    类型： <1.小；  2.中；   3.大>
        switch (boxState)
        {
            // The sprite name is the name of a RewardTypeForBox member: the base type for boxes
            // not yet reached, type + 3 for claimable boxes and type + 6 for claimed ones, so a
            // claimable type 2 uses the member with value 5. Any other state falls back to the
            // base type.
            case DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanNotReward:      //未达到条件，黄箱
                {
                    return ((RoutineActivityRewardManager.RewardTypeForBox)OriginType).ToString();
                }

            case DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_CanReward:       //可领,蓝箱
                {
                    return ((RoutineActivityRewardManager.RewardTypeForBox)(OriginType+3)).ToString();
                }

            case DailyTaskActivenessBoxStatus.DailyTaskActivenessBoxStatus_AlreadyReward:   //已领，灰色
                {
                    return ((RoutineActivityRewardManager.RewardTypeForBox)(OriginType+6)).ToString();
                }

            default:
                break;

        }

        return ((RoutineActivityRewardManager.RewardTypeForBox)OriginType).ToString();

    }

}
