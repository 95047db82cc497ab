/*
 * Subscribes to GUIGlobalEvent when the menu starts and unsubscribes when it is destroyed, so data
 * from UnionManager reaches the pages only while the menu exists. Each refresh event fills labels
 * or rebuilds rows in a UITableEX. The rows are tracked in lists or dictionaries so they can later
 * be removed or updated in place. Row and page buttons send requests back through
 * GUIGlobalEventHandler, often with an id captured when the row was built.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The union screen: a main page and a second-level page over it; going back closes the second
/// page. Without a union the main page founds one or joins one from the union list; in a union it
/// shows the union and its members, and opens the second page's donating, shop, boss and manor
/// fight pages. The pages show what UnionManager hands them and raise its requests from their buttons.
/// </summary>
public class UnionUI : UILogicBase<UnionUI>
{
    /// <summary>
    /// Taken from uiCtrlObj in InitMenuProc; every page method reads through it, so it must be set
    /// before any handler runs.
    /// </summary>
    public UnionUIAccessor m_accessor;

    /// <summary>
    /// Each list holds exactly the rows this menu added to one table, so ClearRows removes those
    /// rows and nothing else.
    /// </summary>
    private List<Transform> m_unionRows = new List<Transform>();
    private List<Transform> m_memberRows = new List<Transform>();
    /// <summary>
    /// Kept in the same order as m_memberRows, so the same index finds a member's data and its row.
    /// </summary>
    private List<UnionMemberData> m_members = new List<UnionMemberData>();
    // The member whose options are open.
    private ulong m_optionUid;
    /// <summary>
    /// Donate and shop rows are keyed by the index the event carries; a row is created on first
    /// sight and then updated in place.
    /// </summary>
    private Dictionary<int, UIVisitor> m_donateRows = new Dictionary<int, UIVisitor>();
    private Dictionary<int, UIVisitor> m_shopRows = new Dictionary<int, UIVisitor>();
    private List<Transform> m_bossRows = new List<Transform>();
    private List<Transform> m_fightRows = new List<Transform>();
    // The union list's page shown, by the index of its first union (what UnionManager asks from).
    private int m_joinIndex;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuUnion; }
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        // The base setup runs first, and uiCtrlObj is read only after it.
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<UnionUIAccessor>();
        }
        // Every handler added here has a matching removal in DestroyMenuProc; a missing removal
        // would leave the event calling into a destroyed menu.
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();
        ge.OnSetUnionType += SetUnionType;
        ge.OnRefreshUnionCreateNeedInfo += RefreshCreateNeedInfo;
        ge.OnRefreshUnionJoinDatas += RefreshJoinDatas;
        ge.OnSetNextJoinUnionBtnActive += SetNextJoinUnionBtnActive;
        ge.OnRefreshUnionFindData += RefreshFindData;
        ge.OnRefreshMyUnionInfos += RefreshMyUnionInfos;
        ge.OnAddMyUnionMember += RefreshMembers;
        ge.OnOpenUnionMemberOption += OpenMemberOption;
        ge.OnRemoveMyUnionMember += RemoveMember;
        ge.OnRefreshUnionDonateCFGInfo += RefreshDonateCFGInfo;
        ge.OnRefreshUnionDonateResInfo += RefreshDonateResInfo;
        ge.OnRefreshUnionShopInfo += RefreshShopInfo;
        ge.OnRefreshUnionShopItem += RefreshShopItem;
        ge.OnClickUnionMenu += ClickUnionMenu;
        // The menu always opens on the main page with the second page hidden.
        SecondBackBtnOnClick();
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();
        ge.OnSetUnionType -= SetUnionType;
        ge.OnRefreshUnionCreateNeedInfo -= RefreshCreateNeedInfo;
        ge.OnRefreshUnionJoinDatas -= RefreshJoinDatas;
        ge.OnSetNextJoinUnionBtnActive -= SetNextJoinUnionBtnActive;
        ge.OnRefreshUnionFindData -= RefreshFindData;
        ge.OnRefreshMyUnionInfos -= RefreshMyUnionInfos;
        ge.OnAddMyUnionMember -= RefreshMembers;
        ge.OnOpenUnionMemberOption -= OpenMemberOption;
        ge.OnRemoveMyUnionMember -= RemoveMember;
        ge.OnRefreshUnionDonateCFGInfo -= RefreshDonateCFGInfo;
        ge.OnRefreshUnionDonateResInfo -= RefreshDonateResInfo;
        ge.OnRefreshUnionShopInfo -= RefreshShopInfo;
        ge.OnRefreshUnionShopItem -= RefreshShopItem;
        ge.OnClickUnionMenu -= ClickUnionMenu;
        // The rows belong to the destroyed menu, so the tracking collections are emptied along
        // with it.
        m_unionRows.Clear();
        m_memberRows.Clear();
        m_members.Clear();
        m_donateRows.Clear();
        m_shopRows.Clear();
        m_bossRows.Clear();
        m_fightRows.Clear();
        // The base teardown runs last, after every handler is gone.
        base.DestroyMenuProc();
    }

    public void SecondBackBtnOnClick()
    {
        // When the menu is not shown, the call returns without touching either page.
        if (!IsShow)
        {
            return;
        }
        GUIHelper.ShowActive(m_accessor.m_SecondPage.transform, false);
        GUIHelper.ShowActive(m_accessor.m_MainPage.transform, true);
    }

    // The close button leaves the union system (its handlers go, the main screen comes back).
    public void CloseBtnOnClick()
    {
        UnionManager.Instance().OnExit();
    }

    #region the main page: founding or joining a union, or the union's own

    // Without a union the page to found or join one opens on the union list's first page.
    private void SetUnionType(bool hasUnion)
    {
        UnionMainPage main = m_accessor.m_MainPage;
        // Exactly one of the join page and the info page is visible, chosen by hasUnion.
        GUIHelper.ShowActive(main.m_JoinPage.transform, !hasUnion);
        GUIHelper.ShowActive(main.m_InfoPage.transform, hasUnion);
        if (!hasUnion)
        {
            SecondBackBtnOnClick();
            // Asks for the list starting at index 0, which is the first page.
            GUIGlobalEventHandler.Instance().RequestUnionJoinDatas(0);
        }
    }

    private void RefreshCreateNeedInfo(int needLevel, int needVipLevel, int needCrystal)
    {
        UnionJoinPage page = m_accessor.m_MainPage.m_JoinPage;
        page.m_needLevelLabel.text = needLevel.ToString();
        page.m_needVipLabel.text = needVipLevel.ToString();
        page.m_needCrystalLabel.text = needCrystal.ToString();
    }

    private void RefreshJoinDatas(int pageIdx, UnionInfoData[] unions)
    {
        // Records the index of the page shown, so Next and Prev step from it: if JOIN_PAGE_NUM
        // were 10, after index 20 Next asks for 30 and Prev asks for 10.
        m_joinIndex = pageIdx;
        UITableEX table = m_accessor.m_MainPage.m_JoinPage.m_unionEX;
        // The old page's rows go before the new ones are added, so pages never mix.
        ClearRows(table, m_unionRows);
        foreach (UnionInfoData union in unions)
        {
            AddUnionRow(union);
        }
    }

    private void SetNextJoinUnionBtnActive(bool active)
    {
        GUIHelper.ShowActive(m_accessor.m_MainPage.m_JoinPage.NextPageBtn.transform, active);
    }

    // The list's pages go JOIN_PAGE_NUM unions at a time; UnionManager ignores a page before the first.
    private void NextPageBtnOnClick()
    {
        // The Next button's visibility is set separately by SetNextJoinUnionBtnActive.
        GUIGlobalEventHandler.Instance().RequestUnionJoinDatas(m_joinIndex + UnionManager.JOIN_PAGE_NUM);
    }

    private void PrevPageBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestUnionJoinDatas(m_joinIndex - UnionManager.JOIN_PAGE_NUM);
    }

    private void RefreshFindData(UnionInfoData data)
    {
        // A search result replaces the whole list with a single row.
        ClearRows(m_accessor.m_MainPage.m_JoinPage.m_unionEX, m_unionRows);
        AddUnionRow(data);
    }

    // A union's row: its name, members and number; its button asks to join it.
    private void AddUnionRow(UnionInfoData union)
    {
        UIVisitor row = AddRow(m_accessor.m_MainPage.m_JoinPage.m_unionEX, m_unionRows);
        // The id is copied into a local so each row's click handler keeps its own union.
        int id = union.unionID;
        row.labels[0].text = union.name;
        row.labels[1].text = union.memberCount + "/" + union.LimitCount;
        row.labels[2].text = id.ToString();
        row.labels[3].text = union.GetUnionDec();
        // Assigning onClick replaces any earlier handler, so a reused button never fires twice.
        UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().RequestJoinUnion(id);
    }

    private void CreateUnionBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestCreateUnion(m_accessor.m_MainPage.m_JoinPage.m_createNameInput.value);
    }

    private void FindUnionBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestFindUnion(m_accessor.m_MainPage.m_JoinPage.m_findInput.value);
    }

    private void RefreshMyUnionInfos(UnionInfoData data)
    {
        UnionInfoPage page = m_accessor.m_MainPage.m_InfoPage;
        page.m_nameLabel.text = data.name;
        page.m_idLabel.text = data.unionID.ToString();
        page.m_memberCountLabel.text = data.memberCount + "/" + data.LimitCount;
        page.m_declarationLabel.text = data.GetUnionDec();
    }

    // A member's row: name, level, job in the union and donations.
    private void RefreshMembers(UnionMemberData[] members, UnionMemberData.Union_Job jobType, int memberCount, int memberLimit)
    {
        UnionInfoPage page = m_accessor.m_MainPage.m_InfoPage;
        // The whole list is rebuilt, and the option panel is hidden because the member it was
        // opened for may have gone.
        ClearRows(page.m_memberEX, m_memberRows);
        m_members.Clear();
        GUIHelper.ShowActive(page.m_memberOption.transform, false);
        foreach (UnionMemberData member in members)
        {
            UIVisitor row = AddRow(page.m_memberEX, m_memberRows);
            // The uid and the row are captured per iteration, so each button opens options for its
            // own member at its own row.
            ulong uid = member.uid;
            m_members.Add(member);
            row.labels[0].text = member.name;
            row.labels[1].text = member.level.ToString();
            row.labels[2].text = member.GetUnionJobStr();
            row.labels[3].text = member.GetDenoteCountStr();
            // The button does not open the panel directly; it goes through the handler, which
            // raises OnOpenUnionMemberOption back to OpenMemberOption.
            UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().UnionOpenMemberOption(uid, row.transform);
        }
        page.m_memberCountLabel.text = memberCount + "/" + memberLimit;
    }

    // Another member's options (UnionManager opens none on the role's own row).
    private void OpenMemberOption(Transform memberUITrans, ulong roleID, string roleName)
    {
        UnionInfoPage page = m_accessor.m_MainPage.m_InfoPage;
        // Stored for the kick and transfer buttons, which act on this member later.
        m_optionUid = roleID;
        page.m_memberOption.m_nameLabel.text = roleName;
        GUIHelper.ShowActive(page.m_memberOption.transform, true);
    }

    private void KickMemberBtnOnClick()
    {
        // The panel is hidden before the request is sent, so it is already closed when the list
        // refreshes.
        GUIHelper.ShowActive(m_accessor.m_MainPage.m_InfoPage.m_memberOption.transform, false);
        GUIGlobalEventHandler.Instance().RequestRemoveUnionMember(m_optionUid);
    }

    private void TransferCDRBtnOnClick()
    {
        GUIHelper.ShowActive(m_accessor.m_MainPage.m_InfoPage.m_memberOption.transform, false);
        GUIGlobalEventHandler.Instance().TransferUnionCDR(m_optionUid);
    }

    private void RemoveMember(ulong kickUid, int memberNum, int memberLimit)
    {
        UnionInfoPage page = m_accessor.m_MainPage.m_InfoPage;
        // The index found in m_members is also the row's index in m_memberRows. An unknown uid
        // removes nothing and only updates the count.
        int i = m_members.FindIndex(m => m.uid == kickUid);
        if (i >= 0)
        {
            page.m_memberEX.Remove(m_memberRows[i]);
            m_memberRows.RemoveAt(i);
            m_members.RemoveAt(i);
        }
        page.m_memberCountLabel.text = memberNum + "/" + memberLimit;
    }

    private void QuitUnionBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestExitUnion();
    }

    private void DissolveUnionBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestDissolveUnion();
    }

    private void FixDeclarationBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestUnionFixDeclaration(m_accessor.m_MainPage.m_InfoPage.m_declarationInput.value);
    }
    #endregion

    #region the second page

    private void OpenSecondPage(Transform page)
    {
        UnionSecondPage second = m_accessor.m_SecondPage;
        GUIHelper.ShowActive(m_accessor.m_MainPage.transform, false);
        GUIHelper.ShowActive(second.transform, true);
        // Exactly the passed page is shown and its siblings are hidden; a transform that matches
        // none of them hides all four.
        GUIHelper.ShowActive(second.m_DonatePage.transform, page == second.m_DonatePage.transform);
        GUIHelper.ShowActive(second.m_ShopPage.transform, page == second.m_ShopPage.transform);
        GUIHelper.ShowActive(second.m_BossPage.transform, page == second.m_BossPage.transform);
        GUIHelper.ShowActive(second.m_ManorPage.transform, page == second.m_ManorPage.transform);
    }

    // The quick entry of the union's boss fight opens the screen on its boss page (2).
    private void ClickUnionMenu(int index)
    {
        // Any other index is ignored.
        if (index == 2)
        {
            BossBtnOnClick();
        }
    }

    private void DonateBtnOnClick()
    {
        OpenSecondPage(m_accessor.m_SecondPage.m_DonatePage.transform);
        // The page is shown before its data arrives; the rows are filled by the
        // RefreshDonateCFGInfo events that follow.
        GUIGlobalEventHandler.Instance().RequestRefreshDonateMenu();
    }

    // A kind of donation's row (index from 0): what is given, the union's money and the
    // contribution it earns; its button donates it.
    private void RefreshDonateCFGInfo(int index, int gainMoney, int gainContribution, int donateNum, int donateType)
    {
        UnionDonatePage page = m_accessor.m_SecondPage.m_DonatePage;
        UIVisitor row;
        if (!m_donateRows.TryGetValue(index, out row))
        {
            // A row is made once per index and reused on later refreshes; these rows are only
            // dropped from tracking when the menu is destroyed.
            row = m_donateRows[index] = page.m_donateEX.Add().GetComponent<UIVisitor>();
        }
        row.labels[0].text = donateNum.ToString();
        row.labels[1].text = gainMoney.ToString();
        row.labels[2].text = gainContribution.ToString();
        // The donation sent is 1-based: the row at index 0 donates kind 1.
        UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().UnionDonate(index + 1);
    }

    /// <summary>
    /// Writes the money and contribution to both the donate page and the info page, so the two
    /// pages agree.
    /// </summary>
    private void RefreshDonateResInfo(int unionMoney, int donateTimes, int donateStep, int roleContribution)
    {
        UnionDonatePage page = m_accessor.m_SecondPage.m_DonatePage;
        page.m_moneyLabel.text = unionMoney.ToString();
        page.m_donateTimesLabel.text = donateTimes.ToString();
        page.m_contributionLabel.text = roleContribution.ToString();
        UnionInfoPage info = m_accessor.m_MainPage.m_InfoPage;
        info.m_moneyLabel.text = unionMoney.ToString();
        info.m_contributionLabel.text = roleContribution.ToString();
        // the role's own row in the member list
        int mine = m_members.FindIndex(m => m.uid == MyPlayerInfo.Instance().RoleID);
        if (mine >= 0)
        {
            // The cached member data is updated first, and the row's label is then rebuilt from
            // it.
            m_members[mine].donateCount = donateTimes;
            m_memberRows[mine].GetComponent<UIVisitor>().labels[3].text = m_members[mine].GetDenoteCountStr();
        }
    }

    private void ShopBtnOnClick()
    {
        OpenSecondPage(m_accessor.m_SecondPage.m_ShopPage.transform);
        GUIGlobalEventHandler.Instance().RequestRefreshUnionShop();
    }

    private void RefreshShopInfo(int roleContribution, uint refreshTime)
    {
        m_accessor.m_SecondPage.m_ShopPage.m_contributionLabel.text = roleContribution.ToString();
        m_accessor.m_MainPage.m_InfoPage.m_contributionLabel.text = roleContribution.ToString();
    }

    // An item's row: its name, stock and price; its button buys it.
    private void RefreshShopItem(UnionItem item)
    {
        // An item without a config is skipped, so it never gets a row.
        if (item.cfg == null)
        {
            return;
        }
        UIVisitor row;
        if (!m_shopRows.TryGetValue(item.uiIndex, out row))
        {
            row = m_shopRows[item.uiIndex] = m_accessor.m_SecondPage.m_ShopPage.m_shopEX.Add().GetComponent<UIVisitor>();
        }
        // Copied into a local for the closure, so the button buys this row's item.
        int index = item.uiIndex;
        row.labels[0].text = GUIHelper.GetItemName(item.cfg);
        row.labels[1].text = item.count.ToString();
        row.labels[2].text = item.cost.ToString();
        UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().BuyUnionItem(index);
    }

    // The boss page asks for the union's boss state; a union boss's row summons it with the
    // union's money, the join button enters the fight running.
    private void BossBtnOnClick()
    {
        OpenSecondPage(m_accessor.m_SecondPage.m_BossPage.transform);
        UITableEX table = m_accessor.m_SecondPage.m_BossPage.m_bossEX;
        // The boss rows are rebuilt from the boss config every time the page opens.
        ClearRows(table, m_bossRows);
        foreach (UnionBossConfig cfg in UnionBossConfigManager.Instance().UnionBossList)
        {
            UIVisitor row = AddRow(table, m_bossRows);
            int id = cfg.ID;
            row.labels[0].text = cfg.Name;
            row.labels[1].text = cfg.Cost.ToString();
            UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().OpenUnionBoss(id);
        }
        // The state request goes out after the rows are built.
        GUIGlobalEventHandler.Instance().RequestUnionBossMenu();
    }

    private void JoinBossBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().ApplyJoinUnionBossFight();
    }

    // The manor page: a fight's row enters the fight.
    private void ManorBtnOnClick()
    {
        OpenSecondPage(m_accessor.m_SecondPage.m_ManorPage.transform);
        UITableEX table = m_accessor.m_SecondPage.m_ManorPage.m_fightEX;
        ClearRows(table, m_fightRows);
        foreach (UnionFightConfig cfg in UnionFightConfigManager.Instance().UnionFights)
        {
            UIVisitor row = AddRow(table, m_fightRows);
            int id = cfg.ID;
            // A fight's row shows only its explanation text; its button sends that fight's id.
            row.labels[0].text = cfg.Explain;
            UIEventListener.Get(row.buttons[0].gameObject).onClick = go => GUIGlobalEventHandler.Instance().RequestEnterManorFight(id);
        }
    }
    #endregion

    /// <summary>
    /// Removes each tracked row from the table and then empties the list, so rows the table holds
    /// but the list does not are left alone.
    /// </summary>
    internal static void ClearRows(UITableEX table, List<Transform> rows)
    {
        foreach (Transform row in rows)
        {
            table.Remove(row);
        }
        rows.Clear();
    }

    /// <summary>
    /// Adds a row, records it for a later ClearRows, and returns its UIVisitor, whose labels and
    /// buttons the callers fill by position.
    /// </summary>
    internal static UIVisitor AddRow(UITableEX table, List<Transform> rows)
    {
        Transform t = table.Add();
        rows.Add(t);
        return t.GetComponent<UIVisitor>();
    }
}
