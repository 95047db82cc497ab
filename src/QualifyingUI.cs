/*
 * Runs the qualifying screen. Button handlers send requests through GUIGlobalEventHandler, and
 * refresh handlers are subscribed on GUIGlobalEvent in InitMenuProc and removed in
 * DestroyMenuProc. Reply data is kept in m_challengePlayers and m_rankPlayers, so a tap on a row
 * can map its UIVisitor.Index back to the player it shows. ShowPage switches the rank, record and
 * role-view panes so at most one is visible, and drops the role model whenever the role view is
 * left. Viewing a rank row asks for that player's equipment. The reply fills the role pane and
 * requests a model, which arrives through OnCreateRoleModle and is placed under the model root.
 */
using UnityEngine;
using System;

/// <summary>
/// The qualifying (ranked duel) screen: the role's rank, challenges left and the wait before the
/// next, the prayer's blessing and the daily rank reward; three rivals to challenge; the rank list
/// (a row's role view and worship) and the records pages. Its buttons raise the qualifying
/// requests of GUIGlobalEventHandler, and it shows the refreshes the city sends from the replies.
/// </summary>
public class QualifyingUI : UILogicBase<QualifyingUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuQualifying; }
    }

    public QualifyingAccessor m_accessor;

    /// <summary>
    /// These start empty so the tap handlers' index checks reject taps made before the first
    /// refresh.
    /// </summary>
    private QualifyChallengePlayer[] m_challengePlayers = new QualifyChallengePlayer[0];
    private QualifyRankPlayer[] m_rankPlayers = new QualifyRankPlayer[0];
    /// <summary>
    /// The role model is owned here. It is destroyed when the role page is left, when a new model
    /// replaces it, and when the menu is destroyed.
    /// </summary>
    private GameObject m_roleModel;

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<QualifyingAccessor>();
        }
        // The screen opens with only the rivals showing.
        ShowPage(null);
        // Shows the locally known honor until HandleRefreshHonor supplies a new value.
        m_accessor.m_lblHonor.text = MyPlayerInfo.Instance().MyAssetProperty.honor.ToString();
        GUIHelper.RegisterHelpButton(m_accessor.m_helpButton, HelpUI.HelpMenuType.Qualifying, MsgType.QUALIFYING_DEFAULT_CHALLENGE_NUM, -10);
        GUIGlobalEvent.Instance().OnRefreshQualifyChallengePlayers += HandleRefreshChallengePlayers;
        GUIGlobalEvent.Instance().OnRefreshQualifyAwardLeftTime += HandleRefreshAwardLeftTime;
        GUIGlobalEvent.Instance().OnRefreshQualifyPrayBuff += HandleRefreshPrayBuff;
        GUIGlobalEvent.Instance().OnRefreshQualifyMyRank += HandleRefreshMyRank;
        GUIGlobalEvent.Instance().OnRefreshQualifyRankPlayers += HandleRefreshRankPlayers;
        GUIGlobalEvent.Instance().OnRefreshQualifyRecords += HandleRefreshRecords;
        GUIGlobalEvent.Instance().OnRefreshQualifyMyInfos += HandleRefreshMyInfos;
        GUIGlobalEvent.Instance().OnRefreshQualifyHonor += HandleRefreshHonor;
        GUIGlobalEvent.Instance().OnRefreshQualifyRemainCountAndAgainTime += HandleRefreshRemainCountAndAgainTime;
        GUIGlobalEvent.Instance().OnRefreshQualifyDetail += HandleRefreshDetail;
        GUIGlobalEvent.Instance().OnRefreshQualifyPlayerEquipment += HandleRefreshPlayerEquipment;
        GUIGlobalEvent.Instance().OnActiveQualifyBtn += HandleActiveQualifyBtn;
        GUIGlobalEvent.Instance().OnCreateRoleModle += HandleCreateRoleModle;
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        DestroyRoleModel();
        GUIGlobalEvent.Instance().OnRefreshQualifyChallengePlayers -= HandleRefreshChallengePlayers;
        GUIGlobalEvent.Instance().OnRefreshQualifyAwardLeftTime -= HandleRefreshAwardLeftTime;
        GUIGlobalEvent.Instance().OnRefreshQualifyPrayBuff -= HandleRefreshPrayBuff;
        GUIGlobalEvent.Instance().OnRefreshQualifyMyRank -= HandleRefreshMyRank;
        GUIGlobalEvent.Instance().OnRefreshQualifyRankPlayers -= HandleRefreshRankPlayers;
        GUIGlobalEvent.Instance().OnRefreshQualifyRecords -= HandleRefreshRecords;
        GUIGlobalEvent.Instance().OnRefreshQualifyMyInfos -= HandleRefreshMyInfos;
        GUIGlobalEvent.Instance().OnRefreshQualifyHonor -= HandleRefreshHonor;
        GUIGlobalEvent.Instance().OnRefreshQualifyRemainCountAndAgainTime -= HandleRefreshRemainCountAndAgainTime;
        GUIGlobalEvent.Instance().OnRefreshQualifyDetail -= HandleRefreshDetail;
        GUIGlobalEvent.Instance().OnRefreshQualifyPlayerEquipment -= HandleRefreshPlayerEquipment;
        GUIGlobalEvent.Instance().OnActiveQualifyBtn -= HandleActiveQualifyBtn;
        GUIGlobalEvent.Instance().OnCreateRoleModle -= HandleCreateRoleModle;
    }

    /// <summary>
    /// One page at a time over the rivals: the rank list, the records or a role's view (null: the
    /// rivals alone).
    /// </summary>
    private void ShowPage(Transform page)
    {
        // Each pane is shown only when it is the requested page, so passing null hides all three.
        GUIHelper.ShowActive(m_accessor.m_rankRoot, page == m_accessor.m_rankRoot);
        GUIHelper.ShowActive(m_accessor.m_recordRoot, page == m_accessor.m_recordRoot);
        GUIHelper.ShowActive(m_accessor.m_roleRoot, page == m_accessor.m_roleRoot);
        GUIHelper.ShowActive(m_accessor.m_lblRoleName.transform, page == m_accessor.m_roleRoot);
        GUIHelper.ShowActive(m_accessor.m_lblRoleRank.transform, page == m_accessor.m_roleRoot);
        GUIHelper.ShowActive(m_accessor.m_lblRoleForce.transform, page == m_accessor.m_roleRoot);
        // Rank rows are shown only on the rank page, one per stored rank player. Rows beyond that
        // count are hidden.
        ShowRows(m_accessor.m_rankPlayers, page == m_accessor.m_rankRoot ? m_rankPlayers.Length : 0);
        // Record rows are hidden on every other page. On the record page, HandleRefreshRecords
        // sets the visible count right after this call.
        if (page != m_accessor.m_recordRoot)
        {
            ShowRows(m_accessor.m_records, 0);
        }
        for (int i = 0; i < m_accessor.m_roleEquips.Length; i++)
        {
            // An equipment slot shows only on the role page and only when its label has text.
            // HandleRefreshPlayerEquipment fills the labels before it calls ShowPage, so empty
            // slots stay hidden.
            GUIHelper.ShowActive(m_accessor.m_roleEquips[i].transform, page == m_accessor.m_roleRoot && m_accessor.m_roleEquips[i].labels[0].text != string.Empty);
        }
        // Leaving the role view destroys its model, so it does not linger behind the other panes.
        if (page != m_accessor.m_roleRoot)
        {
            DestroyRoleModel();
        }
    }

    private static void ShowRows(UIVisitor[] rows, int count)
    {
        // Shows the first count rows and hides the rest. A count of 0 hides them all, and a count
        // above the row total shows them all.
        for (int i = 0; i < rows.Length; i++)
        {
            GUIHelper.ShowActive(rows[i].transform, i < count);
        }
    }

    private void HandleRefreshMyRank(int rank)
    {
        m_accessor.m_lblMyRank.text = rank.ToString();
    }

    private void HandleRefreshMyInfos(E_JOB_TYPE job, int force, string name, uint worshiptimes)
    {
        m_accessor.m_lblMyName.text = name + " " + GUIHelper.GetJobStr(job);
        m_accessor.m_lblMyForce.text = force.ToString();
        m_accessor.m_lblWorship.text = worshiptimes.ToString();
    }

    private void HandleRefreshHonor(int honor)
    {
        m_accessor.m_lblHonor.text = honor.ToString();
    }

    /// <summary>
    /// The challenges left of the day's count; the wait before the next counts down and, at its
    /// end, asks the city for the counts again.
    /// </summary>
    private void HandleRefreshRemainCountAndAgainTime(int curRemain, int allCount, uint againTime, int revertCost, int buyCountCost)
    {
        // For example, 3 left of 5 reads "3/5".
        m_accessor.m_lblRemainCount.text = string.Format("{0}/{1}", curRemain, allCount);
        // A positive wait starts a countdown on the label, and when it finishes the city is asked
        // to refresh the counts. A zero wait just shows "0".
        if (againTime > 0)
        {
            TimeCoolDown tc = TimeCoolDown.Begin(m_accessor.m_lblAgainTime, againTime);
            tc.OnFinish = delegate()
            {
                GUIGlobalEventHandler.Instance().QualifyActiveAddButton();
            };
        }
        else
        {
            m_accessor.m_lblAgainTime.text = "0";
        }
    }

    private void HandleRefreshPrayBuff(QualifyPrayStatus type, uint cost, uint leftTime, uint buffId)
    {
        // While praying, the label shows the buff description and the time left, and an unknown
        // buff id gives an empty description. In any other status it shows the prayer cost.
        if (type == QualifyPrayStatus.Praying)
        {
            BuffConfig buffCfg = BuffConfigManager.Instance().GetBuffConfig((int)buffId);
            m_accessor.m_lblPrayBuff.text = GUIHelper.ParseStringTable(1016014, buffCfg != null ? buffCfg.m_strDesc : string.Empty, leftTime);
        }
        else
        {
            m_accessor.m_lblPrayBuff.text = GUIHelper.ParseStringTable(1016015, cost);
        }
    }

    private void HandleRefreshAwardLeftTime(uint leftTime)
    {
        // leftTime is in seconds, so 3725 becomes a TimeSpan of 1 hour, 2 minutes and 5 seconds
        // before it is formatted. A value of 0 shows a different string.
        m_accessor.m_lblAwardTime.text = leftTime > 0 ? GUIHelper.ParseStringTable(1016016, GUIHelper.FormatTimeSpanHMS(TimeSpan.FromSeconds(leftTime))) : GUIHelper.ParseStringTable(1016017);
    }

    private void HandleRefreshDetail(int coin, int honor, int nextCoin, int nextHonor, string nextDes)
    {
        // The next-tier description is appended after a space only when it is not null.
        m_accessor.m_lblReward.text = GUIHelper.ParseStringTable(1016018, coin, honor) + (nextDes != null ? " " + nextDes : string.Empty);
    }

    private void HandleRefreshChallengePlayers(QualifyChallengePlayer[] players)
    {
        m_challengePlayers = players;
        // Row visibility follows the player count. The fill loop is bounded by both lengths, so
        // players beyond the available rows are not shown.
        ShowRows(m_accessor.m_challengePlayers, players.Length);
        for (int i = 0; i < players.Length && i < m_accessor.m_challengePlayers.Length; i++)
        {
            UIVisitor vis = m_accessor.m_challengePlayers[i];
            vis.indexStr = "Rival_";
            vis.Index = i;
            vis.labels[0].text = players[i].name;
            vis.labels[1].text = players[i].rank.ToString();
            vis.labels[2].text = GUIHelper.GetJobStr(players[i].job) + " Lv" + players[i].level;
            vis.labels[3].text = players[i].force.ToString();
            // Assigning onClick replaces any earlier handler, so repeated refreshes do not stack
            // click calls.
            UIEventListener.Get(vis.buttons[0].gameObject).onClick = ChallengeOnClick;
        }
    }

    private void ChallengeOnClick(GameObject go)
    {
        // The click comes from the row's button, so the row's UIVisitor is found by walking up the
        // hierarchy. The index check rejects rows left over from a longer earlier list.
        UIVisitor vis = go.GetComponentInParent<UIVisitor>();
        if (vis == null || vis.Index >= m_challengePlayers.Length)
        {
            return;
        }
        GUIGlobalEventHandler.Instance().QualifyChallengePlayer(m_challengePlayers[vis.Index].uid, m_challengePlayers[vis.Index].type);
    }

    /// <summary>While a challenge is asked for (and fought) its buttons take no second tap.</summary>
    private void HandleActiveQualifyBtn(bool active)
    {
        for (int i = 0; i < m_accessor.m_challengePlayers.Length; i++)
        {
            // Enables or disables every challenge button together, including those in hidden rows.
            m_accessor.m_challengePlayers[i].buttons[0].isEnabled = active;
        }
    }

    private void HandleRefreshRankPlayers(QualifyRankPlayer[] players)
    {
        m_rankPlayers = players;
        // m_rankPlayers is set before ShowPage, so ShowPage counts the new list when it decides
        // how many rows to show.
        ShowPage(m_accessor.m_rankRoot);
        for (int i = 0; i < players.Length && i < m_accessor.m_rankPlayers.Length; i++)
        {
            UIVisitor vis = m_accessor.m_rankPlayers[i];
            vis.indexStr = "Rank_";
            vis.Index = i;
            vis.labels[0].text = players[i].rank.ToString();
            vis.labels[1].text = players[i].name;
            vis.labels[2].text = GUIHelper.GetJobStr(players[i].job) + " Lv" + players[i].level;
            vis.labels[3].text = players[i].worshipTimes.ToString();
            UIEventListener.Get(vis.buttons[0].gameObject).onClick = RankPlayerOnClick;
            UIEventListener.Get(vis.buttons[1].gameObject).onClick = WorshipOnClick;
        }
    }

    private QualifyRankPlayer RankPlayerOf(GameObject go)
    {
        UIVisitor vis = go.GetComponentInParent<UIVisitor>();
        // Returns null when no UIVisitor is found above the tapped object, or when its index is
        // past the stored list.
        return vis != null && vis.Index < m_rankPlayers.Length ? m_rankPlayers[vis.Index] : null;
    }

    private void RankPlayerOnClick(GameObject go)
    {
        QualifyRankPlayer p = RankPlayerOf(go);
        if (p != null)
        {
            GUIGlobalEventHandler.Instance().RequestQualifyCheckPlayerEquipment(true, p.rank, p.uid, p.robotDataId);
        }
    }

    private void WorshipOnClick(GameObject go)
    {
        QualifyRankPlayer p = RankPlayerOf(go);
        if (p != null)
        {
            GUIGlobalEventHandler.Instance().MobileQualifyingWorship(p.rank, p.uid);
        }
    }

    private void HandleRefreshRecords(QualifyRecord[] records)
    {
        // ShowPage hides record rows on other pages but does not set their count here, so the
        // count is applied right after.
        ShowPage(m_accessor.m_recordRoot);
        ShowRows(m_accessor.m_records, records.Length);
        for (int i = 0; i < records.Length && i < m_accessor.m_records.Length; i++)
        {
            UIVisitor vis = m_accessor.m_records[i];
            vis.indexStr = "Record_";
            vis.Index = i;
            // The string id is chosen by whether the role started the duel and whether it won.
            // Each variant is filled with the rival's name and rank.
            int text = records[i].isChallenger ? (records[i].isWin ? 1016010 : 1016011) : (records[i].isWin ? 1016013 : 1016012);
            vis.labels[0].text = GUIHelper.ParseStringTable(text, records[i].rivalName, records[i].rank);
            // Shows month, day and 24-hour time, without the year.
            vis.labels[1].text = records[i].time.ToString("MM-dd HH:mm");
        }
    }

    /// <summary>A rank row's role: its rank, power and equipment, and its model (RoleUI.DisplayType.Qualifying).</summary>
    private void HandleRefreshPlayerEquipment(uint rank, RemotePlayerInfo remoteInfo, bool isranklistitem)
    {
        m_accessor.m_lblRoleName.text = remoteInfo.playerRoleName + " Lv" + remoteInfo.playerRoleLevel;
        m_accessor.m_lblRoleRank.text = rank.ToString();
        m_accessor.m_lblRoleForce.text = remoteInfo.playerFightNum.ToString();
        for (int i = 0; i < m_accessor.m_roleEquips.Length; i++)
        {
            // A slot gets an item name only when the remote player has an equip at that index with
            // a non-zero itemType. Otherwise its label is emptied, which makes ShowPage hide the
            // slot.
            ItemConfig cfg = i < remoteInfo.playerEquip.Length && remoteInfo.playerEquip[i].itemType != 0 ? ItemConfigManager.Instance().GetItemConfigFromCSV(remoteInfo.playerEquip[i].itemType) : null;
            m_accessor.m_roleEquips[i].labels[0].text = cfg != null ? GUIHelper.GetItemName(cfg) : string.Empty;
        }
        // Called after the labels are filled, because ShowPage decides each slot's visibility from
        // its label text.
        ShowPage(m_accessor.m_roleRoot);
        RoleDisplayConfig displayConfig = new RoleDisplayConfig();
        displayConfig.wingID = (int)remoteInfo.wingType;
        displayConfig.WingDressID = remoteInfo.wingDressID;
        // The model is created elsewhere and arrives later through HandleCreateRoleModle, tagged
        // with the Qualifying display type.
        new RoleDisplay().CreateActor((int)remoteInfo.playerRoleJob + 1, remoteInfo.roleUID, displayConfig, RoleUI.DisplayType.Qualifying);
    }

    private void HandleCreateRoleModle(RoleUI.DisplayType type, ulong roleID, GameObject go)
    {
        // Models made for other display types are ignored, so this screen never takes over another
        // screen's model.
        if (type != RoleUI.DisplayType.Qualifying || go == null)
        {
            return;
        }
        // Any earlier model is destroyed before the new one is kept, so at most one is shown.
        DestroyRoleModel();
        m_roleModel = go;
        // Moves the model and its children to the NUI layer before parenting it under the model
        // root.
        NGUITools.SetLayer(go, LayerMask.NameToLayer("NUI"));
        go.transform.parent = m_accessor.m_modelRoot;
    }

    private void DestroyRoleModel()
    {
        if (m_roleModel != null)
        {
            UnityEngine.Object.Destroy(m_roleModel);
            m_roleModel = null;
        }
    }

    void BtnRefreshOnClick()
    {
        GUIGlobalEventHandler.Instance().QualifyRefreshChallengePlayers();
    }

    void BtnRankOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestQualifyRankInfos();
    }

    void BtnRecordOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestQualifyRecords();
    }

    void BtnBackOnClick()
    {
        // Returns to the rivals-only view. Through ShowPage, this also destroys any role model.
        ShowPage(null);
    }

    void BtnPrayOnClick()
    {
        GUIGlobalEventHandler.Instance().BeginQualifyPray();
    }

    void BtnAwardOnClick()
    {
        GUIGlobalEventHandler.Instance().QualifyGetAward();
    }

    void BtnRewardDetailOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestQualifyRewardDetail();
    }

    void BtnAddCountOnClick()
    {
        GUIGlobalEventHandler.Instance().QualifyRevertTodayCount();
    }

    void BtnRevertTimeOnClick()
    {
        GUIGlobalEventHandler.Instance().QualifyRevertAgainTime();
    }

    void BtnCloseOnClick()
    {
        GUIGlobalEventHandler.Instance().CloseQualifyMenu();
    }
}
