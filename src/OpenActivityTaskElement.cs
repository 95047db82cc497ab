/*
 * Holds the data for operation-activity tasks and draws one task as a UI row in one of several
 * layout styles (1, 4, 5 or 9). Each RefreshStyle method first calls GenTaskAndCfg to store the
 * task and look up its text config. It then fills reward slots through GetItemVisitor, which
 * reuses or creates rows in m_tableEx[0], and hides leftover slots with HideAwardItem. The button
 * handler either requests the award, exchanges points, or jumps to another system. The award
 * result comes back through the global event subscribed in Start, and that handler changes the
 * shared task's counters and status in place before redrawing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//操作活动的任务对象
public class OpenActivityTask
{
    //唯一ID
    public int activityID;
    //活动标签
    public OpenActivityTag tag;
    //活动类型
    public OperateActionTaskType activityType;
    //开始时间
    public DateTime startTime;
    //结束时间
    public DateTime endTime;
    //活动内容 A
    public int completionA;
    //活动内容 B
    public int completionB;
    //达到活动的等级
    public int needLev;
    //可领取次数
    public int canRevNum;
    //消耗道具
    public UIItem comsumptionItem;
    //任务奖励
    public UIItem[] packageOfGift;
    //已经完成的进度 A
    public int countOfFinishA;
    //已经完成的进度 B
    public int countOfFinishB;
    //已经领取的次数
    public int countOfRev;
    //状态
    public OperateActionTaskStatusType status;
    //是否过期
    public bool isOutOfDate;
    //副标题
    public string subContent;
};

//操作活动的标签
public class OpenActivityTag
{
    //唯一ID
    public int activityTagID;
    //归类的类型
    public OperateActionTaskType activityType;
    //名称
    public string name;
    //优先级
    public int priority;
    //是否过期
    public bool isOutOfDate;
    //标签图片地址
    public string tagPicUrl;
}

/// <summary>
/// Describes a red-envelope activity entry: its active period, a separate deadline for claiming in
/// rewardEndTime, its config row, its status and how many days have been claimed so far.
/// </summary>
public class RedEnvelopeTask
{
    //活动标签
    public OpenActivityTag tag;
    //活动类型
    public OperateActionTaskType activityType;
    //开始时间
    public DateTime startTime;
    //结束时间
    public DateTime endTime;
    //领取结束时间
    public DateTime rewardEndTime;
    //活动表格
    public ActivityRedEnvelopeConfig cfg;
    //状态
    public OperateActionTaskStatusType status;
    //已经领取的天数
    public int alreadyRcvDays;
}

//==============================
public class OpenActivityTaskElement : UIVisitor
{
    //任务
    OpenActivityTask task;
    //配置
    ActivityTextConfig config;
    /// <summary>
    /// Only the first table is used; GetItemVisitor adds new reward rows to m_tableEx[0] when the
    /// cache runs out.
    /// </summary>
    public UITableEX[] m_tableEx;
    /// <summary>
    /// Passed to PressShowItemInfo.Get for every reward slot. OnPressMeEvent reparents it under the
    /// pressed item.
    /// </summary>
    public Transform m_showRoot;
    /// <summary>
    /// Set by the last refresh to the number of gifts that had a Cfg. HideAwardItem hides every
    /// cached slot from this index onward.
    /// </summary>
    public int m_realAwardItemCount = 0;
    /// <summary>
    /// Cache of reward slot visitors, indexed by gift position. It only grows during refreshes and
    /// is cleared in OnDestroy.
    /// </summary>
    private List<UIVisitor> m_itemVisist = new List<UIVisitor>();
    public OpenActivityTaskElement()
    {

    }
    /// <summary>
    /// Hex colours inserted into formatted strings as colour tags: red marks an unmet condition and
    /// green a met one.
    /// </summary>
    public static string redStr = "FF0000";
    public static string greenStr = "00FF00";
    /// <summary>
    /// Same test that SetAwardBtnStatus and GetBtnOnClick write out inline: the task is Finish and
    /// the player's level is at least needLev.
    /// </summary>
    private bool canAward => task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish && MyPlayerInfo.Instance().Level >= task.needLev;

    #region Unity
    /// <summary>
    /// The award event is global, so every element hears every response; OnDestroy removes this
    /// handler again.
    /// </summary>
    public void Start()
    {
        GUIGlobalEvent.Instance().OnGetOperationActionTaskAwardRes += OnGetOperationActionTaskAwardRes;
    }

    /// <summary>
    /// Unsubscribing here keeps the global event from calling into a destroyed element.
    /// </summary>
    public void OnDestroy()
    {
        GUIGlobalEvent.Instance().OnGetOperationActionTaskAwardRes -= OnGetOperationActionTaskAwardRes;
        m_itemVisist.Clear();
    }
    #endregion
    #region Event
    //实际领取结果
    void OnGetOperationActionTaskAwardRes(OperationActionTaskResCode resCode, int activityID)
    {
        //判断是否为自己的任务
        if (task == null || config == null)
        {
            // An element that was never refreshed has no task or config, so it cannot tell whether
            // the response is its own.
            return;
        }
        // Only a FINISH result changes local state; any other result code leaves the row
        // untouched.
        if (resCode == OperationActionTaskResCode.OperationActionTask_FINISH)
        {
            // Responses for other activities reach this element too, so it matches on activityID.
            if (task.activityID == activityID)
            {
                // Buy-stone tasks claim every pending reward at once. For example, with canRevNum
                // 3, completionA 2 and countOfFinishA 7, countOfRev rises by 3, countOfFinishA
                // drops to 7 - 6 = 1, and canRevNum becomes 0.
                if (task.activityType == OperateActionTaskType.OperateActionTask_BuyStone)
                {
                    task.countOfRev += task.canRevNum;
                    task.countOfFinishA -= task.canRevNum * task.completionA;
                    // The count is saved before canRevNum is zeroed, because both manager calls
                    // need the number just claimed.
                    int finishCount = task.canRevNum;
                    task.canRevNum = 0;
                    OpenActivityManager.Instance().RefrashBuyStoneInfo(task.tag.activityTagID, finishCount);
                    OpenActivityManager.Instance().DecRedPointCountByTagID(task.tag.activityTagID, finishCount);
                }
                else
                {
                    //累计次数
                    task.countOfRev++;
                    //存在多领的问题
                    if (task.countOfRev >= task.canRevNum)
                    {
                        //单笔充值的处理
                        if (task.activityType == OperateActionTaskType.OperateActionTask_SingleRecharge)
                        {
                            // A single-recharge task goes back to Executing with countOfRev 0 so
                            // it can be earned again. The handler tells GUIGlobalEventHandler to
                            // reset it by tag and activity id, shows 0/1 in red, and hides the
                            // remaining-claims badge.
                            task.status = OperateActionTaskStatusType.OperateActionTaskStatus_Executing;
                            task.countOfRev = 0;
                            GUIGlobalEventHandler.Instance().ResetOperationActionTask(task.tag.activityTagID, task.activityID);
                            // Uses the same string-table format as the single-recharge case in
                            // RefreshStyle1, with the progress forced to 0.
                            labels[1].text = string.Format(GUIHelper.ParseStringTable(1050593), 0, 1, redStr);
                            sprites[3].enabled = false;
                            labels[3].text = string.Empty;
                        }
                        else
                        {
                            // Every other type becomes AlreadyRev once its claims are used up,
                            // which SetAwardBtnStatus turns into a disabled button.
                            task.status = OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev;
                        }
                        //set new state
                        if (config.style == 1 || config.style == 4)
                        {
                            // Styles 1 and 4 redraw the full button state from the new status;
                            // style 5 only greys out its button.
                            SetAwardBtnStatus(labels[2], sprites[1], buttons[0], sprites[2]);
                        }
                        if (config.style == 5)
                        {
                            // After the last claim the style 5 button is always disabled, because
                            // its status has just become AlreadyRev.
                            SetBtnBlack(false, buttons[0]);
                        }
                        //红点
                        OpenActivityManager.Instance().DecRedPointCountByTagID(task.tag.activityTagID);
                    }
                    else
                    {

                        // Claims remain. Single recharge removes one red point per claim and
                        // updates the badge; for example, canRevNum 3 and countOfRev 1 shows "2".
                        if (task.activityType == OperateActionTaskType.OperateActionTask_SingleRecharge)
                        {
                            OpenActivityManager.Instance().DecRedPointCountByTagID(task.tag.activityTagID);
                            sprites[3].enabled = true;
                            labels[3].text = (task.canRevNum - task.countOfRev).ToString();
                        }
                    }

                    // Style 5 shows remaining/total purchases, so it is refreshed after every
                    // non-buy-stone claim.
                    if (config.style == 5)
                    {
                        //下一个可以领，领取标签
                        RefrshStyle5BuyTimesInfo();
                    }
                }
            }

        }
    }
    #endregion

    #region Opearte
    //表格1
    public void RefreshStyle1(OpenActivityTask _task)
    {
        // A null task leaves the row as it was drawn last time.
        if (_task == null)
        {
            return;
        }

        // Must run first, because everything below reads the fields task and config rather than
        // _task.
        GenTaskAndCfg(_task);
        // With no text config for this activity type the row is not drawn at all.
        if (config == null) return;

        // Assigning onClick replaces any earlier handler, so refreshing a row again does not stack
        // clicks.
        UIEventListener.Get(buttons[0].gameObject).onClick = GetBtnOnClick;

        GenAwardItems();

        // The remaining-claims badge appears only for a finished single-recharge task. For
        // example, canRevNum 2 and countOfRev 0 shows "2".
        if (_task.activityType == OperateActionTaskType.OperateActionTask_SingleRecharge && _task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish)
        {
            sprites[3].enabled = true;
            labels[3].text = (task.canRevNum - task.countOfRev).ToString();
        }
        else
        {
            sprites[3].enabled = false;
            labels[3].text = string.Empty;
        }

        // The config text is a format string filled with completionA and completionB; some cases
        // below overwrite it.
        labels[0].text = string.Format(config.text, task.completionA, task.completionB);
        labels[1].color = Color.white;
        // Progress is green once the task is finished or already claimed, and red otherwise.
        string color = task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish || task.status == OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev ? greenStr : redStr;
        switch (_task.activityType)
        {
            case OperateActionTaskType.OperateActionTask_Wing_Level:
                // Wing progress is taken from the player's current wing rank and level whenever
                // wing data and its config exist, overwriting the stored counters.
                if (MyPlayerInfo.Instance().wingData != null && MyPlayerInfo.Instance().wingData.cfg != null)
                {
                    task.countOfFinishA = MyPlayerInfo.Instance().wingData.cfg.rank;
                    task.countOfFinishB = MyPlayerInfo.Instance().wingData.cfg.level;
                }
                labels[1].text = string.Format(GUIHelper.ParseStringTable(1050594), task.countOfFinishA, task.countOfFinishB, color);
                break;
            case OperateActionTaskType.OperateActionTask_Tower:
                labels[1].text = string.Format(GUIHelper.ParseStringTable(1050595), task.countOfFinishA, task.completionA, color);
               break;
            case OperateActionTaskType.OperateActionTask_Pay_Money_Daily:
            case OperateActionTaskType.OperateActionTask_Pay_Money_DuringAction:
            case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily_NewVersion:
               labels[1].text = string.Format(GUIHelper.ParseStringTable(1050596), task.countOfFinishA, task.completionA, color);
               break;
            case OperateActionTaskType.OperateActionTask_SingleRecharge:
                // Single recharge shows 1/1 when the colour is green (finished or claimed) and 0/1
                // otherwise.
                labels[1].text = string.Format(GUIHelper.ParseStringTable(1050593), (color == greenStr)?1:0, 1, color);
               break;
            case OperateActionTaskType.OperateActionTask_FIGHTING_RANK:
                // Vietnamese uses a fixed pattern with the hour before month/day; other languages
                // take the pattern from the string table.
                if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Vietnamese)
                {
                    labels[1].text = string.Format(GUIHelper.ParseStringTable(1050597), string.Format(" {2} {0}/{1}", task.endTime.Month, task.endTime.Day, task.endTime.Hour));
                }
                else
                {
                    labels[1].text = string.Format(GUIHelper.ParseStringTable(1050597), string.Format(GUIHelper.ParseStringTable(1050598), task.endTime.Month, task.endTime.Day, task.endTime.Hour));
                }
                
                // When both bounds are equal one value is shown. Otherwise a range "B~A" is shown;
                // for example, completionB 4 and completionA 10 gives "4~10".
                if (task.completionA == task.completionB)
                {
                    labels[0].text = string.Format(config.text, task.completionA);
                }
                else
                {
                    labels[0].text = string.Format(config.text, task.completionB + "~" + task.completionA);
                }
                break;
            case OperateActionTaskType.OperateActionTask_Reach_Level:
                labels[1].text = string.Format(GUIHelper.ParseStringTable(1050599), MyPlayerInfo.Instance().Level, task.completionA, color);
                break;
        case OperateActionTaskType.OperateActionTask_Blue_Crystal_Consume:
            labels[1].text = string.Format(GUIHelper.ParseStringTable(1050600), task.countOfFinishA, task.completionA, color);
            break;
        case OperateActionTaskType.OperateActionTask_BuyStone:
            // The remaining quota is the world parameter total minus BuyStoneCount, clamped at 0.
            // For example, a total of 5 with 7 bought shows 0 of 5, in red because 7 >= 5.
            int gemStorageCount = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPERATE_ACTION_TASK_BUYSTONE_COUNT).parValue;
            int buyCount = OpenActivityManager.Instance().BuyStoneCount;
            int canGemStorageCount = gemStorageCount - buyCount;
            canGemStorageCount = Mathf.Max(canGemStorageCount, 0);
            labels[1].text = string.Format(GUIHelper.ParseStringTable(1050601), task.countOfFinishA, task.completionA, color, canGemStorageCount, gemStorageCount, buyCount >= gemStorageCount ? redStr : greenStr);
            break;
            default:
                labels[1].text = string.Format(GUIHelper.ParseStringTable(1050599), task.countOfFinishA, task.completionA, color);
                break;
        }
        // Passing sprites[2] lets SetAwardBtnStatus switch the button background between green and
        // gold.
        SetAwardBtnStatus(labels[2], sprites[1], buttons[0], sprites[2]);

        //hide others
        HideAwardItem();
    }

    private void GenAwardItems()
    {
        
        // Reset before counting, so HideAwardItem works from this refresh's total.
        m_realAwardItemCount = 0;
        if (task.packageOfGift != null)
        {
            for (int i = 0; i < task.packageOfGift.Length; i++)
            {
                // Gifts that are null or lack a Cfg are skipped and not counted, but the slot
                // index still follows the gift's position i.
                if (task.packageOfGift[i] != null && task.packageOfGift[i].Cfg != null)
                {
                    m_realAwardItemCount++;

                    UIVisitor container = GetItemVisitor(i);
                    FormatEquipView(task.packageOfGift[i], container.sprites[0], container.sprites[1], container.labels[0], container.labels[1]);
                    // Attaches press-to-show item info to the slot, using the slot's collider and
                    // the shared m_showRoot.
                    PressShowItemInfo hiu = PressShowItemInfo.Get(container.mTrans.gameObject, m_showRoot, task.packageOfGift[i].Cfg , container.mTrans.GetComponent<BoxCollider>());
                    GUIHelper.SetItemHaloState(task.packageOfGift[i], container.mTrans);
                }
            }
        }
    }

    /// <summary>
    /// Tints every sprite black when the task is out of date and white otherwise. The one exception
    /// is sprite 0 in styles 1 and 4, which takes GUIHelper.DisableColor when the task is not out
    /// of date.
    /// </summary>
    private void SetOutOfDateStyle(int style)
    {
        if (task == null)
        {
            return;
        }
        // Computed once and reused for every sprite except the style 1/4 first sprite.
        Color c = task.isOutOfDate ? Color.black : Color.white;
        for (int i = 0; i < sprites.Length; i++)
        {
            if (i == 0)
            {
                if (style == 1 || style == 4)
                {
                    sprites[i].color = task.isOutOfDate ? Color.black : GUIHelper.DisableColor;
                }
                else
                {
                    sprites[i].color = c;
                }
            }
            else
            {
                sprites[i].color = c;
            }
        }
    }
    /// <summary>
    /// Moves the shared info root under the pressed item at a fixed local offset of (-165, -125,
    /// 0).
    /// </summary>
    private void OnPressMeEvent(PressShowItemInfo obj)
    {
        if (m_showRoot != null)
        {
            m_showRoot.transform.parent = obj.transform;
            m_showRoot.transform.localPosition = new Vector3(-165, -125, 0f);
        }
    }

    /// <summary>
    /// Sets the label text, the status sprite, the optional background sprite and whether the
    /// button is enabled, all from the task's status and type. The AlreadyRev block runs after the
    /// claimable/not-claimable block so it can override its text.
    /// </summary>
    private void SetAwardBtnStatus(UILabel _lbl, UISprite _statsu, UIButton _btn, UISprite _btnSp = null)
    {
        if (_btnSp != null)
        {
            // The background is reset to green first, because a reused row may still show gold
            // from a previous pay-type task.
            _btnSp.spriteName = OpenActivityUI.greenBtnSprite;
        }
        // A claimable task shows the claim text. An unfinished task, or a player below needLev,
        // falls to the type-based text.
        if (task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish && MyPlayerInfo.Instance().Level >= task.needLev)
        {
            //can award
            _lbl.text = GUIHelper.ParseStringTable(1050320);
            _statsu.enabled = false;
        }
        else
        {
            // Pay types show a buy label on a gold background, buy-stone shows its own label, and
            // every other type shows a go-to label.
            switch (task.activityType)
            {
                case OperateActionTaskType.OperateActionTask_Pay_Money_Daily:
                case OperateActionTaskType.OperateActionTask_Pay_Money_DuringAction:
                case OperateActionTaskType.OperateActionTask_SingleRecharge:
                case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily_NewVersion:
                    _lbl.text = GUIHelper.ParseStringTable(1050093);//购买
                    if (_btnSp != null)
                    {
                        _btnSp.spriteName = OpenActivityUI.goldBtnSprite;
                    }
                    break;
                case OperateActionTaskType.OperateActionTask_BuyStone:
                    _lbl.text = GUIHelper.ParseStringTable(1050602);//购买宝石
                    break;
                default:
                    _lbl.text = GUIHelper.ParseStringTable(1050603);//前往
                    break;
            }
            _statsu.enabled = false;
        }
        //already award
        if (task.status == OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev)
        {
            // The new-version daily gift keeps the claim text after claiming. Every other type
            // clears the label and shows the status sprite instead.
            if (task.activityType == OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily_NewVersion)
            {
                _lbl.text = GUIHelper.ParseStringTable(1050320);
                _statsu.enabled = false;
            }
            else
            {
                _lbl.text = string.Empty;
                _statsu.enabled = true;
            }
        }
        // The button stays usable in every status except AlreadyRev, including unfinished tasks
        // where it jumps to another system.
        SetBtnBlack(task.status != OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev, _btn);
    }

    /// <summary>
    /// With enable false it turns off the button, draws it and its child sprites black, draws its
    /// labels light grey, and turns off its collider. With enable true it restores white and turns
    /// the collider back on.
    /// </summary>
    public static void SetBtnBlack(bool enable, UIButton _btn)
    {
        if (_btn == null)
        {
            return;
        }
        _btn.enabled = enable;
        //失效状态
        _btn.defaultColor = enable ? Color.white : Color.black;
        // Every child sprite and label of the button is recoloured, not just the button's own
        // widget.
        var _sp = _btn.GetComponentsInChildren<UISprite>();
        if (_sp != null)
        {
            foreach (var item in _sp)
            {
                item.color = enable ? Color.white : Color.black;
            }
        }
        var _lbl = _btn.GetComponentsInChildren<UILabel>();
        if (_lbl != null)
        {
            foreach (var item in _lbl)
            {
                item.color = enable ? Color.white : GUIHelper.MakeColor(214, 214, 214);
            }
        }

        // Turning off the collider stops the press from reaching the button at all; changing the
        // colours alone would not block it.
        var _collider = _btn.GetComponent<BoxCollider>();
        if (_collider != null)
        {
            _collider.enabled = enable;
        }
    }

    /// <summary>
    /// Returns the cached visitor at index i, re-showing it if it was hidden. Otherwise it appends
    /// a new row to m_tableEx[0] and caches its UIVisitor.
    /// </summary>
    UIVisitor GetItemVisitor(int i)
    {
        UIVisitor _v;
        if (m_itemVisist.Count > i)
        {
            _v = m_itemVisist[i];
            if (!_v.mTrans.gameObject.activeSelf)
            {
                GUIHelper.ShowActive(_v.mTrans, true);
            }
        }
        else
        {
            // The new row is appended to the end of the cache list.
            var _createTrans = m_tableEx[0].Add(string.Empty);
            _v = _createTrans.GetComponent<UIVisitor>();
            m_itemVisist.Add(_v);
        }
        return _v;
    }
    void HideAwardItem()
    {
        //其它隐藏
        for (int i = m_realAwardItemCount; i < m_itemVisist.Count; i++)
        {
            // Hides the visitor instead of destroying it, so a later refresh can reuse it through
            // GetItemVisitor.
            GUIHelper.ShowActive(m_itemVisist[i].mTrans, false);
        }
    }

    //表格4
    public void RefreshStyle4(OpenActivityTask _task)
    {
        // A null task leaves the row unchanged.
        if (_task == null)
        {
            return;
        }
        GenTaskAndCfg(_task);
        // Without a text config this style is not drawn.
        if (config == null) return;

        UIEventListener.Get(buttons[0].gameObject).onClick = GetBtnOnClick;

        // _sumR adds up the counts of the valid gifts as they are placed.
        int _sumR = 0;
        m_realAwardItemCount = 0;

        for (int i = 0; task.packageOfGift != null && i < task.packageOfGift.Length; i++)
        {
            if (task.packageOfGift[i] != null && task.packageOfGift[i].Cfg != null)
            {
                _sumR += task.packageOfGift[i].Count;
                m_realAwardItemCount++;
                UIVisitor _item = GetItemVisitor(i);
                FormatEquipView(task.packageOfGift[i], _item.sprites[0], _item.sprites[1], _item.labels[0], _item.labels[1]);
                PressShowItemInfo _showItem = PressShowItemInfo.Get(_item.mTrans.gameObject, m_showRoot, task.packageOfGift[i].Cfg, _item.mTrans.GetComponent<BoxCollider>());

                GUIHelper.SetItemHaloState(task.packageOfGift[i], _item.mTrans);
            }
        }

        // In this style the button is shown only while the task is finished, unlike style 1.
        GUIHelper.SetButtonActive(task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish, buttons[0]);
        // Only the level requirement picks the progress colour here: green once the player's level
        // reaches needLev.
        bool _isCan = MyPlayerInfo.Instance().Level >= task.needLev;
        // The config text here receives completionA and needLev instead of completionB.
        labels[0].text = string.Format(config.text, task.completionA, task.needLev);
        labels[1].color = Color.white;
        labels[1].text = string.Format(GUIHelper.ParseStringTable(1050599), MyPlayerInfo.Instance().Level, task.needLev, (_isCan ? greenStr : redStr));
        // No background sprite is passed, so only the label, the status sprite and the enabled
        // state change.
        SetAwardBtnStatus(labels[2], sprites[1], buttons[0]);

        //other
        HideAwardItem();
    }

    /// <summary>
    /// 基金任务对应的档位标识
    /// </summary>
    public string FoundLev(OpenActivityTask task)
    {
        // Maps the three level-fund types to "A", "B" and "C"; a null task or any other type
        // yields an empty string.
        if (task == null)
        {
            return string.Empty;
        }
        switch (task.activityType)
        {
            case OperateActionTaskType.OperateActionTask_Level_Fund_A:
                return "A";
            case OperateActionTaskType.OperateActionTask_Level_Fund_B:
                return "B";
            case OperateActionTaskType.OperateActionTask_Level_Fund_C:
                return "C";
            default:
                return string.Empty;
        }
    }
    void FormatEquipView(UIItem _item, UISprite _icon, UISprite _bg, UILabel _lev, UILabel _count)
    {
        // The helper fills the icon and background; the two labels get the item's level text and
        // its count.
        GUIHelper.FormatEquipView(_icon, _item, _bg);
        _lev.text = OpenActivityUI.FormatEquipLevl(_item);
        _count.text = _item.Count.ToString();
    }
    //表格5
    public void RefreshStyle5(OpenActivityTask _task, int index)
    {
        // A null task leaves the row unchanged.
        if (_task == null)
        {
            return;
        }

        GenTaskAndCfg(_task);
        // Without a text config this style is not drawn.
        if (config == null) return;

        UIEventListener.Get(buttons[0].gameObject).onClick = GetBtnOnClick;

        GenAwardItems();

        //label
        if (config != null)
        {
            // The config text holds several variants separated by "||", and index picks one. For
            // example, "x||y||z" with index 1 gives "y"; an index past the end leaves labels[2] as
            // it was.
            string[] _arrayValues = config.text.Split(new string[] { "||" }, StringSplitOptions.None);
            if (_arrayValues != null && _arrayValues.Length >= index + 1)
            {
                labels[2].text = _arrayValues[index];
            }
        }
        // Shows remaining/total purchases before the cost and button are drawn.
        RefrshStyle5BuyTimesInfo();
        // The cost icon and amount appear only when a consumption item with a Cfg is set;
        // otherwise the previous values stay.
        if (task.comsumptionItem != null && task.comsumptionItem.Cfg != null)
        {
            sprites[2].atlas = task.comsumptionItem.IconAtlas;
            sprites[2].spriteName = task.comsumptionItem.IconName;
            labels[4].text = task.comsumptionItem.Count.ToString();
        }

        // Same rule as SetAwardBtnStatus: the button is usable unless the task is AlreadyRev.
        SetBtnBlack(task.status != OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev, buttons[0]);
        //hide others
        HideAwardItem();
    }
    //表格9
    public void RefreshStyle9(OpenActivityTask _task, int index)
    {
        if (_task == null)
        {
            return;
        }

        // Style 9 reads no config, so unlike the other styles it does not stop when config is
        // null.
        GenTaskAndCfg(_task);
        // Kept for the exchange request, which sends it as a byte.
        Index = index;

        // Replaces the award click with the point-exchange request.
        UIEventListener.Get(buttons[0].gameObject).onClick = GetBtnExchangeOnClick;
        GenAwardItems();

        // The first gift's name is shown in its quality colour when that gift has a Cfg.
        if (task.packageOfGift!=null && task.packageOfGift.Length>0 && task.packageOfGift[0] != null && task.packageOfGift[0].Cfg != null)
        {
            labels[4].text = GUIHelper.SetQulityItemColor(task.packageOfGift[0].Cfg.name, (int)task.packageOfGift[0].Cfg.quality);//名称染色
        }
        labels[0].text = GUIHelper.ParseStringTable(1050971) + task.completionA;//兑换需要次数
        // Exchange is possible when the player's recharge points reach completionA and some
        // exchanges remain (completionB above countOfFinishB).
        bool _isCan = task.completionA <= OpenActivityManager.Instance().rechargePointMyPoint && task.completionB>task.countOfFinishB;//能兑换
        // Template "[colour]remaining/total[-]". If exchange is not possible it is replaced by one
        // of the messages below.
        string _str = "[{2}]{0}/{1}[-]";
        if (_isCan)//可兑换/总共
        {
            // For example, completionB 5 and countOfFinishB 2 gives "[00FF00]3/5[-]".
            _str = string.Format(_str, (task.completionB - task.countOfFinishB), task.completionB, ((task.completionB - task.countOfFinishB) == 0 ? redStr : greenStr));
        }
        // Too few points replaces the count with a message.
        if (task.completionA > OpenActivityManager.Instance().rechargePointMyPoint)//兑换积分不够
        {
            _str = GUIHelper.ParseStringTable(1050972);
        }
        // This check runs last, so its message wins when points and exchanges are both short.
        if (task.completionB <= task.countOfFinishB)//兑换次数不够
        {
            _str = GUIHelper.ParseStringTable(1050973);
        }
        labels[1].text = _str;

        // The button and the item art are greyed together by the same flag.
        SetBtnBlack(_isCan, buttons[0]);//按钮灰化
        SetStyle9ItemBlack(_isCan);//物品灰化

        //other
        HideAwardItem();
    }

    void GetBtnExchangeOnClick(GameObject go)
    {
        // There is no exchange without a first gift that has a Cfg.
        if (task == null || task.packageOfGift == null || task.packageOfGift[0] == null || task.packageOfGift[0].Cfg == null)
        {
            return;
        }
        // Sends the row index as a byte, completionA as the point cost, and the first gift's item
        // id.
        NetworkProxy.GetRechargePointExchangeItemReq((byte)Index, (uint)task.completionA, task.packageOfGift[0].Cfg.id);
    }

    /// <summary>
    /// Dims the item sprite to (100,100,100) and both labels to (214,214,214) when exchange is not
    /// possible, and restores white otherwise.
    /// </summary>
    public void SetStyle9ItemBlack(bool enable)
    {
        sprites[0].color = enable ? Color.white : GUIHelper.MakeColor(100, 100, 100);
        labels[0].color = enable ? Color.white : GUIHelper.MakeColor(214, 214, 214);
        labels[1].color = enable ? Color.white : GUIHelper.MakeColor(214, 214, 214);
    }
    void RefrshStyle5BuyTimesInfo()
    {
        // Shows remaining/total purchases, red once all are used. For example, canRevNum 3 and
        // countOfRev 3 gives 0/3 in red.
        labels[3].text = string.Format(GUIHelper.ParseStringTable(1050604), task.canRevNum - task.countOfRev, task.canRevNum, (task.countOfRev >= task.canRevNum ? redStr : greenStr));
    }
    //提前赋值
    private void GenTaskAndCfg(OpenActivityTask _task)
    {
        // The reference is stored, so changes the award handler makes to the task are seen by
        // whoever passed it in.
        task = _task;
        // The lookup is by activity type and may return null; the refresh methods check for that.
        config = OpenActivityConfigManager.Instance().GetActivityTextConfigByActivityType(task.activityType);
    }

    private void GetBtnOnClick(GameObject go)
    {
        // A click before any refresh does nothing.
        if (task == null) return;
        // A claimable task requests the award. Otherwise the click first checks the level gate and
        // then jumps to the system that advances the task.
        if (task.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish && MyPlayerInfo.Instance().Level >= task.needLev)
        {
            switch (task.activityType)
            {
                case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily:
                case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily_NewVersion:
                    //是否有资源
                    if (task.comsumptionItem != null)
                    {
                        //足够，购买
                        uint _have = 0;
                        // The balance is read from blue_crystal or red_crystal depending on which
                        // of two ids the cost item has. For any other id _have stays 0.
                        if (task.comsumptionItem.Cfg.id == 65534)
                        {
                            _have = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
                        }
                        else if (task.comsumptionItem.Cfg.id == 65529)
                        {
                            _have = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
                        }
                        // The award is requested only when the balance covers the cost.
                        if (_have >= task.comsumptionItem.Count)
                        {
                            GUIGlobalEventHandler.Instance().GetOperationActionTaskAwardReq(task.activityID);
                        }
                        else/*不足，跳往商城*/
                        {
                            // The two ids lead to different prompts: one opens an OK/Cancel box in
                            // recharge state, the other an OK-only box with custom OK text.
                            if (task.comsumptionItem.Cfg.id == 65534)
                            {
                                string _msg = GUIHelper.ParseStringTable(1030101);

                                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, _msg);
                                ComponentSingleton<MSGBoxUI>.Ins.SetRechargeState();
                                ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = () =>
                                    {
                                        // With false, HideUIAndJump changes nothing, so the pay UI
                                        // opens over the activity panel.
                                        HideUIAndJump(false);
                                        GamePayManager.Instance().ShowPayUI();
                                    };
                            }
                            else if (task.comsumptionItem.Cfg.id == 65529)
                            {
                                string _msg = GUIHelper.ParseStringTable(1001006);
                                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, _msg);
                                ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050083));

                                //click
                                ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = () =>
                                {
                                    HideUIAndJump(false);
                                };
                            }
                        }
                    }
                    else
                    {
                        // A task with no consumption item is requested straight away.
                        GUIGlobalEventHandler.Instance().GetOperationActionTaskAwardReq(task.activityID);
                    }
                    break;
                default:
                    GUIGlobalEventHandler.Instance().GetOperationActionTaskAwardReq(task.activityID);
                    break;
            }
        }
        else
        {
            //can open ?
            if (!SysCanOpen(task.activityType))
            {
                // SysCanOpen has already shown the level message when it returns false.
                return;
            }
            // The jump type is saved before leaving, on every path that passes the level check.
            GameInfo.Instance().OpenActivityLastJumpType = (int)task.activityType;
            switch (task.activityType)
            {
                case OperateActionTaskType.OperateActionTask_Tower:
                    HideUIAndJump();
                    GUIGlobalEventHandler.Instance().OpenTowerMenu();
                    break;
                case OperateActionTaskType.OperateActionTask_Wing_Level:
                    HideUIAndJump();
                    Helper.QuickOpenMenu(E_COMMON_UI.BAG);
                    GUIGlobalEvent.Instance().FightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE.WING);
                    break;
                case OperateActionTaskType.OperateActionTask_Stone_Level:
                    HideUIAndJump();
                    Helper.QuickOpenMenu(E_COMMON_UI.STRENGTH);
                    GUIGlobalEvent.Instance().FightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE.GEM);
                    break;
                case OperateActionTaskType.OperateActionTask_Level_Fund_A:
                case OperateActionTaskType.OperateActionTask_Level_Fund_B:
                case OperateActionTaskType.OperateActionTask_Level_Fund_C:
                    // Level funds show an op message when m_depositedFundType is 0, and the level
                    // hyperlink otherwise.
                    if (ComponentSingleton<OpenActivityUI>.Ins.m_depositedFundType == 0)
                    {
                        Helper.showOpMsg(1030100);
                    }
                    else
                    {
                        Helper.ShowAssetHyperlink(E_HyperlinkCheckAsset_Type.LevelEnough);
                    }
                    break;
                case OperateActionTaskType.OperateActionTask_Pay_Money_Daily:
                case OperateActionTaskType.OperateActionTask_Pay_Money_DuringAction:
                case OperateActionTaskType.OperateActionTask_SingleRecharge:
                case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily_NewVersion:
                    // Pay types keep the activity panel open and show the pay UI on top.
                    HideUIAndJump(false);
                    GamePayManager.Instance().ShowPayUI();
                    break;
                case OperateActionTaskType.OperateActionTask_FIGHTING_RANK:
                    HideUIAndJump();
                    GUIGlobalEventHandler.Instance().PlayGuideOpen();
                    break;
            case OperateActionTaskType.OperateActionTask_Reach_Level:
                Helper.ShowAssetHyperlink(E_HyperlinkCheckAsset_Type.LevelEnough);
                break;
            case OperateActionTaskType.OperateActionTask_Blue_Crystal_Consume:
                HideUIAndJump();
                ItemMallManager.Instance().SetStoreType(E_ItemMallType.BlueCrystal, E_StoreSubType.All, 0);
                break;
            case OperateActionTaskType.OperateActionTask_BuyStone:
                int subType = 0;
                HideUIAndJump();
                // A buy-stone task with completionB equal to 4 opens gem sub-type 1; any other
                // value opens 0.
                if (task.completionB == 4)
                {
                    subType = 1;
                }
                ItemMallManager.Instance().SetStoreType(E_ItemMallType.BlueCrystal, E_StoreSubType.Gem, subType);
                break;
            default:
                    break;
            }
        }
    }

    /// <summary>
    /// Four types are gated by a world-parameter level: tower, wing, stone and fighting rank. Every
    /// other type always passes.
    /// </summary>
    private bool SysCanOpen(OperateActionTaskType actionType)
    {
        string _nmae = task.tag.name;
        WorldParConfig _par = null;
        switch (actionType)
        {
            case OperateActionTaskType.OperateActionTask_Tower:
                _par = WorldParConfigManager.Instance().getParConfig(20);
                break;
            case OperateActionTaskType.OperateActionTask_Wing_Level:
                _par = WorldParConfigManager.Instance().getParConfig(82);
                break;
            case OperateActionTaskType.OperateActionTask_Stone_Level:
                _par = WorldParConfigManager.Instance().getParConfig(90);
                break;
            case OperateActionTaskType.OperateActionTask_FIGHTING_RANK:
                _par = WorldParConfigManager.Instance().getParConfig(60);
                break;
            default:
                _par = null;
                break;
        }
        if (_par != null)
        {
            //等级
            if (MyPlayerInfo.Instance().Level >= _par.parValue)
            {   
                return true;
            }
            else
            {
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, string.Format(GUIHelper.ParseStringTable(1050605), _nmae, _par.parValue));
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Only with hide true does it close the activity panel and set OpenActivityJumpMark. With
    /// false it does nothing.
    /// </summary>
    public static void HideUIAndJump(bool hide = true)
    {
        if (hide)
        {
            ComponentSingleton<OpenActivityUI>.Ins.Hide(true);
            GameInfo.Instance().OpenActivityJumpMark = true;
        }
    }
    #endregion
}
