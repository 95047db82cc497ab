/*
 * Drives the carnival window, whose left column of tags each request their own task list. Server
 * replies arrive through global events that InitMenuProc subscribes and DestroyMenuProc removes.
 * OnGetCarnivalLeftTags fills the tag column, refreshes each tag's red-point count and auto-clicks
 * the last in-progress tag. A click requests that tag's tasks, which OnGetCarnivalTasksByTagID
 * lays out, collecting role UIDs for a VIP request. OnRoleVipInfoRstDelegate then finds rows
 * through m_roleIDViDic. m_currentType, set by ShowWithType, picks the title and filters tag
 * replies.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarnivalUI : UILogicBase<CarnivalUI>
{
    #region Overides

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCarnival; }
    }

    /// <summary>
    /// The setter unhighlights the previous tag, then highlights the new one. Null on either side
    /// is skipped by SetLeftTagClickState. Assigning the same tag again leaves it highlighted.
    /// </summary>
    private CarnivalTagVisitor LastLeftTagClick
    {
        get { return mLastLeftTagClick; }
        set
        {
            SetLeftTagClickState(mLastLeftTagClick, false);
            mLastLeftTagClick = value;
            SetLeftTagClickState(mLastLeftTagClick, true);
        }
    }

    public CarnivalUIAccessor m_accessor;

    /// <summary>
    /// Backing field; assign through LastLeftTagClick so the highlight stays in step.
    /// </summary>
    private CarnivalTagVisitor mLastLeftTagClick;

    /// <summary>
    /// Pooled tag visitors reused by index on each tag reply; surplus entries are hidden, not
    /// destroyed.
    /// </summary>
    private List<CarnivalTagVisitor> m_leftTagViList = new List<CarnivalTagVisitor>();
    private List<CarnivalElement> m_taskEleList = new List<CarnivalElement>();
    private List<UIVisitor> m_selfAwardViList = new List<UIVisitor>();

    /// <summary>
    /// Maps role UID to its task row for the current tag's list only. It is cleared on every task
    /// reply, so VIP replies for rows from an older list find nothing. With a duplicate UID, the
    /// later row wins.
    /// </summary>
    private Dictionary<ulong,CarnivalElement> m_roleIDViDic = new Dictionary<ulong, CarnivalElement>(); 
    private CarnivalSetType m_currentType = CarnivalSetType.CarnivalSetType_1;

    /// <summary>
    /// InitMenuProc and the tag handler read m_currentType, so it is assigned before Show.
    /// </summary>
    public void ShowWithType(CarnivalSetType type)
    {
        m_currentType = type;
        Show();
    }

    /// <summary>
    /// Selected tags get the wider sprite shifted 7 units right and white text; others get width
    /// 203 and grey (128,128,128) text. For in-progress tags, sprite 2 is hidden while selected and
    /// shown otherwise. Tags not in progress keep sprite 2 as the tag handler left it.
    /// </summary>
    private void SetLeftTagClickState(CarnivalTagVisitor vi,bool bClicked)
    {
        if (vi == null) { return; }

        vi.sprites[0].spriteName = bClicked ? "cemianbiaoqian1" : "cemianbiaoqian2";
        vi.sprites[0].width = bClicked ? 225 : 203;
        vi.sprites[0].transform.localPosition = bClicked ? new Vector3(7, 0, 0) : Vector3.zero;

        vi.labels[0].color = bClicked ? Color.white : GUIHelper.MakeColor(128, 128, 128);
        vi.labels[0].transform.localPosition = bClicked ? new Vector3(2.07f, 1.76f, 0) : new Vector3(5.99f, 1.76f, 0);

        if (vi.m_tag.bGoing)
        {
            vi.sprites[2].enabled = !bClicked;
        }
    }

    protected override bool NeedModal
    {
        get { return true; }
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (this.uiCtrlObj != null)
        {
            this.m_accessor = this.uiCtrlObj.GetComponent<CarnivalUIAccessor>();
        }

        UIPanel panel = this.m_accessor.transform.GetComponent<UIPanel>();
        // Places this panel's render queue at the FightEvaluationUI start value.
        GUIHelper.SetRenderQueue(panel, GUIMenuConfig.E_RenderQueueStartAt.FightEvaluationUI);

        InitUIData();

        // Each subscription here has a matching removal in DestroyMenuProc; adding one without the
        // other leaves a handler on the global event.
        GUIGlobalEvent.Instance().OnGetCarnivalLeftTags += OnGetCarnivalLeftTags;
        GUIGlobalEvent.Instance().OnGetCarnivalTasksByTagID += OnGetCarnivalTasksByTagID;
        GUIGlobalEvent.Instance().OnRefreshCarnivalRedPointByTagID += OnRefreshCarnivalRedPointByTagID;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += OnRoleVipInfoRstDelegate;
        GUIGlobalEvent.Instance().OnRefreshCarnivalDataFromPayUI += OnRefreshCarnivalDataFromPayUI;

        // The title depends on the set type, so it is fixed at init; calling ShowWithType on an
        // open window does not retitle it.
        if (this.m_currentType == CarnivalSetType.CarnivalSetType_1)
        {
            this.m_accessor.m_lblTitle.text = GUIHelper.ParseStringTable(1050967);
        }
        else
        {
            this.m_accessor.m_lblTitle.text = GUIHelper.ParseStringTable(1050968);
        }
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();

        // Pools are cleared along with the window. m_roleIDViDic is left until the next task reply
        // clears it.
        m_taskEleList.Clear();
        m_leftTagViList.Clear();
        m_selfAwardViList.Clear();

        GUIGlobalEvent.Instance().OnGetCarnivalLeftTags -= OnGetCarnivalLeftTags;
        GUIGlobalEvent.Instance().OnGetCarnivalTasksByTagID -= OnGetCarnivalTasksByTagID;
        GUIGlobalEvent.Instance().OnRefreshCarnivalRedPointByTagID -= OnRefreshCarnivalRedPointByTagID;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= OnRoleVipInfoRstDelegate;
        GUIGlobalEvent.Instance().OnRefreshCarnivalDataFromPayUI -= OnRefreshCarnivalDataFromPayUI;
    }

    #endregion

    private void OnRefreshCarnivalDataFromPayUI()
    {
        // After the manager reloads, the current tag is clicked again to fetch fresh tasks; with
        // nothing selected, nothing is requested.
        CarnivalManager.Instance().RefreshData(() =>
            {
                if (LastLeftTagClick != null)
                {
                    LeftTagOnClick(LastLeftTagClick.gameObject);
                }
            });
    }

    private void OnGetCarnivalTasksByTagID(List<CarnivalTask> tasks)
    {
        // Null or empty replies are ignored and the previous rows stay visible.
        if (tasks == null || tasks.Count == 0) { return; }

        List<ulong> roleUIDList = new List<ulong>();
        this.m_roleIDViDic.Clear();
        // All rows are hidden first; those needed are reactivated by index below.
        for (int i = 0; i < m_taskEleList.Count; i++)
        {
            GUIHelper.ShowActive(m_taskEleList[i].transform, false);
        }
        for (int i = 0; i < tasks.Count; i++)
        {
            switch (tasks[i].type)
            {
                // Tasks of these types fill the player's own row instead of a table row and add no
                // UID to the VIP request.
                case CarnivalType.CarnivalType_Level_All:
                case CarnivalType.CarnivalType_Fight_All:
                case CarnivalType.CarnivalType_Recharge_All:
                case CarnivalType.CarnivalType_PetFighting_All:
                case CarnivalType.CarnivalType_WingLevel_All:
                case CarnivalType.CarnivalType_TotalConsume_All:
                case CarnivalType.CarnivalType_ArtifactFighting_All:
                case CarnivalType.CarnivalType_AstrologyFighting_All:
                case CarnivalType.CarnivalType_MayaFighting_All:
                case CarnivalType.CarnivalType_SupplicateFighting_All:
                case CarnivalType.CarnivalType_EquipStoneFighting_All:
                    m_accessor.m_myElement.SetData(tasks[i]);
                    break;
                default:
                    CarnivalElement e = GUIHelper.GetTableExElement<CarnivalElement>(i, m_taskEleList, m_accessor.m_taskEx);
                    e.SetData(tasks[i]);
                    var roleUID = tasks[i].roleInfo.roleUID;
                    roleUIDList.Add(roleUID);
                    // The VIP badge is reset to level 0 until the VIP reply for this UID arrives.
                    VipImage vipImg = e.vipParentTs.GetComponentInChildren<VipImage>();
                    if (vipImg)
                    {
                        vipImg.ChangeVipLevel(0, e.labels[1]);
                    }
                    if (!this.m_roleIDViDic.ContainsKey(roleUID))
                    {
                        this.m_roleIDViDic.Add(roleUID, e);
                    }
                    else
                    {
                        this.m_roleIDViDic[roleUID]= e;
                    }
                    break;
            }
            
        }
        // Asks for VIP levels of every table row's role; the answer comes back through
        // OnRoleVipInfoRstDelegate.
        VipManager.Instance().RequestPlayerVipInfo(roleUIDList.ToArray());

        // Scrolling is on only above four tasks, counting own-row tasks: 4 stays fixed, 5 scrolls.
        m_accessor.m_scrollView.enabled = tasks.Count > 4;
        GUIHelper.ShowActive(m_accessor.m_scrollBar.transform, tasks.Count > 4);

        // The header uses the first task only. An in-progress tag shows one text; otherwise the
        // end day number is formatted in, e.g. endTime.Day 12 gives 12.
        CarnivalTask task = tasks[0];
        string t = task.tag.bGoing ? GUIHelper.ParseStringTable(1050353) : string.Format(GUIHelper.ParseStringTable(1050354), task.endTime.Day);
        string str = string.Empty;
        // Only rank types change the middle sprite. Types without a case keep the previous sprite.
        // The last four cases set no text, so str stays empty.
        switch (task.type)
        {
            case CarnivalType.CarnivalType_Level_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                    m_accessor.m_spMiddle.spriteName = "dengji";
                    str = GUIHelper.ParseStringTable(1050291);
                }
                break;
            case CarnivalType.CarnivalType_WingLevel_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "cbdengji";
                    str = GUIHelper.ParseStringTable(1050349);
                }
                break;
            case CarnivalType.CarnivalType_PetFighting_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "cwzhandouli";
                    str = GUIHelper.ParseStringTable(1050348);
                }
                break;
            case CarnivalType.CarnivalType_Fight_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlasRef");
                    m_accessor.m_spMiddle.spriteName = "zhandouli";
                    str = GUIHelper.ParseStringTable(1050347);
                }
                break;
            case CarnivalType.CarnivalType_Recharge_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "chongzhishuijing";
                    str = GUIHelper.ParseStringTable(1050350);
                }
                break;
            case CarnivalType.CarnivalType_TotalConsume_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "sclanshuijing";
                    str = GUIHelper.ParseStringTable(1050338);
                }
                break;
            case CarnivalType.CarnivalType_ArtifactFighting_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "shenqizhanli";
                    str = GUIHelper.ParseStringTable(1050355);
                }
                break;
            case CarnivalType.CarnivalType_MayaFighting_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "mayazhanli";
                }
                break;
            case CarnivalType.CarnivalType_SupplicateFighting_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "qiyuanzhanli";
                }
                break;
            case CarnivalType.CarnivalType_EquipStoneFighting_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "xiangqianbaoshizhanli";
                }
                break;
            case CarnivalType.CarnivalType_AstrologyFighting_Rank:
                {
                    m_accessor.m_spMiddle.atlas = UIAtlasManager.Ins.GetAtlas("ArtFontAtlas3Ref");
                    m_accessor.m_spMiddle.spriteName = "zhanxingzhanli";
                }
                break;
        }
        // Resizes the sprite to the newly chosen image.
        m_accessor.m_spMiddle.MakePixelPerfect();

        // The own row shows the rank threshold. For wing-level ranks the number goes through
        // GetWingLevel; other types print it as is.
        m_accessor.m_myElement.labels[4].text = string.Format(GUIHelper.ParseStringTable(1050352), str, task.type == CarnivalType.CarnivalType_WingLevel_Rank ? CarnivalElement.GetWingLevel(task.inRankCondition) : task.inRankCondition.ToString());
    }

    private void OnRoleVipInfoRstDelegate(List<RoleVipLvData> vipInfoList)
    {
        // Only UIDs present in m_roleIDViDic are applied; others are skipped.
        if (vipInfoList == null) { return; }
        for (int i = 0; i < vipInfoList.Count; i++)
        {
            if (this.m_roleIDViDic.ContainsKey(vipInfoList[i].roleUID))
            {
                CarnivalElement element = this.m_roleIDViDic[vipInfoList[i].roleUID];
                Transform vipParentTs = element.vipParentTs;
                if (vipParentTs != null)
                {
                    VipImage vipImg = vipParentTs.GetComponentInChildren<VipImage>();
                    // An existing badge is updated in place. Otherwise a new one is created beside
                    // labels[1], right-pivoted with the value 75.
                    if (vipImg != null)
                    {
                        vipImg.ChangeVipLevel((uint)vipInfoList[i].vipLv, element.labels[1]);
                    }
                    else
                    {
                        VipImage.CreateVipImage(element.labels[1], vipInfoList[i].vipLv, UIWidget.Pivot.Right, 75,
                                                VipImage.Type.v);
                    }
                }
            }
        }
    }

    private void OnGetCarnivalLeftTags(List<CarnivalTag> tags, CarnivalSetType type)
    {
        // Replies for a different set type than the one shown are dropped.
        if (tags == null || m_currentType != type) { return; }

        int tagCount = 0;
        int lastClickTagIndex = 0;
        for (int i = 0; i < tags.Count; i++)
        {
            var tag = tags[i];
            // Null tags are skipped but keep their index, so visitor i still matches tag i.
            if (tag == null) continue;

            CarnivalTagVisitor vi = GUIHelper.GetTableExElement<CarnivalTagVisitor>(i, m_leftTagViList,
                                                                                    m_accessor.m_leftTagEx);
            vi.Index = i;
            vi.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050356), tag.dayIndex, tag.name);
            vi.sprites[2].enabled = tag.bGoing;
            vi.m_tag = tag;

            OnRefreshCarnivalRedPointByTagID(tag.tagID);
            UIEventListener.Get(vi.gameObject).onClick = LeftTagOnClick;

            // Ends as the last in-progress tag, or 0 if none: for bGoing [false, true, true,
            // false] it is 2.
            if (tag.bGoing)
            {
                lastClickTagIndex = i;
            }
            tagCount++;
        }

        // Counts only non-null tags: seven or more enable scrolling.
        m_accessor.m_leftScrollView.enabled = tagCount > 6;

        // Visitors left over from a longer earlier list are hidden.
        for (int i = tags.Count; i < m_leftTagViList.Count; i++)
        {
            if (i < m_leftTagViList.Count)
                GUIHelper.ShowActive(m_leftTagViList[i].mTrans, false);
        }

        if (lastClickTagIndex < m_leftTagViList.Count)
        {
            // Auto-selects the chosen tag, which both highlights it and requests its tasks.
            LeftTagOnClick(m_leftTagViList[lastClickTagIndex].gameObject);
        }
    }

    private void OnRefreshCarnivalRedPointByTagID(int tagID)
    {
        // Only the first visitor with this tagID is updated. A zero count clears the label and
        // hides the red sprite.
        if (m_leftTagViList == null) { return; }

        for (int i = 0; i < m_leftTagViList.Count; i++)
        {
            if (m_leftTagViList[i].m_tag.tagID == tagID)
            {
                int cnt = CarnivalManager.Instance().GetRedCntByTagID(tagID, this.m_currentType);
                m_leftTagViList[i].labels[1].text = cnt > 0 ? cnt.ToString() : string.Empty;
                m_leftTagViList[i].sprites[1].enabled = cnt > 0;
                break;
            }
        }
    }

    /// <summary>
    /// Reuses the pooled element at i, reactivating it if hidden. Otherwise it adds a table row and
    /// appends it. The appended element lands at index Count, which equals i only when i == Count.
    /// </summary>
    public static T GetElement<T>(int i, List<T> list, UITableEX tableEx) where T : Component
    {
        T t;
        if (list.Count > i)
        {
            t = list[i];
            if (!t.gameObject.activeSelf)
            {
                GUIHelper.ShowActive(t.transform, true);
            }
        }
        else
        {
            t = tableEx.Add(string.Empty, true, false).GetComponent<T>();
            list.Add(t);
        }

        return t;
    }

    private void LeftTagOnClick(GameObject go)
    {
        // Objects without a tag visitor are ignored.
        CarnivalTagVisitor vi = go.GetComponent<CarnivalTagVisitor>();

        if (vi != null )
        {
            // The request uses the tag and the current set type; the reply arrives via
            // OnGetCarnivalTasksByTagID.
            GUIGlobalEventHandler.Instance().GetCarnivalTasksByID(vi.m_tag.tagID,m_currentType);
            LastLeftTagClick = vi;
        }
    }

    private void InitUIData()
    {
    }

    private void CloseBtnOnClick()
    {
        Hide(true);

        // After hiding, broadcasts whether red points remain for this set type.
        GUIGlobalEvent.Instance().CarnivalRedPoint(CarnivalManager.Instance().hasRedPoint(m_currentType), m_currentType);
    }
}
