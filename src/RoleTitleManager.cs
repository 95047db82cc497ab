using System.Collections.Generic;

/// <summary>
/// The role's titles as the server lists them (begin, pages, end with the worn title), wearing or
/// taking off a title, new titles waiting to be announced and expired titles to be shown.
/// </summary>
public class RoleTitleManager
{
    private static RoleTitleManager m_instance;

    public static RoleTitleManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new RoleTitleManager();
        }
        return m_instance;
    }

    private List<TitleInMsg> m_titles = new List<TitleInMsg>();
    private int m_curTitleID;
    private List<int> m_newTitles = new List<int>();

    RoleTitleManager()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnRoleTileListStartDelegate += HandleListStart;
        ge.OnRoleTitleListIngDelegate += HandleListPage;
        ge.OnRoleTitleListEndDelegate += HandleListEnd;
        ge.OnRoleTitleActiveRstDelegate += HandleActiveRst;
        ge.OnRoleTitleNewNotiDelegate += HandleNewTitle;
        ge.OnGCTitleInvalidNotiDelegate += HandleInvalidTitle;
        GUIGlobalEventHandler.Instance().OnRoleTitleUIActiveDelegate += RequestActive;
    }

    void HandleListStart()
    {
        m_titles.Clear();
    }

    void HandleListPage(GCMobileRoleTitleListRst page)
    {
        for (int i = 0; i < page.validNum && i < page.titleList.Length; i++)
        {
            m_titles.Add(page.titleList[i]);
        }
    }

    void HandleListEnd(int curTitleID)
    {
        m_curTitleID = curTitleID;
        MyPlayerInfo.Instance().TitleId = curTitleID;
        // The title cells read whether the role owns a title from its table row.
        foreach (RoleTitleConfig cfg in RoleTitleConfigManager.Instance().Data)
        {
            cfg.isHave = m_titles.Exists(t => t.titleID == cfg.id && t.isHave != 0);
        }
        RefreshUI();
    }

    void RefreshUI()
    {
        if (ComponentSingleton<RoleTitleUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().SetRoleTitleInfo(m_titles, m_curTitleID);
        }
    }

    void RequestActive(int titleID, bool isActive)
    {
        CGMobileRoleActiveTitleReq req = new CGMobileRoleActiveTitleReq();
        req.titleID = (byte)titleID;
        req.isActive = (byte)(isActive ? 1 : 0);
        NetworkProxy.SendMsg(req, true, false);
    }

    // errorCode 0: titleID is now the worn title (0 for none).
    void HandleActiveRst(int titleID, int errorCode)
    {
        if (errorCode != 0)
        {
            Helper.ShowOpFeedback(errorCode);
            return;
        }
        m_curTitleID = titleID;
        MyPlayerInfo.Instance().TitleId = titleID;
        RefreshUI();
    }

    void HandleNewTitle(int titleID)
    {
        if (!m_newTitles.Contains(titleID))
        {
            m_newTitles.Add(titleID);
        }
        NetworkProxy.SendCGMobileRoleTitleListReq();
    }

    void HandleInvalidTitle(int titleID)
    {
        ComponentSingleton<RoleTitleHintUI>.Ins.Show();
        ComponentSingleton<RoleTitleHintUI>.Ins.SetInvalidTitle(titleID);
        NetworkProxy.SendCGMobileRoleTitleListReq();
    }

    // New titles are announced in their box once the player is back in the city.
    public void CheckNotice()
    {
        if (m_newTitles.Count == 0)
        {
            return;
        }
        ComponentSingleton<RoleTitleBoxUI>.Ins.Show();
        ComponentSingleton<RoleTitleBoxUI>.Ins.SetData(m_newTitles);
        m_newTitles.Clear();
    }
}
