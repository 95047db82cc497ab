/*
 * Drives a modal activity window: a scrolling column of activity tags on the left and one content
 * panel on the right that is swapped to match the selected tag. Tag data arrives through
 * OnGetOpenActivityLeftTagsHandler, which builds the wrap list and starts the tag picture
 * downloads. Clicking a row sends a request, and the reply handler picks a panel by task type or
 * configured style and fills it through one of the SetS*Data methods. Lucky-money tags go through
 * a separate red-envelope request and reply instead, and exchange groups are built from events
 * subscribed in InitMenuProcPlus. The handlers share the selected row (LastLeftTagClick), the
 * visible panel (LastShowPanel), the chosen background texture and the per-tag texture cache.
 * InitMenuProc must run first because every handler uses m_accessor, and DestroyMenuProc clears
 * state and removes the same subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu logic for the activity window. It reports MenuOpenActivity as its menu type, asks to be
/// modal and sets GameCameraMark. Every UI reference it touches goes through m_accessor, and the
/// events it listens to are added in InitMenuProc and InitMenuProcPlus and removed in
/// DestroyMenuProc and DestroyMenuProcPlus.
/// </summary>
public class OpenActivityUI : UILogicBase<OpenActivityUI>
{
    #region 字段
    /// <summary>
    /// Fetched from uiCtrlObj in InitMenuProc. Nearly every method and event handler below
    /// dereferences it, so none of them may run before that call.
    /// </summary>
    public OpenActivityUIAccessor m_accessor;
    /// <summary>
    /// Filled lazily by WrapContentCallback as rows are laid out, and looked up by the visitor's
    /// Index. GetActivityTag and the red-point refresh search it, so a tag whose row has not yet
    /// been laid out cannot be found here.
    /// </summary>
    List<OpenActivityVisitor> m_leftTagsBtnVisitorList = new List<OpenActivityVisitor>(); //左侧线材按钮visitor列表
    /// <summary>
    /// Current tag data in the order the server sent it. WrapContentCallback reads it by wrap
    /// index, and DownloadPic walks it to collect picture URLs.
    /// </summary>
    List<OpenActivityTag> m_leftTagList = new List<OpenActivityTag>();               //左侧线材列表
    /// <summary>
    /// The entries of m_leftTagList that have a non-empty tagPicUrl, kept in the same order as the
    /// URL array handed to the downloader. onePicLoaded maps the nth load callback to the nth entry
    /// here.
    /// </summary>
    List<OpenActivityTag> m_leftTagListUrlValid = new List<OpenActivityTag>();
    /// <summary>
    /// Downloaded tag pictures keyed by activityTagID. A failed or non-texture load is stored as
    /// null, and LoadPic skips null entries.
    /// </summary>
    Dictionary<int, Texture2D> m_tagIDTexDic = new Dictionary<int, Texture2D>();
    /// <summary>
    /// Upper bound checked before a configured style number is turned into a panel index (style
    /// minus one).
    /// </summary>
    private const int MAX_STYLE_NUM = 8;
    /// <summary>
    /// Horizontal gap between the "from" item slots in an exchange row. Slot j is placed at x = j *
    /// 90, so slot 2 sits at x = 180.
    /// </summary>
    private const float IntervalItem = 90f;

    /// <summary>
    /// Sprite for the S2 action button when isFirstPay is false; the green sprite below is used
    /// when it is true.
    /// </summary>
    public static string goldBtnSprite = "jinseanniu";
    public static string greenBtnSprite = "lvseguangbananniu";

    /// <summary>
    /// Written through LastShowPanel, apart from the reset in Clear, so the content panels replace
    /// each other instead of stacking.
    /// </summary>
    private Transform m_lastShowPanel;
    /// <summary>
    /// Background texture of the current panel. It is chosen together with the panel in
    /// OnGetOpenActivityTaskHandler, and LoadPic and DownloaderCallback write into it.
    /// </summary>
    private UITexture m_lastBgTexture;

    /// <summary>
    /// Backing field of LastLeftTagClick. Clear resets it to null, and the getter then falls back
    /// to the first registered row.
    /// </summary>
    OpenActivityVisitor m_lastLeftTagClick;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuOpenActivity; }
    }

    /// <summary>
    /// The setter hides the previous panel before showing the new one. Assigning the same transform
    /// hides it and shows it again. Assigning null just hides the current panel.
    /// </summary>
    Transform LastShowPanel
    {
        get { return m_lastShowPanel; }
        set
        {
            if (m_lastShowPanel != null)
            {
                GUIHelper.HideTransform(m_lastShowPanel);
            }
            m_lastShowPanel = value;
            if (m_lastShowPanel != null)
            {
                GUIHelper.ShowTransform(m_lastShowPanel);
            }
        }
    }

    /// <summary>
    /// The getter has a side effect: when nothing is selected and at least one row is registered,
    /// it selects row 0. Callers such as allPicLoaded therefore get a row whenever the list is
    /// non-empty.
    /// </summary>
    OpenActivityVisitor LastLeftTagClick
    {
        get
        {
            if (m_leftTagsBtnVisitorList != null &&
                m_lastLeftTagClick == null && m_leftTagsBtnVisitorList.Count > 0)
            {
                m_lastLeftTagClick = m_leftTagsBtnVisitorList[0];
            }
            return m_lastLeftTagClick;
        }
        set
        {
            // The old row is un-highlighted before the new one is highlighted. If the same row is
            // assigned again, it ends up highlighted because the true call comes last.
            SetLeftTagClickState(m_lastLeftTagClick, false);
            m_lastLeftTagClick = value;
            SetLeftTagClickState(m_lastLeftTagClick, true);
        }
    }

    UIButton m_S4DepositedBtn;

    /// <summary>
    /// The first button of the S4 panel (m_STrans[3]), looked up once and cached. Clear drops the
    /// cache so the next use looks it up again.
    /// </summary>
    UIButton S4DepositedBtn
    {
        get
        {
            if (m_S4DepositedBtn == null)
            {
                m_S4DepositedBtn = m_accessor.m_STrans[3].GetComponent<UIVisitor>().buttons[0];
            }
            return m_S4DepositedBtn;
        }
    }

    /// <summary>
    /// Tag ID of the selected row, or -1 when none is selected. WrapContentCallback compares
    /// recycled rows against this ID rather than against a row index, so the highlight follows the
    /// data when the wrap list reuses transforms.
    /// </summary>
    private int m_lastClickTagID = -1;

    /// <summary>
    /// Sets a row's look from its selected state. A selected row gets the wider background sprite
    /// (225 instead of 203), moved 7 units to the right, and a white label. An unselected row gets
    /// a grey 128,128,128 label at the origin. A null visitor is ignored, which lets the
    /// LastLeftTagClick setter pass a null old value.
    /// </summary>
    private void SetLeftTagClickState(OpenActivityVisitor vi, bool bClicked)
    {
        if (vi == null)
        {
            return;
        }
        vi.sprites[0].spriteName = bClicked ? "cemianbiaoqian1" : "cemianbiaoqian2";
        vi.sprites[0].width = bClicked ? 225 : 203;
        vi.sprites[0].transform.localPosition = bClicked ? new Vector3(7, 0, 0) : Vector3.zero;
        vi.labels[0].color = bClicked ? Color.white : GUIHelper.MakeColor(128, 128, 128);
    }

    protected override bool NeedModal
    {
        get { return true; }
    }

    protected override bool GameCameraMark{get { return true; }}

    /// <summary>
    /// The accessor is fetched before InitUIData and before any subscription, because each
    /// subscribed handler touches m_accessor as soon as its event fires. DestroyMenuProc removes
    /// exactly the handlers added here.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<OpenActivityUIAccessor>();
        }
        UIPanel cachedPanel = m_accessor.GetComponent<UIPanel>();
        // Sets the panel's render queue to start at the FightEvaluationUI slot defined in
        // GUIMenuConfig.
        GUIHelper.SetRenderQueue(cachedPanel, GUIMenuConfig.E_RenderQueueStartAt.FightEvaluationUI);

        InitUIData();

        // Server replies and refresh notices all reach this window through these global events.
        // Each handler below redraws its part of the UI.
        GUIGlobalEvent.Instance().OnGetOpenActivityLeftTags += OnGetOpenActivityLeftTagsHandler;
        GUIGlobalEvent.Instance().OnRefreshOpenActivityRedPoint += OnRefreshOpenActivityRedPointHandler;
        GUIGlobalEvent.Instance().OnGetOpenActivityTask += OnGetOpenActivityTaskHandler;
        GUIGlobalEvent.Instance().OnDepositFundRes += OnDepositFundResHandler;
        GUIGlobalEvent.Instance().OnDepositedFundType += OnDepositedFundTypeHandler;
        GUIGlobalEvent.Instance().OnPickMonthCardRewardSuccess += OnPickMonthCardRewardSuccessHandler;
        GUIGlobalEvent.Instance().OnPickFristRechargeRewardSuccess += OnPickFristRechargeRewardSuccessHandler;
        GUIGlobalEvent.Instance().OnBuyMonthCardSuccess += OnBuyMonthSuccessHandler;
        GUIGlobalEvent.Instance().OnRefreshOpenAcitivityUIDataFromPayUI += OnRefreshOpenAcitivityUIDataFromPayUI;
        GUIGlobalEvent.Instance().OnGetRedEnvelopeTaskRes += GetRedEnvelopeTaskResHandler;

        GUIGlobalEvent.Instance().OnRefreshRedEnvelopeTask += RefreshRedEnvelopeTaskHandler;
        GUIGlobalEvent.Instance().OnRefreshRechargePointTask += OnRefreshRechargePointTask;
        // This subscription is on GUIGlobalEventHandler, not GUIGlobalEvent. It passes the
        // buy-stone task list straight to RefrshS1AwardStatus, which redraws the S1 rows with
        // recalculated statuses.
        GUIGlobalEventHandler.Instance().OnBuyStoneInfoDelegate += RefrshS1AwardStatus;

        // Adds the exchange-panel events. They are removed in DestroyMenuProcPlus.
        InitMenuProcPlus();
    }

    /// <summary>
    /// Redraws the recharge-point panel in place. Unlike the task reply, it does not switch
    /// LastShowPanel.
    /// </summary>
    void OnRefreshRechargePointTask(List<OpenActivityTask> taskList)
    {
        SetS9Data(taskList);
    }

    protected override void DestroyMenuProc()
    {
        // Clear runs while the handlers are still attached. After they are removed, pending asset
        // downloads are cancelled through AssetBundleHelper and the exchange caches are dropped.
        base.DestroyMenuProc();

        Clear();

        GUIGlobalEvent.Instance().OnGetOpenActivityLeftTags -= OnGetOpenActivityLeftTagsHandler;
        GUIGlobalEvent.Instance().OnRefreshOpenActivityRedPoint -= OnRefreshOpenActivityRedPointHandler;
        GUIGlobalEvent.Instance().OnGetOpenActivityTask -= OnGetOpenActivityTaskHandler;
        GUIGlobalEvent.Instance().OnDepositFundRes -= OnDepositFundResHandler;
        GUIGlobalEvent.Instance().OnDepositedFundType -= OnDepositedFundTypeHandler;
        GUIGlobalEvent.Instance().OnPickMonthCardRewardSuccess -= OnPickMonthCardRewardSuccessHandler;
        GUIGlobalEvent.Instance().OnPickFristRechargeRewardSuccess -= OnPickFristRechargeRewardSuccessHandler;
        GUIGlobalEvent.Instance().OnBuyMonthCardSuccess -= OnBuyMonthSuccessHandler;
        GUIGlobalEvent.Instance().OnRefreshOpenAcitivityUIDataFromPayUI -= OnRefreshOpenAcitivityUIDataFromPayUI;
        GUIGlobalEvent.Instance().OnGetRedEnvelopeTaskRes -= GetRedEnvelopeTaskResHandler;

        GUIGlobalEvent.Instance().OnRefreshRedEnvelopeTask -= RefreshRedEnvelopeTaskHandler;
        GUIGlobalEventHandler.Instance().OnBuyStoneInfoDelegate -= RefrshS1AwardStatus;
        GUIGlobalEvent.Instance().OnRefreshRechargePointTask -= OnRefreshRechargePointTask;

        AssetBundleHelper.cancelDownload();
        DestroyMenuProcPlus();
    }

    /// <summary>
    /// Each S2 tag gets its array position as its UIVisitor.Index, which S2TagOnClick uses to pick
    /// both the task and the first-recharge pick flag. The two envelope home positions are captured
    /// once here, and EnvelopeFromLeftToRight tweens between them.
    /// </summary>
    private void InitUIData()
    {
        //S2数据
        for (int i = 0; i < m_accessor.m_S2Tags.Length; i++)
        {
            UIEventListener.Get(m_accessor.m_S2Tags[i]).onClick = S2TagOnClick;
            m_accessor.m_S2Tags[i].GetComponent<UIVisitor>().Index = i;
        }

        // This onChange handler is removed again in Clear.
        EventDelegate.Add(m_accessor.m_S4PopupList.onChange, OnS4PopupListChange);

        // The golden envelope's starting position becomes the "left" slot and the red envelope's
        // becomes the "right" slot.
        m_leftEnvelopePos = m_accessor.m_S8_golden_envelope.transform.localPosition;
        m_rightEnvelopePos = m_accessor.m_S8_red_envelope.transform.localPosition;
    }

    /// <summary>
    /// Marks the row as selected and asks the server for its data. Nothing is drawn here; drawing
    /// happens later when the reply reaches OnGetOpenActivityTaskHandler, or
    /// GetRedEnvelopeTaskResHandler for lucky-money tags. Rows without an OpenActivityVisitor or
    /// without tag data are ignored.
    /// </summary>
    private void LeftTagOnClick(GameObject go)
    {   
        OpenActivityVisitor ov = go.GetComponent<OpenActivityVisitor>();
        if (ov == null || ov.m_tagData == null)
        {
            return;
        }
        LastLeftTagClick = ov;
        
        // Stored so that recycled wrap rows can restore the highlight in WrapContentCallback.
        m_lastClickTagID = ov.m_tagData.activityTagID;
        if (ov.m_tagData.activityType == OperateActionTaskType.OperateActionTask_Lucky_Money)
        {
            GUIGlobalEventHandler.Instance().GetRedEnvelopeTaskReq(ov.m_tagData.activityTagID);
        }
        else
        {
            // ov.Index is sent with the request, and the reply handler receives a btnIndex that it
            // matches against visitor Index values in GetActivityTag.
            GUIGlobalEventHandler.Instance().GetOperationActionTaskInfoReq(ov.Index, ov.m_tagData.activityTagID);            
        }
    }

    /// <summary>
    /// Resets selection state and empties the cached element lists so a reopened menu rebuilds
    /// them. The element GameObjects those lists pointed to are not destroyed here. m_leftTagList,
    /// m_S2TaskList, m_redEnvelopeList and m_S4PopupDic are not emptied here.
    /// </summary>
    void Clear()
    {
        m_lastClickTagID = -1;
        m_lastLeftTagClick = null;
        m_lastShowPanel = null;
        m_lastS2TagClick = null;

        m_leftTagsBtnVisitorList.Clear();
        m_S1ElementList.Clear();
        m_S2RewardViList.Clear();
        m_S4ElementList.Clear();
        m_S4TaskList.Clear();
        m_S5ElementList.Clear();
        m_S9ElementList.Clear();

        // Matches the EventDelegate.Add in InitUIData.
        EventDelegate.Remove(m_accessor.m_S4PopupList.onChange, OnS4PopupListChange);
        m_S4DepositedBtn = null;

        m_lastTaskElemClick = null;
        m_tagIDTexDic.Clear();
        m_leftTagListUrlValid.Clear();
        // RED is the starting envelope selection, and it matches the initial layout captured in
        // InitUIData, with golden on the left.
        m_lastClickedRedType = E_RED_ENVELOPE_TYPE.RED;
    }

    #region 接处UI事件回调

    /// <summary>
    /// S1奖励 | S5登录送187
    /// </summary>
    List<OpenActivityTaskElement> m_S1ElementList = new List<OpenActivityTaskElement>();
    /// <summary>
    /// Reward slots cloned from m_S2TableEx. They are reused by index and grown when a gift package
    /// has more items than there are slots.
    /// </summary>
    List<UIVisitor> m_S2RewardViList = new List<UIVisitor>();
    /// <summary>
    /// A copy of the last S2 task list. It is indexed by the S2 tag Index in S2TagOnClick.
    /// </summary>
    List<OpenActivityTask> m_S2TaskList = new List<OpenActivityTask>();
    /// <summary>
    /// Row pool for the S4 fund panel, reused and grown through GetOpenActiElement.
    /// </summary>
    List<OpenActivityTaskElement> m_S4ElementList = new List<OpenActivityTaskElement>();
    /// <summary>
    /// SetS4Data stores the list it was given here, not a copy.
    /// </summary>
    List<OpenActivityTask> m_S4TaskList = new List<OpenActivityTask>();
    /// <summary>
    /// Maps popup item text (a task's completionA as a string) to the fund activity type 4, 5 or 6.
    /// When two types share the same completionA, the first one added keeps the key.
    /// </summary>
    Dictionary<string, OperateActionTaskType> m_S4PopupDic = new Dictionary<string, OperateActionTaskType>();

    /// <summary>
    /// Row pool for the S5 panel.
    /// </summary>
    List<OpenActivityTaskElement> m_S5ElementList = new List<OpenActivityTaskElement>();

    /// <summary>
    /// Row pool for the recharge-point panel (m_STrans[7]).
    /// </summary>
    List<OpenActivityTaskElement> m_S9ElementList = new List<OpenActivityTaskElement>();

    /// <summary>
    /// Handles a full tag list from the server. It stores the tags, translates their names for
    /// English, rebuilds the wrap list, selects the first row if one is already registered, and
    /// starts the picture downloads. A null list is ignored and leaves the previous tags in place.
    /// </summary>
    void OnGetOpenActivityLeftTagsHandler(List<OpenActivityTag> dataList)
    {
        if (null == dataList)
        {
            return;
        }

        m_leftTagList.Clear();
        List<ActivityTranslationConfig> configList = ActivityTranslationConfigManager.Instance().GetConfigList();
        Dictionary<int, string> transDic = ActivityTranslationConfigManager.Instance().GetTransDic();

        // For English, each tag name is replaced with the translation keyed by the integer value
        // of its activityType.
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
        {
            foreach (var item in dataList)
            {
                item.name = transDic[(int)item.activityType];
            }
        }

        m_leftTagList.AddRange(dataList);

        // The wrap list creates at most CREATE_WRAP_ELEMENT_LEN child rows for any number of tags.
        // For example, 12 tags give 8 children recycled over 12 data slots, and 5 tags give 5
        // children.
        int wrapLen = dataList.Count > CREATE_WRAP_ELEMENT_LEN ? CREATE_WRAP_ELEMENT_LEN : dataList.Count;
        m_accessor.m_LeftBtnWrapAssist.Create(wrapLen, dataList.Count, m_accessor.m_wrapContentElement, WrapContentCallback);

        //默认的状态可能会被遍历后出现的状态覆盖
        if (m_leftTagsBtnVisitorList.Count > 0 && m_leftTagsBtnVisitorList[0] != null)
        {
            LeftTagOnClick(m_leftTagsBtnVisitorList[0].gameObject);
        }

        // With fewer than 7 tags the scroll view is turned off. With 7 or more it is left as it
        // was.
        if (dataList.Count < 7)
        {//小于7不允许滑动
            m_accessor.m_LeftBtnWrapAssist.transform.parent.GetComponent<UIScrollView>().enabled = false;
        }
        
        // Downloads start after the rows exist. When they finish, allPicLoaded re-requests the
        // selected row so its background can be drawn from the texture cache.
        DownloadPic();
    }
    /// <summary>
    /// Instance field used as the cap on the number of wrap children created.
    /// </summary>
    private int CREATE_WRAP_ELEMENT_LEN = 8;

    /// <summary>
    /// Updates the badge of a registered row with this tag ID. A count of 0 or less hides the badge
    /// sprite and empties its label. Rows not yet registered are not updated here;
    /// WrapContentCallback reads the count again when it lays them out.
    /// </summary>
    void OnRefreshOpenActivityRedPointHandler(int tagID, int count)
    {
        OpenActivityVisitor vi = m_leftTagsBtnVisitorList.Find(x => x.m_tagData != null && x.m_tagData.activityTagID == tagID);
        if (vi != null)
        {
            vi.labels[1].text = count > 0 ? count.ToString() : string.Empty;
            vi.sprites[1].enabled = count > 0;
        }
    }

    /// <summary>
    /// Reply to a row's task request. It chooses the content panel and background texture from the
    /// first task, fills the panel, applies the cached picture and then shows the panel. An empty
    /// list is ignored.
    /// </summary>
    void OnGetOpenActivityTaskHandler(int btnIndex, List<OpenActivityTask> taskList)
    {
        if (null == taskList || taskList.Count <= 0)
        {
            return;
        }
        
        // The looked-up tag is used only as a guard: replies whose btnIndex matches no registered
        // row are dropped. The picture itself comes from taskList[0].tag.
        OpenActivityTag tag = GetActivityTag(btnIndex);
        if (tag == null)
        {
            return;
        }

        Transform LastShow = null;
        // A first task with activityID 0 takes the else branch. It shows panel index 2 with no
        // data fill and hides the small default background.
        if (taskList[0].activityID != 0)
        {
            OperateActionTaskType opType = taskList[0].activityType;

            // Recharge-point activities go to panel index 7 and bypass the text config lookup.
            if (opType == OperateActionTaskType.OperateActionTask_RechargePoint)
            {//充值送点活动
                LastShow = m_accessor.m_STrans[7];
                m_lastBgTexture = m_accessor.m_Textures[7];
                SetS9Data(taskList);
            }
            else
            {
                ActivityTextConfig cfg = OpenActivityConfigManager.Instance().GetActivityTextConfigByActivityType(taskList[0].activityType);
                if (cfg == null)
                {
                    Logger.LogError("ActivityTextConfig中找不到配置 activityType：" + (int)taskList[0].activityType);
                    return;
                }
                
                // The small default background is shown for styles 1 and 4 and hidden for every
                // other style.
                m_accessor.m_defaultSmallBg.enabled = cfg.style == 1 || cfg.style == 4;

                // A style number n selects m_STrans[n - 1] and m_Textures[n - 1]; for example,
                // style 4 selects index 3, the fund panel. Styles that pass this range check but
                // have no case in the switch (such as 3, 7 or 8) still switch panels, but nothing
                // is filled in.
                if (cfg.style >= 0 && cfg.style <= MAX_STYLE_NUM)
                {
                    LastShow = m_accessor.m_STrans[cfg.style - 1];
                    m_lastBgTexture = m_accessor.m_Textures[cfg.style - 1];
                }
                switch (cfg.style)
                {
                    case 1:
                        SetS1Data(taskList);
                        break;
                    case 2:
                        SetS2Data(taskList);
                        break;
                    case 4:
                        SetS4Data(taskList);
                        break;
                    case 5:
                        SetS5Data(taskList);
                        break;
                    case 6:
                        SetS6Data(taskList);
                        break;
                    default:
                        break;
                }
            }
            // The picture goes into m_lastBgTexture, which was chosen together with the panel
            // above, before the panel itself is made visible.
            LoadPic(taskList[0].tag, LastShow);
            LastShowPanel = LastShow;
        }
        else
        {
            m_accessor.m_defaultSmallBg.enabled = false;
            LastShow = m_accessor.m_STrans[2];
            m_lastBgTexture = m_accessor.m_Textures[2];
            LoadPic(taskList[0].tag, LastShow);
            LastShowPanel = LastShow;
        }
    }

    /// <summary>
    /// Applies a tag's picture from the cache; it does not download anything. For the panel named
    /// "S1", the background texture is enabled when the tag has a URL and disabled when it does
    /// not. Other panels keep their enabled state. If the cache has no texture for the tag yet, the
    /// previous mainTexture stays.
    /// </summary>
    void LoadPic(OpenActivityTag tag, Transform panelTs)
    {
        if (tag == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(tag.tagPicUrl))
        {
            if (panelTs.name == "S1")
            {
                m_lastBgTexture.enabled = true;
            }

            if (m_tagIDTexDic == null)
            {
                return;
            }

            if (m_tagIDTexDic.ContainsKey(tag.activityTagID) && m_tagIDTexDic[tag.activityTagID] != null)
            {
                m_lastBgTexture.mainTexture = m_tagIDTexDic[tag.activityTagID];
            }
        }
        else
        {
            if (panelTs.name == "S1")
            {
                m_lastBgTexture.enabled = false;
            }
        }
    }

    /// <summary>
    /// Collects a URL for each tag that has a picture, by joining the activity picture path with
    /// tagPicUrl, and starts one batch load. The matching list, the counter and the cache are all
    /// reset first, because onePicLoaded maps callbacks to tags by position.
    /// </summary>
    void DownloadPic()
    {
        if (m_leftTagList == null || m_leftTagList.Count == 0)
        {
            return;
        }

        m_leftTagListUrlValid.Clear();

        List<string> urlList = new List<string>();
        for (int i = 0; i < m_leftTagList.Count; i++)
        {
            if (!string.IsNullOrEmpty(m_leftTagList[i].tagPicUrl))
            {
                m_leftTagListUrlValid.Add(m_leftTagList[i]);
                urlList.Add(AssetBundleHelper.getActivityPicPath() + m_leftTagList[i].tagPicUrl);
            }
        }

        // The counter is reset so that the first callback of this batch maps to entry 0.
        m_picCnt = 0;
        m_tagIDTexDic.Clear();
        AssetBundleHelper.loadIndicateTypeAssets(urlList.ToArray(), null, AssetBundleDownloader.E_LOADTYPE.PIC, onePicLoaded, allPicLoaded);
    }

    /// <summary>
    /// Position of the next expected per-picture callback. The mapping relies on one callback per
    /// URL, in URL order: with URLs for tags 5 and 9, the first callback is stored under 5 and the
    /// second under 9.
    /// </summary>
    private int m_picCnt = 0;

    /// <summary>
    /// Stores one loaded picture under the tag ID of the next pending entry. Callbacks past the end
    /// of the URL list are ignored. Dictionary.Add throws if two tags with pictures share an
    /// activityTagID.
    /// </summary>
    void onePicLoaded(object obj)
    {        
        int curIndex = m_picCnt++;

        if (m_leftTagListUrlValid == null || curIndex >= m_leftTagListUrlValid.Count || curIndex < 0)
        {
            return;
        }

        int tagID = m_leftTagListUrlValid[curIndex].activityTagID;

        if (obj != null)
        {
            m_tagIDTexDic.Add(tagID, obj as Texture2D);
        }
        else
        {
            // A null result is still recorded, which also advances the counter's mapping and lets
            // LoadPic skip the tag. A non-texture object also ends up as null through the as cast.
            m_tagIDTexDic.Add(tagID, null);           
        }
    }

    /// <summary>
    /// Runs after the whole batch has finished. It resends the selected row's request so that the
    /// reply path runs LoadPic again, now with the textures cached. Through the LastLeftTagClick
    /// getter this falls back to row 0 when nothing is selected.
    /// </summary>
    void allPicLoaded(object obj)
    {        
        if (m_leftTagsBtnVisitorList != null && m_leftTagsBtnVisitorList.Count > 0)
        {
            if (LastLeftTagClick != null)
            {
                LeftTagOnClick(LastLeftTagClick.gameObject);
            }
            else
            {
                LeftTagOnClick(m_leftTagsBtnVisitorList[0].gameObject);
            }
        }
    }

    /// <summary>
    /// Puts a loaded texture on the background texture chosen last. A null result, or no chosen
    /// texture, leaves the texture unchanged.
    /// </summary>
    void DownloaderCallback(object obj)
    {
        if(m_lastBgTexture != null && obj != null)
        {
            m_lastBgTexture.mainTexture = obj as Texture2D; 
        }
    }

    /// <summary>
    /// Tints for an expired state: black when outOfDate is true, white otherwise. The tint goes on
    /// the small default background, on the optional texture and on every UISprite under ts.
    /// GetComponentsInChildren is called without includeInactive, so inactive sprites keep their
    /// color.
    /// </summary>
    void SetOutOfDateStyle(UITexture tex, Transform ts, bool outOfDate)
    {
        Color color = outOfDate ? Color.black : Color.white;
        m_accessor.m_defaultSmallBg.color = color;

        if (tex != null)
        {
            tex.color = outOfDate ? Color.black : Color.white;
        }

        if (ts == null)
        {
            return;
        }
        UISprite[] spArr = ts.GetComponentsInChildren<UISprite>();
        if (spArr != null)
        {
            for (int i = 0; i < spArr.Length; i++)
            {
                spArr[i].color = color;
            }
        }
    }



    /// <summary>
    /// On success, the tier sent in the last deposit request is recorded as the deposited one. On
    /// the next SetS4Data call, the popup is then fixed to that tier and hidden.
    /// </summary>
    void OnDepositFundResHandler(OperationActionTaskResCode result)
    {
        if (result == OperationActionTaskResCode.OperationActionTask_FINISH)
        {
            m_depositedFundType = (int)m_depositFundTypeReq;
        }
    }

    /// <summary>
    /// After a first-recharge pick, the selected S2 tag is redrawn and then all tag flags are
    /// refreshed. The selected row's red-point count then drops by one. Nothing happens if no S2
    /// tag is selected.
    /// </summary>
    void OnPickFristRechargeRewardSuccessHandler()
    {
        if (LastS2TagClick != null)
        {
            S2TagOnClick(LastS2TagClick.mTrans.gameObject);
            RefrshS2AwardStatus();

            if (LastLeftTagClick != null)
            {
                OpenActivityManager.Instance().DecRedPointCountByTagID(LastLeftTagClick.m_tagData.activityTagID, 1);
            }
        }
    }

    /// <summary>
    /// Decreases the selected row's red point by one and redraws the month-card panel from
    /// GamePayManager state.
    /// </summary>
    void OnPickMonthCardRewardSuccessHandler()
    {
        if (LastLeftTagClick != null)
        {
            OpenActivityManager.Instance().DecRedPointCountByTagID(LastLeftTagClick.m_tagData.activityTagID, 1);
        }

        SetMonthCardFromPayManger();
    }

    void OnBuyMonthSuccessHandler()
    {
        // Redraws the month-card panel after a purchase; no red point changes here.
        SetMonthCardFromPayManger();
    }

    //支付UI返回后如购买月卡成功后，刷新数据
    void OnRefreshOpenAcitivityUIDataFromPayUI()
    {
        // Fetches all task info again. In the callback, it resends the selected row's request and
        // rereads the badge count of every row currently under the wrap list, so the badges match
        // the state after the pay screen. Nothing is redrawn if no row is selected.
        OpenActivityManager.Instance().SendGetOperationActionTaskInfoReq(() =>
        {
            if (LastLeftTagClick != null)
            {
                LeftTagOnClick(LastLeftTagClick.gameObject);
                // GetComponentsInChildren here returns the active row visitors under the wrap
                // list, that is, the recycled children, not every tag.
                OpenActivityVisitor[] ovArr = m_accessor.m_LeftBtnWrapAssist.GetComponentsInChildren<OpenActivityVisitor>();
                if (ovArr != null)
                {
                    for (int i = 0; i < ovArr.Length; i++)
                    {
                        int unread = OpenActivityManager.Instance().GetRedPointCountByTagID(ovArr[i].m_tagData.activityTagID);
                        ovArr[i].labels[1].text = unread > 0 ? unread.ToString() : string.Empty;
                        ovArr[i].sprites[1].enabled = unread > 0;
                    }
                }
            }
        });       
    }

    /// <summary>
    /// Server-reported fund tier. SetS4Data treats 0 as "no deposit" and any other value as an
    /// activity type to look up among the tasks.
    /// </summary>
    void OnDepositedFundTypeHandler(int fundType)
    {
        m_depositedFundType = fundType;
    }

    /// <summary>
    /// 一些模块会覆盖上面的设置...主要是红点显示了会将hotnew图标隐藏
    /// </summary>
    void WrapContentCallback(Transform t, int index)
    {
        // Called by the wrap list for each visible row with its data index. It binds the recycled
        // transform t to m_leftTagList[index] and redraws the badge, the expired mark, the hot/new
        // mark and the highlight. Out-of-range indices are ignored, for example index 8 when there
        // are 8 tags.
        if (m_leftTagList == null || m_leftTagList.Count <= index)
        {
            return;
        }
        var data = m_leftTagList[index];
        if (data == null)
        {
            return;
        }
        var uiVisitor = t.GetComponent<OpenActivityVisitor>();
        if (uiVisitor == null)
        {
            return;
        }

        // If no registered visitor has this index, t's visitor is registered with it. Otherwise
        // the registered visitor is updated. The badge, marks, highlight and click handler below
        // are always applied to t's visitor.
        OpenActivityVisitor ov = m_leftTagsBtnVisitorList.Find(x => x.Index == index);
        if (ov == null)
        {
            uiVisitor.Index = index;
            uiVisitor.labels[0].text = data.name;
            uiVisitor.m_tagData = data;

            m_leftTagsBtnVisitorList.Add(uiVisitor);
        }
        else
        {
            ov.Index = index;
            ov.labels[0].text = data.name;
            ov.m_tagData = data;
        }

        // The badge count comes from OpenActivityManager by tag ID. A count of 0 or less hides the
        // badge.
        int count = OpenActivityManager.Instance().GetRedPointCountByTagID(data.activityTagID);
        uiVisitor.labels[1].text = count > 0 ? count.ToString() : string.Empty;
        uiVisitor.sprites[1].enabled = count > 0;

        //过期的活动，要特殊设置红点的处理
        if (data.isOutOfDate)
        {
            uiVisitor.sprites[2].enabled = true;
        }
        else
        {
            uiVisitor.sprites[2].enabled = false;
        }

        // The listed fund and recharge types get the "remai" mark, and the listed payment types
        // get "new2". All other types hide sprite 3. SetHotNewMark also hides the mark for expired
        // tags.
        switch (data.activityType)
        {
            case OperateActionTaskType.OperateActionTask_Level_Fund_A:
            case OperateActionTaskType.OperateActionTask_Level_Fund_B:
            case OperateActionTaskType.OperateActionTask_Level_Fund_C:
            case OperateActionTaskType.OperateActionTask_Blue_Crystal_Consume:
            case OperateActionTaskType.OperateActionTask_FristRecharge:
            case OperateActionTaskType.OperateActionTask_SingleRecharge:
            case OperateActionTaskType.OperateActionTask_MonthCardRecharge:
                SetHotNewMark(uiVisitor.sprites[3], "remai", data.isOutOfDate);
                break;
            case OperateActionTaskType.OperateActionTask_Pay_Money_Daily:
            case OperateActionTaskType.OperateActionTask_Pay_Money_DuringAction:
            case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily:
                SetHotNewMark(uiVisitor.sprites[3], "new2", data.isOutOfDate);
                break;

            default:
                uiVisitor.sprites[3].enabled = false;
                break;
        }

        // The highlight is decided by tag ID, so a recycled transform that now shows another tag
        // loses the highlight.
        SetLeftTagClickState(uiVisitor, m_lastClickTagID == data.activityTagID);
        // The click handler is assigned rather than added, so rebinding a row replaces it instead
        // of stacking a second one.
        UIEventListener.Get(uiVisitor.gameObject).onClick = LeftTagOnClick;
    }

    /// <summary>
    /// Hides the sprite for expired entries or an empty name, and shows it otherwise. The name and
    /// pixel-perfect size are applied in every case, so an expired entry still carries the right
    /// sprite. A null sprite is ignored.
    /// </summary>
    void SetHotNewMark(UISprite sprite, string spriteName, bool outOfDate)
    {
        if (sprite == null)
        {
            return;
        }
        if (outOfDate)
        {
            sprite.enabled = false;
        }
        else
        {
            sprite.enabled = !string.IsNullOrEmpty(spriteName);
        }
        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();
    }

    public void SetScrollBar(float value, int tagID)
    {
        // Public entry point that scrolls the tag column to value and then selects the row with
        // tagID. The work runs as a coroutine on this component.
        StartCoroutine(SetScrollBarDelay(value, tagID));
    }

    /// <summary>
    /// Waits one fixed update, turns on the scroll bar and sets its value. It then waits three more
    /// fixed updates and clicks the row with tagID, if that row is among the active wrap children.
    /// After 0.2 seconds it sets the value again. If no active row has that tag ID, nothing is
    /// clicked, but the scroll value is still reapplied.
    /// </summary>
    IEnumerator SetScrollBarDelay(float value, int tagID)
    {
        yield return new WaitForFixedUpdate();
        m_accessor.m_leftScrollBar.enabled = true;
        m_accessor.m_leftScrollBar.value = value;

        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        //需要确保当前绑定的tag被选中，再根据requirement 的条件分发类型。否则会被覆盖
        OpenActivityVisitor[] ovArr = m_accessor.m_LeftBtnWrapAssist.GetComponentsInChildren<OpenActivityVisitor>();
        if (ovArr != null)
        {
            for (int i = 0; i < ovArr.Length; i++)
            {
                if (ovArr[i].m_tagData.activityTagID == tagID)
                {
                    LeftTagOnClick(ovArr[i].gameObject);
                    break;
                }
            }
        }

        yield return new WaitForSeconds(0.2f);
        m_accessor.m_leftScrollBar.value = value;
        m_accessor.m_leftScrollBar.enabled = true;
    }

    /// <summary>
    /// Fills the general S1 list panel. It sets the time range (hidden for single recharge), picks
    /// the background atlas and sprite by task type, redraws the rows and scrolls them back to the
    /// top. An empty or null list is ignored.
    /// </summary>
    void SetS1Data(List<OpenActivityTask> taskList)
    {
        if (null == taskList || taskList.Count <= 0)
        {
            return;
        }
        
        if(taskList[0].activityType != OperateActionTaskType.OperateActionTask_SingleRecharge)
        {
            m_accessor.m_S1_info_label.enabled = true;
            switch (LocalizationRectiflerBase.CurLocaliztionType)
            {
                case E_LocalizationType.Vietnamese:
                    // Vietnamese puts the hour first (pattern "H:mm yyyy/M/d"). Other locales use
                    // the pattern read from the string table in FormatDataYYYYMDH.
                    m_accessor.m_S1Time.text = string.Format("{0}-{1}", ForMatDataHYYYYMD(taskList[0].startTime), ForMatDataHYYYYMD(taskList[0].endTime));
                    break;
                default:
                    m_accessor.m_S1Time.text = string.Format("{0}-{1}", FormatDataYYYYMDH(taskList[0].startTime), FormatDataYYYYMDH(taskList[0].endTime));
                    break;
            }
        }
        else
        {
            m_accessor.m_S1Time.text = string.Empty;
            m_accessor.m_S1_info_label.enabled = false;
        }


        // Blue-crystal consumption uses the second background atlas; every other type uses the
        // first. If the atlas prefab or its UIAtlas is missing, the sprite keeps its previous
        // atlas.
        string bgMatName = "OpenActivityBgAtlasPfb";
        if (taskList[0].activityType == OperateActionTaskType.OperateActionTask_Blue_Crystal_Consume)
        {
            bgMatName = "OpenActivityBgAtlasPfb2";
        }
        var bgAtlas = UIAtlasManager.Ins.GetAtlas(bgMatName);
        if(bgAtlas != null)
        {
            var atlas = bgAtlas.GetComponent<UIAtlas>();
            if(atlas != null)
            {
                m_accessor.m_s1BgSprite.atlas = atlas;
            }
        }

        switch (taskList[0].activityType)
        {
            case OperateActionTaskType.OperateActionTask_Wing_Level:
                m_accessor.m_s1BgSprite.spriteName = "chibang";
                break;
            case OperateActionTaskType.OperateActionTask_FIGHTING_RANK:
                m_accessor.m_s1BgSprite.spriteName = "zhanli";
                break;
            case OperateActionTaskType.OperateActionTask_SingleRecharge:
                m_accessor.m_s1BgSprite.spriteName = "danbi";
                break;
            case OperateActionTaskType.OperateActionTask_Pay_Money_Daily:
            case OperateActionTaskType.OperateActionTask_Pay_Money_DuringAction:
            case OperateActionTaskType.OperateActionTask_Purchase_Gift_Daily_NewVersion:
                m_accessor.m_s1BgSprite.spriteName = "leijichongzhi";
                break;
            case OperateActionTaskType.OperateActionTask_Reach_Level:
                m_accessor.m_s1BgSprite.spriteName = "chongji";
                break;
            case OperateActionTaskType.OperateActionTask_BuyStone:
                m_accessor.m_s1BgSprite.spriteName = "buyStone";
                break;
            case OperateActionTaskType.OperateActionTask_Blue_Crystal_Consume:
                m_accessor.m_s1BgSprite.spriteName = "leijixiaofei";
                break;

            //以下活动没有背景图
            default:
                m_accessor.m_s1BgSprite.spriteName = string.Empty;
                break;
        }

        // The rows are drawn from the same list, with BuyStone statuses recalculated inside.
        RefrshS1AwardStatus(taskList);

        // Row count can change between tags, so the list is scrolled back to its start.
        m_accessor.m_S1TableEx.GetComponent<UIScrollView>().ResetPosition();

        if(Logger.ms_bEnabled)Logger.Log("===============SetS1Data " + (taskList[0] != null ? taskList[0].activityType.ToString() : string.Empty));
    }

    /// <summary>
    /// Draws one S1 row per task from the reused pool and hides leftover rows. For BuyStone tasks
    /// it overwrites the status on the task objects passed in. For example, with needNum 5: a count
    /// of 5 gives AlreadyRev whatever canRevNum is; a count of 3 with canRevNum 1 gives Finish; and
    /// a count of 3 with canRevNum 0 gives Executing.
    /// </summary>
    public void RefrshS1AwardStatus(List<OpenActivityTask> taskList)
    {
        // The required buy count is read from the world parameter table on every call, not cached.
        int needNum = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.OPERATE_ACTION_TASK_BUYSTONE_COUNT).parValue;
        for (int i = 0; i < taskList.Count; i++)
        {
            OpenActivityTaskElement elem = GetOpenActiElement(m_S1ElementList, m_accessor.m_S1TableEx, i);
            if (elem != null)
            {
                if (taskList[i].activityType == OperateActionTaskType.OperateActionTask_BuyStone)
                {
                    if (OpenActivityManager.Instance().BuyStoneCount >= needNum)//如果购买了5次，取已领取状态
                        taskList[i].status = OperateActionTaskStatusType.OperateActionTaskStatus_AlreadyRev;
                    else if (taskList[i].canRevNum > 0)// 如果可领取大于0不管购买了多少次都是达成状态
                        taskList[i].status = OperateActionTaskStatusType.OperateActionTaskStatus_Finish;
                    else if (taskList[i].canRevNum <= 0)// 如果可领取小于0且购买没有达到5次，取进行中状态
                        taskList[i].status = OperateActionTaskStatusType.OperateActionTaskStatus_Executing;
                }
                // The style is drawn before the row is activated, and the click handler is
                // reassigned each time, so it is not stacked.
                elem.RefreshStyle1(taskList[i]);
                if (!elem.mTrans.gameObject.activeSelf)
                {
                    GUIHelper.ShowActive(elem.mTrans, true);
                }
                UIEventListener.Get(elem.mTrans.gameObject).onClick = TaskElementOnClick;
            }
        }

        // Rows past the end of the list are hidden, not destroyed, so a longer list later can
        // reuse them.
        for (int i = taskList.Count; i < m_S1ElementList.Count; i++)
        {
            GUIHelper.ShowActive(m_S1ElementList[i].mTrans, false);
        }
    }

    /// <summary>
    /// Reuse-or-grow pool lookup: it returns lst[i] if it exists; otherwise it clones a row into
    /// tblEx, sets its Index and appends it. Every caller walks i upward from 0, so an appended
    /// clone lands at position i.
    /// </summary>
    OpenActivityTaskElement GetOpenActiElement(List<OpenActivityTaskElement> lst, UITableEX tblEx, int i)
    {
        OpenActivityTaskElement elem;
        if (lst.Count > i)
        {
            elem = lst[i];
        }
        else
        {
            Transform clone = tblEx.Add(string.Empty, true);
            elem = clone.GetComponent<OpenActivityTaskElement>();
            elem.Index = i;
            lst.Add(elem);
        }
        return elem;
    }

    OpenActivityTaskElement m_lastTaskElemClick;

    /// <summary>
    /// The setter dims the previous element's first sprite with GUIHelper.DisableColor and turns
    /// the new one white. Null on either side is skipped.
    /// </summary>
    OpenActivityTaskElement LastTaskElemClick
    {
        get { return m_lastTaskElemClick; }
        set
        {
            if (m_lastTaskElemClick != null)
            {
                m_lastTaskElemClick.sprites[0].color = GUIHelper.DisableColor;
            }
            m_lastTaskElemClick = value;
            if (m_lastTaskElemClick != null)
            {
                m_lastTaskElemClick.sprites[0].color = Color.white;
            }
        }
    }

    void TaskElementOnClick(GameObject go)
    {
        OpenActivityTaskElement e = go.GetComponent<OpenActivityTaskElement>();
    }

    /// <summary>
    /// Stores a copy of the first-recharge tasks, opens one tag and refreshes the flags on all
    /// tags. During first pay, the first tag not yet picked is opened. For example, flags [true,
    /// false, false] open tag 1, and all true open tag 0.
    /// </summary>
    void SetS2Data(List<OpenActivityTask> taskList)
    {
        m_S2TaskList.Clear();
        m_S2TaskList.AddRange(taskList);

        if (GamePayManager.Instance().isFirstPay)
        {
            bool[] flagArr = GamePayManager.Instance().firstRechargePickFlags;
            int index = 0;
            for (int i = 0; i < flagArr.Length; i++)
            {
                if (!flagArr[i])
                {//首冲礼包：如果未全部领取，默认打开的是未领取的入口。否则默认打开第一个入口
                    index = i;
                    break;
                }
            }
            S2TagOnClick(m_accessor.m_S2Tags[index]);
        }
        else
        {
            S2TagOnClick(m_accessor.m_S2Tags[0]);
        }

        RefrshS2AwardStatus();

        if (Logger.ms_bEnabled)Logger.Log("===============SetS2Data");
    }

    /// <summary>
    /// For each first-recharge tag, sprite 1 shows whether it was picked. Sprite 2 (the discount
    /// mark) shows when isFirstPay is true, firstRechargeHowLong is at least the tag's position,
    /// and the tag is unpicked. For example, with howLong 1 and flags [true, false, false], only
    /// tag 1 shows the discount mark. m_S2Tags needs at least as many entries as the flag array.
    /// </summary>
    void RefrshS2AwardStatus()
    {
        bool[] pickArr = GamePayManager.Instance().firstRechargePickFlags;
        for (int i = 0; i < pickArr.Length; i++)
        {
            UIVisitor vi = m_accessor.m_S2Tags[i].GetComponent<UIVisitor>();
            vi.sprites[1].enabled = pickArr[i];
            if (GamePayManager.Instance().isFirstPay && GamePayManager.Instance().firstRechargeHowLong >= i && !pickArr[i])
            {//如果首冲并且在时间段内并且没有领取过，需显示打折图标
                vi.sprites[2].enabled = true;
            }
            else
            {
                vi.sprites[2].enabled = false;
            }
        }
    }

    UIVisitor m_lastS2TagClick;
    /// <summary>
    /// The selected S2 tag uses the "biaoqian1liang" sprite at height 76, and the previous one
    /// returns to "biaoqian1an" at height 58.
    /// </summary>
    UIVisitor LastS2TagClick
    {
        get { return m_lastS2TagClick; }
        set
        {
            if (m_lastS2TagClick != null)
            {
                m_lastS2TagClick.sprites[0].spriteName = "biaoqian1an";
                m_lastS2TagClick.sprites[0].height = 58;
            }
            m_lastS2TagClick = value;
            if (m_lastS2TagClick != null)
            {
                m_lastS2TagClick.sprites[0].spriteName = "biaoqian1liang";
                m_lastS2TagClick.sprites[0].height = 76;
            }
        }
    }

    /// <summary>
    /// Shows one first-recharge tag: it marks it selected, sets the panel's state text and button,
    /// and fills the reward slots from the task's gift package. Tags whose Index is outside
    /// m_S2TaskList are ignored. A null task still changes the selection, but nothing else is
    /// drawn.
    /// </summary>
    void S2TagOnClick(GameObject go)
    {
        UIVisitor visitor = go.GetComponent<UIVisitor>();
        if (visitor == null || m_S2TaskList.Count <= visitor.Index)
        {
            return;
        }
        LastS2TagClick = visitor;
        OpenActivityTask task = m_S2TaskList[visitor.Index];
        if (task == null)
        {
            return;
        }

        bool bAlreadyPick = GamePayManager.Instance().firstRechargePickFlags[visitor.Index];

        UIVisitor showVi = m_accessor.m_STrans[1].GetComponent<UIVisitor>();
        // Sprite 0 of the S2 panel shows the picked state of this tag.
        showVi.sprites[0].enabled = GamePayManager.Instance().firstRechargePickFlags[visitor.Index];

        // Same discount rule as RefrshS2AwardStatus, applied to the tag being shown.
        bool bDiscounted = GamePayManager.Instance().isFirstPay && GamePayManager.Instance().firstRechargeHowLong >= visitor.Index && !bAlreadyPick;
        if (GamePayManager.Instance().isFirstPay)
        {
            if (bDiscounted)
            {
                showVi.labels[0].text = GUIHelper.ParseStringTable(1050320);//点击领取打折礼包
            }
            else
            {
                // An unpicked, non-discounted tag shows a string-table text formatted with its
                // 1-based position, so tag 0 shows 1. A picked tag shows empty text.
                showVi.labels[0].text = bAlreadyPick ? string.Empty : string.Format(GUIHelper.ParseStringTable(1050606), visitor.Index + 1);
            }
            showVi.sprites[1].spriteName = greenBtnSprite;

            OpenActivityTaskElement.SetBtnBlack(bDiscounted, showVi.buttons[0]);

            // The button is switched off and back on in the same call after SetBtnBlack.
            GUIHelper.ShowActive(showVi.buttons[0].transform, false);
            GUIHelper.ShowActive(showVi.buttons[0].transform, true);
        }
        else
        {
            showVi.labels[0].text = GUIHelper.ParseStringTable(1050093);
            showVi.sprites[1].spriteName = goldBtnSprite;
        }

        //奖励展示
        for (int i = 0; i < task.packageOfGift.Length; i++)
        {
            UIItem it = task.packageOfGift[i];
            if (it == null || it.Cfg == null)
            {
                continue;
            }

            UIVisitor vi;
            if (m_S2RewardViList.Count > i)
            {
                vi = m_S2RewardViList[i];
            }
            else
            {
                Transform clone = m_accessor.m_S2TableEx.Add(string.Empty, true);
                vi = clone.GetComponent<UIVisitor>();
                m_S2RewardViList.Add(vi);
            }
            
            vi.labels[0].text = FormatEquipLevl(it);
            vi.labels[1].text = it.Count.ToString();
            GUIHelper.FormatEquipView(vi.sprites[0], it.Cfg, vi.sprites[1],true);
            // Registers a press-and-hold item tip on the slot, anchored at m_S2ShowRoot.
            PressShowItemInfo.Get(vi.mTrans.gameObject, m_accessor.m_S2ShowRoot, it.Cfg, vi.mTrans.GetComponent<BoxCollider>());
        }
    }

    /// <summary>
    /// During first pay, it claims the reward for the selected tag's Index and plays the reward
    /// sound. Otherwise, it records jump type 14, hides the UI through OpenActivityTaskElement and
    /// opens the pay screen. It does nothing without a selected tag.
    /// </summary>
    void S2PickRewardBtnOnClick(GameObject go)
    {
        if (LastS2TagClick != null)
        {
            if (GamePayManager.Instance().isFirstPay)
            {//如果首冲未领取
                GamePayManager.Instance().PickFristRechargeReward(LastS2TagClick.Index);
                GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
            }
            else
            {//非首充跳转到支付界面
                GameInfo.Instance().OpenActivityLastJumpType = 14;
                OpenActivityTaskElement.HideUIAndJump();
                GamePayManager.Instance().ShowPayUI();
            }
        }
    }

    /// <summary>
    /// Sends the typed gift code to the server. An empty input shows an OK-only message box
    /// instead.
    /// </summary>
    void S3ActiveCodeBtnOnClick(GameObject go)
    {
        string inputCode = m_accessor.m_S3Input.value;
        if (!string.IsNullOrEmpty(inputCode))
        {
            NetworkProxy.SendMsg(new CGGiftActiveCodeReq() { activeCode = inputCode });
        }
        else
        {
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050607));
        }
    }

    /// <summary>
    /// The fund tier currently shown in S4, set by SelectFoundType. The put-in button and
    /// OnDepositFundResHandler both read it.
    /// </summary>
    private OperateActionTaskType m_depositFundTypeReq;

    /// <summary>
    /// 0 means no fund has been deposited. Otherwise it holds the deposited tier's activity type
    /// value, which SetS4Data looks up among types 4 to 6.
    /// </summary>
    public int m_depositedFundType;
    
    /// <summary>
    /// Builds the tier popup from tasks of activity types 4, 5 and 6, in that order, labelled by
    /// completionA. For example, completionA 1000 and 2000 give the items "1000" and "2000". The
    /// popup's value then selects the tier, and assigning it is relied on to raise onChange, which
    /// runs OnS4PopupListChange and SelectFoundType.
    /// </summary>
    void SetS4Data(List<OpenActivityTask> taskList)
    {
        m_S4TaskList = taskList;
        m_accessor.m_S4PopupList.items.Clear();
        OpenActivityTask task = null;
        for (int i = 4; i <= 6; i++)
        {
            // The lambda captures the loop variable, but Find runs immediately, so each pass
            // searches for the current i.
            task = taskList.Find(x => x != null && (int)x.activityType == i);
            if (task != null)
            {
                string key = task.completionA.ToString();
                m_accessor.m_S4PopupList.items.Add(key);
                if (!m_S4PopupDic.ContainsKey(key))
                {
                    m_S4PopupDic.Add(key, (OperateActionTaskType)i);
                }
            }
        }

        // With nothing deposited, the first item is selected. If the popup is empty, no value is
        // assigned and the rows are not drawn.
        if (m_depositedFundType == 0)
        {//未购买过，第一次进来时默认下拉框为最低档。否则自己购买的档次显示
            if (m_accessor.m_S4PopupList.items != null && m_accessor.m_S4PopupList.items.Count != 0)
            {
                m_accessor.m_S4PopupList.value = m_accessor.m_S4PopupList.items[0];
            }
        }
        else
        {
            // After a deposit, the popup is fixed to the deposited tier. The popup and the deposit
            // button are then hidden, and the summary label is shown.
            task = taskList.Find(x => x != null && (int)x.activityType == m_depositedFundType);
            if (task != null)
            {
                m_accessor.m_S4PopupList.value = task.completionA.ToString();
                SetS4PopupListActive(false);//在UI中不能触发OnChange事件
            }
        }
    }

    /// <summary>
    /// Draws the rows of one fund tier and totals every gift count across them. For example, tasks
    /// with gifts [100] and [50, 50] give totalAward = 200. The tier is remembered as the deposit
    /// request type. Nothing happens if m_S4TaskList is null.
    /// </summary>
    void SelectFoundType(OperateActionTaskType type)
    {
        var result = GetFoundDataByType(type);
        if (result == null)
        {
            return;
        }
        // The type is taken from the first matching task, so it equals the type that was searched
        // for.
        m_depositFundTypeReq = result[0].activityType;

        int totalAward = 0;
        for (int i = 0; i < result.Count; i++)
        {
            OpenActivityTaskElement elem = GetOpenActiElement(m_S4ElementList, m_accessor.m_S4TableEx, i);

            elem.RefreshStyle4(result[i]);

            if (!elem.mTrans.gameObject.activeSelf)
            {
                GUIHelper.ShowActive(elem.mTrans, true);
            }

            if (result[i].packageOfGift != null)
            {
                for (int j = 0; j < result[i].packageOfGift.Length; j++)
                {
                    if (result[i].packageOfGift[j] != null)
                    {
                        totalAward += result[i].packageOfGift[j].Count;
                    }
                }
            }
            UIEventListener.Get(elem.mTrans.gameObject).onClick = TaskElementOnClick;
        }

        // Rows beyond this tier's task count are hidden for later reuse.
        for (int i = result.Count; i < m_S4ElementList.Count; i++)
        {
            GUIHelper.ShowActive(m_S4ElementList[i].mTrans, false);
        }

        m_accessor.m_S4TableEx.GetComponent<UIScrollView>().ResetPosition();

        // Label 0 shows the total, and label 2 shows the tier's deposit amount (completionA of the
        // first task) with the total. SetS4PopupListActive decides which of these labels is
        // visible.
        UIVisitor uiv = m_accessor.m_STrans[3].GetComponent<UIVisitor>();
        uiv.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050608), totalAward);
        uiv.labels[2].text = string.Format(GUIHelper.ParseStringTable(1050609), result[0].completionA, totalAward);

        if(Logger.ms_bEnabled)Logger.Log("===============SetS4Data " + type.ToString());
    }

    /// <summary>
    /// All S4 tasks of the given type, or null when no task list has been stored yet.
    /// </summary>
    List<OpenActivityTask> GetFoundDataByType(OperateActionTaskType type)
    {
        if (m_S4TaskList == null)
        {
            return null;
        }
        return m_S4TaskList.FindAll(x => x.activityType == type);
    }

    /// <summary>
    /// Maps the popup's text back to a tier type. Values not in the dictionary are ignored.
    /// </summary>
    void OnS4PopupListChange()
    {
        if (m_S4PopupDic.ContainsKey(m_accessor.m_S4PopupList.value))
        {
            SelectFoundType(m_S4PopupDic[m_accessor.m_S4PopupList.value]);
        }
    }

    /// <summary>
    /// Deposits into the selected tier when the player's blue crystal is at least the tier's
    /// completionA. Otherwise it shows a confirm box whose OK path stores the tier type as the jump
    /// type, hides the UI and opens the pay screen.
    /// </summary>
    void S4PutInBtnOnClick(GameObject go)
    {
        List<OpenActivityTask> result = GetFoundDataByType(m_depositFundTypeReq);
        if (result == null)
        {
            return;
        }

        if (MyPlayerInfo.Instance().MyAssetProperty.blue_crystal >= result[0].completionA)
        {
            GUIGlobalEventHandler.Instance().DepositFundReq((int)m_depositFundTypeReq);
        }
        else
        {
            Helper.ShowOpMsgWithOkAndCancel(69108, null, () =>
                {
                    GameInfo.Instance().OpenActivityLastJumpType = (int)result[0].activityType;
                    OpenActivityTaskElement.HideUIAndJump();
                    GamePayManager.Instance().ShowPayUI();
                });
            // Runs right after the confirm box is created, on the shared message box instance.
            ComponentSingleton<MSGBoxUI>.Ins.SetRechargeState();
        }
    }

    /// <summary>
    /// Passing true shows the popup, the deposit button and labels 0 and 1. Passing false hides
    /// them and shows label 2 instead. The two groups are always opposite.
    /// </summary>
    void SetS4PopupListActive(bool enable)
    {
        UIVisitor uiv = m_accessor.m_STrans[3].GetComponent<UIVisitor>();
        GUIHelper.ShowActive(S4DepositedBtn.transform, enable);
        GUIHelper.ShowActive(m_accessor.m_S4PopupList.transform, enable);
        uiv.labels[0].enabled = enable;
        uiv.labels[1].enabled = enable;
        uiv.labels[2].enabled = !enable;
    }

    /// <summary>
    /// Fills the S5 panel: the time range from the first task, using the string-table pattern for
    /// every locale, then one reused row per task, with extra rows hidden. The list must not be
    /// empty, because the first task is read directly.
    /// </summary>
    void SetS5Data(List<OpenActivityTask> taskList)
    {   
        UIVisitor vi = m_accessor.m_STrans[4].GetComponent<UIVisitor>();
        vi.labels[0].text = string.Format("{0}-{1}", FormatDataYYYYMDH(taskList[0].startTime), FormatDataYYYYMDH(taskList[0].endTime));

        if (Logger.ms_bEnabled)Logger.Log("===============SetS5Data " + taskList[0].activityType);

        for (int i = 0; i < taskList.Count; i++)
        {
            OpenActivityTaskElement elem = GetOpenActiElement(m_S5ElementList, m_accessor.m_S5TableEx, i);

            if (!elem.mTrans.gameObject.activeSelf)
            {
                GUIHelper.ShowActive(elem.mTrans, true);
            }

            // The row's position is passed along with the task.
            elem.RefreshStyle5(taskList[i], i);
        }

        for (int i = taskList.Count; i < m_S5ElementList.Count; i++)
        {
            GUIHelper.ShowActive(m_S5ElementList[i].mTrans, false);
        }
    }

    /// <summary>
    /// Tag ID of the month-card activity, set in SetS6Data.
    /// </summary>
    private int m_monthTagID;

    /// <summary>
    /// Shows the first gift of the first month-card task, with its level, count, press tip and
    /// halo. It then draws the card state. If that gift or its config is missing, the method
    /// returns before the tag ID is stored and before the card state is redrawn.
    /// </summary>
    void SetS6Data(List<OpenActivityTask> taskList)
    {
        UIItem it = taskList[0].packageOfGift[0];
        if (it == null || it.Cfg == null)
        {
            return;
        }
        
        GUIHelper.FormatEquipView(m_accessor.m_S6RewardItemVi.sprites[0], it.Cfg, m_accessor.m_S6RewardItemVi.sprites[1],true);
        m_accessor.m_S6RewardItemVi.labels[0].text = FormatEquipLevl(it);
        m_accessor.m_S6RewardItemVi.labels[1].text = it.Count.ToString();
        PressShowItemInfo.Get(m_accessor.m_S6RewardItemVi.mTrans.gameObject, m_accessor.m_S6ShowRoot, it.Cfg, m_accessor.m_S6RewardItemVi.mTrans.GetComponent<BoxCollider>());
        GUIHelper.SetItemHaloState(it, m_accessor.m_S6RewardItemVi.mTrans);

        m_monthTagID = taskList[0].tag.activityTagID;

        SetMonthCardFromPayManger();

        if(Logger.ms_bEnabled)   Logger.Log("===============SetS6Data");
    }

    /// <summary>
    /// Draws the month-card panel from GamePayManager. With a card, the cost is hidden, the
    /// remaining days are shown, and label 1 and the button text depend on whether today's reward
    /// was picked. Without a card, the crystal cost is shown when MONTH_CARD_OPENBAY_BLUE equals 1,
    /// filled from MONTH_CARD_BLUE_COST.
    /// </summary>
    void SetMonthCardFromPayManger()
    {
        UIVisitor vi = m_accessor.m_STrans[5].GetComponent<UIVisitor>();
        if (GamePayManager.Instance().haveMonthCard)
        {
            GUIHelper.ShowActive(m_accessor.m_s6BlueCost.transform, false);
            // The font size and position of label 2 are set in both branches, because one label is
            // reused for both states.
            vi.labels[2].fontSize = 24;
            vi.labels[2].transform.localPosition = new Vector3(0, -2, 0);
            TimeSpan ts = Helper.EndTimeToTimeSpan(GamePayManager.Instance().monthCardEndTime);
            vi.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050610), GUIHelper.FormatDayTimeSpanInt(ts));
            if (GamePayManager.Instance().monthCardPickFlag)
            {
                OpenActivityTaskElement.SetBtnBlack(false, vi.buttons[0]);
                vi.labels[1].enabled = false;
                vi.labels[2].text = GUIHelper.ParseStringTable(1050611);
            }
            else
            {
                vi.labels[1].enabled = true;
                vi.labels[2].text = GUIHelper.ParseStringTable(1050376);
            }
        }
        else
        {
            WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MONTH_CARD_OPENBAY_BLUE);
            if (cfg != null)
            {
                if (cfg.parValue == 1)
                {
                    GUIHelper.ShowActive(m_accessor.m_s6BlueCost.transform, true);
                }
                else
                {
                    GUIHelper.ShowActive(m_accessor.m_s6BlueCost.transform, false);
                }
            }

            // Label 2's font size is set to 24 here and then to 22 below. The later value is the
            // one that stays.
            vi.labels[2].fontSize = 24;
            vi.labels[2].transform.localPosition = new Vector3(0, 7, 0);
            vi.labels[0].text = GUIHelper.ParseStringTable(1050612);
            vi.labels[1].enabled = false;
            vi.labels[2].text = GUIHelper.ParseStringTable(1050613);
            vi.labels[2].fontSize = 22;

            cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MONTH_CARD_BLUE_COST);
            if (cfg != null)
            {
                m_accessor.m_s6BlueCost.text = cfg.parValue.ToString();
            }
        }
    }

    /// <summary>
    /// With a card, it claims the daily reward and plays the reward sound. Without one, a
    /// MONTH_CARD_OPENBAY_BLUE value of 1 means buying with blue crystal if the player has at least
    /// MONTH_CARD_BLUE_COST. Otherwise a charge prompt is shown, jump type 16 is stored and the UI
    /// is hidden. Any other value opens the pay screen. If either config is missing, nothing
    /// happens.
    /// </summary>
    void S6BuyBtnOnClick(GameObject go)
    {
        if (GamePayManager.Instance().haveMonthCard)
        {
            GamePayManager.Instance().PickMonthCardReward();

            GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
        }
        else
        {
            WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MONTH_CARD_OPENBAY_BLUE);
            if (cfg != null)
            {
                if (cfg.parValue == 1)
                {
                    cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.MONTH_CARD_BLUE_COST);

                    if (cfg != null )
                    {
                        if (MyPlayerInfo.Instance().MyAssetProperty.blue_crystal>= cfg.parValue)
                        {
                            CGBuyMonthCardReq req = new CGBuyMonthCardReq();
                            NetworkProxy.SendMsg(req);
                        }
                        else
                        {
                            Helper.ShowOpMsgWithOkAndCancel(1000001, AutoBuyManager.Instance().OnGotoCharge, null);
                            AutoBuyManager.Instance().CostTip(cfg.parValue, 0, cfg.parValue);
               
                            GameInfo.Instance().OpenActivityLastJumpType = 16;
                            OpenActivityTaskElement.HideUIAndJump();
                        }
                       
                    }
                }
                else 
                {
                    GamePayManager.Instance().ShowPayUI();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Fills the recharge-point panel. It starts a countdown to the activity end with the current
    /// points as prefix, and lists each interval whose maxRechargeNum is non-zero. It sets the
    /// button from CheckCanRecharge and redraws one row per task.
    /// </summary>
    void SetS9Data(List<OpenActivityTask> taskList)
    {
        UIVisitor vi = m_accessor.m_STrans[7].GetComponent<UIVisitor>();
        string taskDes = string.Empty;
        if (OpenActivityManager.Instance().rechargePointActivityInfo != null)
        {
            string currentPoint = string.Format(GUIHelper.ParseStringTable(1050974), OpenActivityManager.Instance().rechargePointMyPoint);
            var timeCountDown = TimeCoolDown.Begin(vi.labels[0], Helper.EndTimeToTimeSpanSeconds(OpenActivityManager.Instance().rechargePointActivityInfo.activityEndTime));
            timeCountDown.mTimeType = TimeCoolDown.TimeType.FromateTimeSpan_DH_HM_MS_zh;
            timeCountDown.coolTimePrefix = currentPoint;
            timeCountDown.postfix = GUIHelper.ParseStringTable(1050975);

            // Lines are joined with "\n" only when the next interval has a non-zero max. For
            // example, intervals with max 100, 200 and 0 give "A\nB" with no trailing newline.
            for (int i = 0; i < OpenActivityManager.Instance().rechargePointActivityInfo.intervalList.Length; i++)
            {
                RechargePointInterval interval = OpenActivityManager.Instance().rechargePointActivityInfo.intervalList[i];
                if (interval.maxRechargeNum == 0)
                {
                    continue;
                }
                string intervalDes = string.Format(GUIHelper.ParseStringTable(1050976),
                    interval.minRechargeNum, interval.maxRechargeNum, interval.getPointNum);

                // Ensures that index i + 1 exists before the next interval is read.
                if (i + 1 <= OpenActivityManager.Instance().rechargePointActivityInfo.intervalList.Length - 1)
                {
                    RechargePointInterval old = OpenActivityManager.Instance().rechargePointActivityInfo.intervalList[i + 1];
                    if (old.maxRechargeNum != 0)
                    {
                        intervalDes += "\n";
                    }
                }
                taskDes += intervalDes;
            }
        }
        

        // The button text and SetBtnBlack state both follow CheckCanRecharge.
        if (OpenActivityManager.Instance().CheckCanRecharge())
        {
            vi.labels[2].text = GUIHelper.ParseStringTable(1050977);
            OpenActivityTaskElement.SetBtnBlack(true, vi.buttons[0]);
        }
        else
        {
            vi.labels[2].text = GUIHelper.ParseStringTable(1050978);
            OpenActivityTaskElement.SetBtnBlack(false, vi.buttons[0]);
        }
        vi.labels[1].text = taskDes;

        // Rows are reused through the S9 pool, and rows past the task count are hidden below.
        for (int i = 0; i < taskList.Count; i++)
        {
            OpenActivityTaskElement elem = GetOpenActiElement(m_S9ElementList, m_accessor.m_S9TableEx, i);
            
            if (!elem.mTrans.gameObject.activeSelf)
            {
                GUIHelper.ShowActive(elem.mTrans, true);
            }

            elem.RefreshStyle9(taskList[i],i);
        }

        for (int i = taskList.Count; i < m_S9ElementList.Count; i++)
        {
            GUIHelper.ShowActive(m_S9ElementList[i].mTrans, false);
        }
    }

    /// <summary>
    /// Hides the UI through OpenActivityTaskElement and opens the pay screen.
    /// </summary>
    void S9RechargeBtnOnClick(GameObject go)
    {
        OpenActivityTaskElement.HideUIAndJump();
        GamePayManager.Instance().ShowPayUI();
    }
    #endregion

    #region 静态工具函数
    /// <summary>
    /// Returns "+N" for equipment with a positive level, for example "+3" for level 3. It returns
    /// an empty string for non-equipment, for level 0 or below, and for null.
    /// </summary>
    public static string FormatEquipLevl(UIItem item)
    {
        if (item == null || item.Level <= 0)
        {
            return string.Empty;
        }
        if (item.isEquip())
        {
            return "+" + item.Level;
        }
        return string.Empty;
    }

    /// <summary>
    /// Finds a registered row by its Index and returns its tag data, or null when no row has been
    /// registered under that index.
    /// </summary>
    OpenActivityTag GetActivityTag(int btnIndex)
    {
        OpenActivityVisitor ov = m_leftTagsBtnVisitorList.Find(x => x.Index == btnIndex);
        if (ov != null)
        {
            return ov.m_tagData;
        }
        return null;
    }

    public static string FormatDataYYYYMDH(DateTime date)
    {
        // The date pattern is read from the string table, so it can differ per language.
        return date.ToString(GUIHelper.ParseStringTable(1050614));
    }

    public static string ForMatDataHYYYYMD(DateTime date)
    {
        return date.ToString("H:mm yyyy/M/d") ;
    }
    #endregion

    #region 按钮事件

    /// <summary>
    /// Hides the window, reopens the main UI, refreshes the main UI's activity red point, and then
    /// tells OpenActivityManager that the window was exited.
    /// </summary>
    void CloseBtnOnClick()
    {
        Hide();
        GUIHelper.OpenAndRefreshMainUI();
        OpenActivityManager.Instance().RefreshActivityMainUIRedPoint();
        OpenActivityManager.Instance().OnExit();
    }

    #endregion

    #region 红包相关
    /// <summary>
    /// Last red-envelope reply. Several methods read element 0's tag, so they need at least one
    /// envelope.
    /// </summary>
    List<RedEnvelopeTask> m_redEnvelopeList = new List<RedEnvelopeTask>();
    /// <summary>
    /// The selected envelope. Clicking the envelope that is already selected does nothing.
    /// </summary>
    E_RED_ENVELOPE_TYPE m_lastClickedRedType = E_RED_ENVELOPE_TYPE.RED;

    /// <summary>
    /// Duration in seconds for both the envelope tweens and the wait before depths and colliders
    /// are swapped.
    /// </summary>
    float m_envelopeMovingTime = 0.3f;
    Vector3 m_leftEnvelopePos;
    Vector3 m_rightEnvelopePos;

    /// <summary>
    /// Stores the envelope list and fills each envelope's labels. The saved envelope shows its
    /// remaining days (for example, 7 config days minus 2 already received gives 5), and the other
    /// shows a fixed text. It then sets the time range from the first envelope and switches to the
    /// envelope panel.
    /// </summary>
    void GetRedEnvelopeTaskResHandler(List<RedEnvelopeTask> redList)
    {
        m_redEnvelopeList.Clear();
        m_redEnvelopeList.AddRange(redList);

        // Computed after m_redEnvelopeList is filled, because it reads that list's first element.
        E_RED_ENVELOPE_TYPE saveType = GetEnvelopeSaveType();
        for (int i = 0; i < redList.Count; i++)
        {
            UIVisitor visitor = null;

            if (redList[i].cfg.RedEnvelope_ID == E_RED_ENVELOPE_TYPE.RED)
            {
                visitor = m_accessor.m_S8_red_envelope.GetComponent<UIVisitor>();
            }
            else if (redList[i].cfg.RedEnvelope_ID == E_RED_ENVELOPE_TYPE.GOLDEN)
            {
                visitor = m_accessor.m_S8_golden_envelope.GetComponent<UIVisitor>();
            }

            if (saveType == redList[i].cfg.RedEnvelope_ID)
            {
                visitor.labels[2].text = string.Format(GUIHelper.ParseStringTable(1050615),
                    ActivityRedEnvelopeConfigManager.Instance().GetRemainDays(redList[i].cfg.RedEnvelope_ID) - redList[i].alreadyRcvDays);
            }
            else
            {
                visitor.labels[2].text = GUIHelper.ParseStringTable(1050616);
            }

            // The label gets the currency icon from GetCrystalIcon and the reward amount.
            visitor.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050617) , GetCrystalIcon(redList[i].cfg.Rewards_ID) , redList[i].cfg.Rewards_Num);
            // The label gets the config's day count and the sum of Rewards_Num over all configs of
            // that envelope type.
            visitor.labels[1].text = string.Format(GUIHelper.ParseStringTable(1050618) , ActivityRedEnvelopeConfigManager.Instance().GetRemainDays(redList[i].cfg.RedEnvelope_ID),
                                                                                         RedEnvelopeTotalAwardNum(redList[i].cfg.RedEnvelope_ID));
            visitor.labels[3].text = redList[i].cfg.RedEnvelope_Name;
        }

        switch (LocalizationRectiflerBase.CurLocaliztionType)
        {
            case E_LocalizationType.Vietnamese:
                m_accessor.m_S8Time.text = string.Format("{0}-{1}", ForMatDataHYYYYMD(redList[0].startTime), ForMatDataHYYYYMD(redList[0].endTime));
                break;
            default:
                m_accessor.m_S8Time.text = string.Format("{0}-{1}", FormatDataYYYYMDH(redList[0].startTime), FormatDataYYYYMDH(redList[0].endTime));
                break;
        }

        InitEnvelope();
    }

    /// <summary>
    /// Sends the request again; the answer comes back through GetRedEnvelopeTaskResHandler.
    /// </summary>
    void RefreshRedEnvelopeTaskHandler(int tagID)
    {
        GUIGlobalEventHandler.Instance().GetRedEnvelopeTaskReq(tagID);
    }

    /// <summary>
    /// Sets the put-in button for an envelope type. If that type is the saved one, the status picks
    /// the claim or already-claimed text (any other status leaves the label unchanged). If nothing
    /// is saved, the button shows either the expired text or the deposit requirement. If a
    /// different type is saved, the button is disabled with another text.
    /// </summary>
    void SetRedEnvelopePutInBtnLabel(E_RED_ENVELOPE_TYPE type)
    {
        int tagID = m_redEnvelopeList[0].tag.activityTagID;
        E_RED_ENVELOPE_TYPE saveType = GetEnvelopeSaveType();
        if (saveType == type)
        {
            E_RED_ENVELOPE_STATUS status = OpenActivityManager.Instance().GetRedEnvelopeSatus(tagID);
            if (status == E_RED_ENVELOPE_STATUS.CAN_AWARD)
            {
                m_accessor.m_S8_lblBtn.text = GUIHelper.ParseStringTable(1050320);
                GUIHelper.SetButtonBlack(true, m_accessor.m_S8_putInBtn);
            }
            else if (status == E_RED_ENVELOPE_STATUS.ALREADY_AWARDED)
            {
                m_accessor.m_S8_lblBtn.text = GUIHelper.ParseStringTable(1050619);
                GUIHelper.SetButtonBlack(false, m_accessor.m_S8_putInBtn);
            }
        }
        else if (saveType == E_RED_ENVELOPE_TYPE.NONE)
        {
            if (m_redEnvelopeList[0].tag.isOutOfDate)
            {
                GUIHelper.SetButtonBlack(false, m_accessor.m_S8_putInBtn);
                m_accessor.m_S8_lblBtn.text = GUIHelper.ParseStringTable(1050620);//"已过期";
            }
            else
            {
                GUIHelper.SetButtonBlack(true, m_accessor.m_S8_putInBtn);
                for (int i = 0; i < m_redEnvelopeList.Count; i++)
                {
                    if (m_redEnvelopeList[i].cfg.RedEnvelope_ID == type)
                    {
                        // The requirement text has the currency icon for Condition_ID and the
                        // Condition_Num amount of the matching envelope.
                        m_accessor.m_S8_lblBtn.text = string.Format(GUIHelper.ParseStringTable(1050621),GetCrystalIcon(m_redEnvelopeList[i].cfg.Condition_ID),m_redEnvelopeList[i].cfg.Condition_Num);
                    }
                }
            }
        }
        else
        {
            m_accessor.m_S8_lblBtn.text = GUIHelper.ParseStringTable(1050622);
            GUIHelper.SetButtonBlack(false, m_accessor.m_S8_putInBtn);
        }
    }

    /// <summary>
    /// Asks OpenActivityManager which envelope type is saved for the first envelope's tag.
    /// </summary>
    E_RED_ENVELOPE_TYPE GetEnvelopeSaveType()
    {
        int tagID = m_redEnvelopeList[0].tag.activityTagID;
        E_RED_ENVELOPE_TYPE saveType = OpenActivityManager.Instance().GetRedEnvelopeTypeSave(tagID);
        return saveType;
    }

    /// <summary>
    /// Sums Rewards_Num over every config of the type; for example, 10, 20 and 30 give 60. If there
    /// is no config list, it returns 0.
    /// </summary>
    int RedEnvelopeTotalAwardNum(E_RED_ENVELOPE_TYPE type)
    {
        List<ActivityRedEnvelopeConfig> cfgList = ActivityRedEnvelopeConfigManager.Instance().GetCfgListByType(type);
        if (cfgList == null)
        {
            return 0;
        }
        int ret = 0;
        for (int i = 0; i < cfgList.Count; i++)
        {
            ret += cfgList[i].Rewards_Num;
        }

        return ret;
    }

    /// <summary>
    /// Shows the envelope panel (m_STrans[6]) with the put-in label for the current selection. If
    /// golden is saved while red is still selected, it runs the golden click so the envelopes swap
    /// places. The click handlers are assigned afterwards.
    /// </summary>
    void InitEnvelope()
    {
        m_accessor.m_defaultSmallBg.enabled = false;

        SetRedEnvelopePutInBtnLabel(m_lastClickedRedType);
        LastShowPanel = m_accessor.m_STrans[6];

        E_RED_ENVELOPE_TYPE saveType = GetEnvelopeSaveType();
        if (saveType == E_RED_ENVELOPE_TYPE.GOLDEN && m_lastClickedRedType == E_RED_ENVELOPE_TYPE.RED)
        {//已存过黄金瞳，且上一次记录点击为红包时，点击以后让金红包到左侧，红包到右侧
            GoldenEnvelopeOnClick(null);
        }

        UIEventListener.Get(m_accessor.m_S8_golden_envelope).onClick = GoldenEnvelopeOnClick;
        UIEventListener.Get(m_accessor.m_S8_red_envelope).onClick = RedEnvelopeOnClick;
    }

    /// <summary>
    /// Returns one of two fixed escape sequences, depending on whether crystalID equals 65534. The
    /// result is used as a format argument in the envelope labels.
    /// </summary>
    string GetCrystalIcon(int crystalID)
    {   int emojCoin = 65534;
        if (crystalID == emojCoin)
        {
            return "\\ue999";
        }
        return "\\ue998";        
    }

    /// <summary>
    /// Selects the red envelope: it redraws the button label for RED, records the selection and
    /// starts the swap animation.
    /// </summary>
    void RedEnvelopeOnClick(GameObject go)
    {
        if (m_lastClickedRedType == E_RED_ENVELOPE_TYPE.RED)
        {
            return;
        }

        SetRedEnvelopePutInBtnLabel(E_RED_ENVELOPE_TYPE.RED);
        m_lastClickedRedType = E_RED_ENVELOPE_TYPE.RED;
        StartCoroutine(EnvelopeFromLeftToRight());
    }

    /// <summary>
    /// Mirror of RedEnvelopeOnClick for the golden envelope.
    /// </summary>
    void GoldenEnvelopeOnClick(GameObject go)
    {
        if (m_lastClickedRedType == E_RED_ENVELOPE_TYPE.GOLDEN)
        {
            return;
        }

        SetRedEnvelopePutInBtnLabel(E_RED_ENVELOPE_TYPE.GOLDEN);
        m_lastClickedRedType = E_RED_ENVELOPE_TYPE.GOLDEN;
        StartCoroutine(EnvelopeFromLeftToRight());
    }

    /// <summary>
    /// Acts on the selected envelope's task. A finished task requests the reward. Otherwise, if
    /// blue crystal is at least Condition_Num, it requests saving the envelope. Failing both, it
    /// shows an OK/Cancel box whose cancel delegate opens the pay screen. Nothing happens if no
    /// task matches the selection.
    /// </summary>
    void btnPutInOnClick(GameObject go)
    {
        E_RED_ENVELOPE_TYPE clickedType = m_lastClickedRedType;
        RedEnvelopeTask taskData = m_redEnvelopeList.Find(x => x.cfg.RedEnvelope_ID == m_lastClickedRedType);
        if (taskData != null)
        {
            if (taskData.status == OperateActionTaskStatusType.OperateActionTaskStatus_Finish)
            {
                GUIGlobalEventHandler.Instance().GetRedEnvelopeRewardReq(taskData.cfg.activityTagID, clickedType);
            }
            else if (MyPlayerInfo.Instance().MyAssetProperty.blue_crystal>= taskData.cfg.Condition_Num)
            {
                GUIGlobalEventHandler.Instance().SaveRedEnvelopeReq(taskData.cfg.activityTagID, clickedType);
            }
            else
            {
                string msg = GUIHelper.ParseStringTable(1030101);
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, msg);
                ComponentSingleton<MSGBoxUI>.Ins.SetRechargeState();
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = () =>
                {
                    GamePayManager.Instance().ShowPayUI();
                };
            }
        }
    }

    /// <summary>
    /// Waits one frame, then moves the selected envelope to the slot the red envelope started in
    /// and fades its sprite 0 to 0. The other envelope moves to the golden starting slot and fades
    /// its sprite 0 to 1. After the tween time, the two panel depths and collider centers are
    /// exchanged.
    /// </summary>
    IEnumerator EnvelopeFromLeftToRight()
    {
        yield return null;
        UIVisitor leftGo = null;
        UIVisitor rightGo = null;
        UIPanel leftPanel = null;
        UIPanel rightPanel = null;
        BoxCollider leftCollider = null;
        BoxCollider rightCollider = null;

        if (m_lastClickedRedType == E_RED_ENVELOPE_TYPE.GOLDEN)
        {
            leftGo = m_accessor.m_S8_golden_envelope.GetComponent<UIVisitor>();
            rightGo = m_accessor.m_S8_red_envelope.GetComponent<UIVisitor>();
        }
        else
        {
            leftGo = m_accessor.m_S8_red_envelope.GetComponent<UIVisitor>();
            rightGo = m_accessor.m_S8_golden_envelope.GetComponent<UIVisitor>();
        }

        leftPanel = leftGo.GetComponent<UIPanel>();
        rightPanel = rightGo.GetComponent<UIPanel>();
        leftCollider = leftGo.GetComponent<BoxCollider>();
        rightCollider = rightGo.GetComponent<BoxCollider>();
        
        TweenPosition.Begin(leftGo.gameObject, m_envelopeMovingTime, m_rightEnvelopePos);
        TweenPosition.Begin(rightGo.gameObject, m_envelopeMovingTime, m_leftEnvelopePos);

        TweenAlpha.Begin(leftGo.sprites[0].gameObject, m_envelopeMovingTime, 0);
        TweenAlpha.Begin(rightGo.sprites[0].gameObject, m_envelopeMovingTime, 1); 
        yield return new WaitForSeconds(m_envelopeMovingTime);

        // Depths are exchanged after the move, so the envelopes change drawing order once they
        // reach their new places.
        int panelDepth = leftPanel.depth;
        leftPanel.depth = rightPanel.depth;
        rightPanel.depth = panelDepth;

        // The collider centers are exchanged the same way, together with the depths.
        Vector3 colliderCenter = leftCollider.center;
        leftCollider.center = rightCollider.center;
        rightCollider.center = colliderCenter;
    }

    #endregion

    //process
    void InitMenuProcPlus()
    {
        // Exchange events are kept apart from the main subscription list and removed in
        // DestroyMenuProcPlus.
        GUIGlobalEvent.Instance().OnRefreshConvertDataDeleaget += RefreshConvertData;
        GUIGlobalEvent.Instance().OnHideConvertDataUIDeleaget += HideConvertUI;
        GUIGlobalEvent.Instance().OnExchangeScopeTimeDelegate += SetScopeTime;

    }

    void DestroyMenuProcPlus()
    {
        GUIGlobalEvent.Instance().OnRefreshConvertDataDeleaget -= RefreshConvertData;
        GUIGlobalEvent.Instance().OnHideConvertDataUIDeleaget -= HideConvertUI;
        GUIGlobalEvent.Instance().OnExchangeScopeTimeDelegate -= SetScopeTime;

        // Only the dictionaries are dropped; the groups made by CreateGo are not destroyed here.
        _cacheConvertItems = null;
        _parentGos = null;
    }

    /// <summary>
    /// Hides the "NewParent" wrapper of every exchange group created so far.
    /// </summary>
    void HideConvertUI()
    {
        if (_parentGos != null)
        {
            foreach (var pair in _parentGos)
            {
                GUIHelper.HideTransform(pair.Value.transform.parent);
            }
        }
    }

    /// <summary>
    /// Switches to the exchange panel and shows only the group whose key equals obj.activityID,
    /// hiding the rest. It then writes the year, month, day and hour of the start and end times
    /// into the range label, after converting them with StandardTimeToDateTime.
    /// </summary>
    void SetScopeTime(ExchangeItemConfigBaseInfo obj)
    {
        m_accessor.m_defaultSmallBg.enabled = false;
        LastShowPanel = m_accessor.ExchangeTs;

        if (_parentGos != null)
        {
            foreach (var pair in _parentGos)
            {
                if (pair.Key != obj.activityID && pair.Value != null)
                {
                    GUIHelper.HideTransform(pair.Value.transform.parent);
                }

                if (pair.Key == obj.activityID && pair.Value != null)
                {
                    GUIHelper.ShowTransform(pair.Value.transform.parent);
                }
            }
        }

        DateTime start = Helper.StandardTimeToDateTime((uint)obj.startTime);
        DateTime end = Helper.StandardTimeToDateTime((uint)obj.endTime);

        m_accessor.ExchangeTimeRangeLabel.text = string.Format(GUIHelper.ParseStringTable(1050623), start.Year, start.Month, start.Day, start.Hour, end.Year, end.Month, end.Day, end.Hour);
    }

    /// <summary>
    /// Exchange groups keyed by activity tag ID. Each value is the clone made by CreateGo, and
    /// visibility is toggled on its wrapper parent.
    /// </summary>
    Dictionary<ushort, GameObject> _parentGos;
    /// <summary>
    /// Exchange rows per activity tag ID, matched to data by activityId.
    /// </summary>
    Dictionary<ushort, List<OpenActivityConvertItem>> _cacheConvertItems;

    /// <summary>
    /// Builds or updates one exchange group. The group is created on first sight of the tag. For
    /// each entry, a row is matched by activityId or cloned at y = -124 * index (index 2 gives
    /// -248). The row's cost and reward slots, button state and remaining-count text are then
    /// filled in. A null list is ignored.
    /// </summary>
    void RefreshConvertData(ushort activityTagId, List<OpenActivityManager.ConvertItemDetail> data)
    {
        if (data == null)
        {
            return;
        }
        if (_parentGos == null)
        {
            _parentGos = new Dictionary<ushort, GameObject>();
        }
        if (!_parentGos.ContainsKey(activityTagId))
        {
            GameObject go = CreateGo(m_accessor.ConvertTemplateParent);
            if (go != null)
            {
                go.name = activityTagId.ToString();
                _parentGos[activityTagId] = go;
            }
        }

        GameObject parent = _parentGos[activityTagId];

        if (_cacheConvertItems == null)
        {
            _cacheConvertItems = new Dictionary<ushort, List<OpenActivityConvertItem>>();
        }

        if (!_cacheConvertItems.ContainsKey(activityTagId))
        {
            _cacheConvertItems[activityTagId] = new List<OpenActivityConvertItem>(); ;
        }
        List<OpenActivityConvertItem> cache = _cacheConvertItems[activityTagId];
        for (int i = 0; i < data.Count; i++)
        {
            OpenActivityManager.ConvertItemDetail target = data[i];
            if (target == null)
            {
                continue;
            }

            OpenActivityConvertItem mono = null;
            if (cache != null)
            {
                mono = cache.Find(x => x.activityId == target.activityId);
            }
            if (mono == null)
            {
                mono = CreateConvertItem(cache.Count, m_accessor.ConvertTemplate, parent);
                if (mono != null)
                {
                    mono.transform.name = target.activityId.ToString();
                    cache.Add(mono);
                }
            }
            // If a row cannot be created, the whole call stops, and later entries in data are left
            // undrawn.
            if (mono == null)
            {
                return;
            }
            mono.activityId = target.activityId;

            // A cost slot with data is placed at x = j * 90. A slot without data is moved to x =
            // 2000 instead of being hidden.
            for (int j = 0; j < mono.FromItems.Count; j++)
            {
                DailyMissionItemDetail detail = mono.FromItems[j];
                if (detail == null)
                {
                    continue;
                }

                if (j >= 0 && j < target.from.Count && target.from[j] != null && target.from[j].item != null)
                {
                    detail.transform.localPosition = new Vector3(j * IntervalItem, 0, 0);

                    OpenActivityManager.ConvertItemBase item = target.from[j];
                    SetItemData(detail, item, mono);
                    // Items whose id is not 65535 show owned/needed counts, and those with id
                    // 65535 show only the needed amount. In both cases the text is green when
                    // owned is at least needed, and red otherwise.
                    if (target.from[j].item.id != 65535)//填充物品名
                    {
                        detail.countLabel.text = string.Format("{0}/{1}", GUIHelper.FormatCoinStr(item.ownNum), GUIHelper.FormatCoinStr(item.needNum));
                        detail.countLabel.color = item.ownNum >= item.needNum ? Color.green : Color.red;
                    }
                    else//填充为coin
                    {
                        detail.countLabel.text = GUIHelper.FormatCoinStr(item.needNum);
                        detail.countLabel.color = item.ownNum >= item.needNum ? Color.green : Color.red;
                    }
                }
                else
                {
                    detail.transform.localPosition = new Vector3(2000, 0, 0);
                }
            }
            for (int j = 0; j < mono.ToItems.Count; j++)
            {
                DailyMissionItemDetail detail = mono.ToItems[j];
                if (detail == null)
                {
                    continue;
                }
              

                // Reward slots without data are left untouched.
                OpenActivityManager.ConvertItemBase item = j < target.to.Count ? target.to[j] : null;
                if (j >= 0 && j < target.to.Count && item != null && item.item != null)
                {
                    SetItemData(detail, item, mono);
                    detail.nameLabel.text = GUIHelper.SetQulityItemColor(item.item.name, (int)item.item.quality);
                    detail.countLabel.text = item.needNum.ToString();
                    detail.countLabel.color = Color.white;
                }
            }

            // The remaining-count text is maxCount - rcvCount out of maxCount; for example, 5 and
            // 2 give 3 of 5. It is white when the exchange can be claimed and gray otherwise.
            mono.ConvertButton.isEnabled = target.CanbeGet;
            if (target.CanbeGet)
            {
                mono.ConvertDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050591), target.maxCount - target.rcvCount, target.maxCount);
                mono.ConvertDesLabel.color = Color.white;
            }
            else
            {
                mono.ConvertDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050592), target.maxCount - target.rcvCount, target.maxCount);
                mono.ConvertDesLabel.color = Color.gray;
            }

            // The row's callback goes to ClickConvertBt, which sends the exchange request with the
            // row's activity ID.
            mono.callback = ClickConvertBt;

        }
    }
    /// <summary>
    /// Clones the template, activates the clone, and wraps it in a new "NewParent" object under the
    /// template's parent. Both get identity local transforms. The template itself is hidden on
    /// every call.
    /// </summary>
    GameObject CreateGo(GameObject template)
    {
        var clone = Instantiate(template) as GameObject;
        if (clone != null)
        {
            clone.SetActive(true);
            GameObject parent = new GameObject();
            parent.transform.parent = template.transform.parent;
            parent.name = "NewParent";

            parent.transform.localPosition = Vector3.zero;
            parent.transform.localRotation = Quaternion.identity;
            parent.transform.localScale = Vector3.one;

            clone.transform.parent = parent.transform;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localScale = Vector3.one;
        }
        GUIHelper.HideTransform(template.transform);
        return clone;
    }
    void ClickConvertBt(ushort activityId)
    {
        // Sends the exchange request for this activity ID through GUIGlobalEventHandler.
        GUIGlobalEventHandler.Instance().SetGetExchangeItem(activityId);
    }
    /// <summary>
    /// Draws an item's icon and quality frame, and registers a press-and-hold tip anchored at the
    /// row's TipRoot.
    /// </summary>
    void SetItemData(DailyMissionItemDetail dmid, OpenActivityManager.ConvertItemBase data, OpenActivityConvertItem mono)
    {
        ItemConfig it = data.item;
        GUIHelper.FormatEquipView(dmid.iconSprite, it, dmid.qualitySprite, true);
        PressShowItemInfo.Get(dmid.gameObject, mono.TipRoot, it, dmid.GetComponent<Collider>(), 5);
    }
    /// <summary>
    /// Clones the row template under oriParent, stacked 124 units down per index, and hides the
    /// original. It returns the clone's OpenActivityConvertItem, or null if the clone has none.
    /// </summary>
    public OpenActivityConvertItem CreateConvertItem(int index, GameObject ori, GameObject oriParent)
    {
        GameObject clone = Instantiate(ori) as GameObject;
        if (clone != null)
        {
            clone.SetActive(true);
            clone.transform.parent = oriParent.transform;
            clone.transform.localScale = Vector3.one;
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localPosition = new Vector3(0, -124 * index, 0);

            GUIHelper.HideTransform(ori.transform);
            OpenActivityConvertItem mono = clone.GetComponent<OpenActivityConvertItem>();
            if (mono != null)
            {
                return mono;
            }
        }
        return null;
    }
}
