using System.Collections.Generic;

/// <summary>
/// The character menus under the common side-bar frame (CommonUI): one page at a time
/// (CurCommonType), each run by its feature manager's OnEnter/OnExit. The frame's buttons and
/// Helper.QuickOpenMenu switch pages; OpenMainMenu leaves the frame for the main menu,
/// ClearCurManager leaves it without opening anything (a fight level, leaving the city).
/// </summary>
public class CommonUIManager
{
    // No page open.
    private const E_COMMON_UI NONE = (E_COMMON_UI)(-1);

    /// <summary>
    /// Whether a page's screen is destroyed when the page is left (every page manager passes it to
    /// its Hide); false keeps left screens built off-screen so coming back is quicker.
    /// </summary>
    public static bool DestroySystemMenu = true;

    private static CommonUIManager m_instance;

    public static CommonUIManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new CommonUIManager();
        }
        return m_instance;
    }

    private E_COMMON_UI m_curType = NONE;
    private ICommonManager m_curManager;
    // Equipment changed while the main menu was closed; it is told when it opens again.
    private bool m_equipChanged;

    CommonUIManager()
    {
        GUIGlobalEventHandler h = GUIGlobalEventHandler.Instance();
        h.OnOpenBagMenu += delegate { OnEnter(E_COMMON_UI.BAG); };
        h.OnOpenDradonMenu += delegate { OnEnter(E_COMMON_UI.PET); };
        h.OnOpenSkillMenu += delegate { OnEnter(E_COMMON_UI.SKILL); };
        h.OnOpenAstrologyMenu += delegate { OnEnter(E_COMMON_UI.ASTROLOGY); };
        h.OnOpenForgingMenu += delegate { OnEnter(E_COMMON_UI.STRENGTH); };
        h.OnOpenMayaTrainMenu += delegate { OnEnter(E_COMMON_UI.MAYA); };
        h.OnOpenEquipTemple += delegate { OnEnter(E_COMMON_UI.TEMPLE); };
        h.OnOpenRoleTitleUI += delegate { OnEnter(E_COMMON_UI.ROLETITLE); };
        h.OnopenArtifactUI += delegate { OnEnter(E_COMMON_UI.ARTIFACT); };
        h.OnOpenMainMenu += HandleOnOpenMainMenu;
    }

    /// <summary>
    /// The page shown, or -1 while the frame is closed.
    /// </summary>
    public E_COMMON_UI CurCommonType
    {
        get { return m_curType; }
    }

    /// <summary>
    /// Leaves the current page and opens the page of that type; the union page has a screen of
    /// its own, every other page opens inside the frame.
    /// </summary>
    public void OnEnter(E_COMMON_UI type)
    {
        if (type == m_curType)
        {
            return;
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("CommonUIManager.OnEnter " + type);
        }
        ExitCurPage();
        m_curType = type;

        if (type != E_COMMON_UI.UNION)
        {
            ComponentSingleton<MainUI>.Ins.Hide(true);
            ComponentSingleton<CommonUI>.Ins.Show();
            GUIGlobalEvent.Instance().ClickCommonBtn(GetButtonType(type), false);
        }

        m_curManager = GetManager(type);
        if (m_curManager != null)
        {
            m_curManager.OnEnter();
        }
        else if (type == E_COMMON_UI.STRENGTH)
        {
            EnterStrengthen();
        }
        else if (type == E_COMMON_UI.ROLETITLE)
        {
            RoleTitleManager.Instance();
            ComponentSingleton<RoleTitleUI>.Ins.Show();
            NetworkProxy.SendCGMobileRoleTitleListReq();
        }
    }

    /// <summary>
    /// Leaves the current page and closes the frame, opening nothing in their place.
    /// </summary>
    public void ClearCurManager()
    {
        ExitCurPage();
        ComponentSingleton<CommonUI>.Ins.Hide(true);
    }

    public void markEquipChanged()
    {
        m_equipChanged = true;
    }

    /// <summary>
    /// Shows the player's money on the open menus and hands on an equipment change the main menu
    /// missed while it was closed.
    /// </summary>
    public void refreshAssets()
    {
        AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
        GUIGlobalEvent.Instance().RefreshCoin(asset.gold);
        GUIGlobalEvent.Instance().RefreshRedCrystal(asset.red_crystal);
        GUIGlobalEvent.Instance().RefreshBlueCrystal(asset.blue_crystal);
        if (m_equipChanged && ComponentSingleton<MainUI>.Ins.IsShow)
        {
            m_equipChanged = false;
            GamePlayEvent.Instance().ChangedEquip();
        }
    }

    void HandleOnOpenMainMenu()
    {
        bool union = m_curType == E_COMMON_UI.UNION;
        ClearCurManager();
        // The union page opens the main menu itself when it is left.
        if (!union)
        {
            GUIHelper.CheckDailyTaskBeforeOpenMainUI(null);
        }
    }

    void ExitCurPage()
    {
        if (m_curManager != null)
        {
            ICommonManager manager = m_curManager;
            m_curManager = null;
            manager.OnExit();
        }
        else if (m_curType == E_COMMON_UI.STRENGTH)
        {
            ComponentSingleton<StrengthenUI>.Ins.Hide(DestroySystemMenu);
        }
        else if (m_curType == E_COMMON_UI.ROLETITLE)
        {
            ComponentSingleton<RoleTitleUI>.Ins.Hide(DestroySystemMenu);
            GUIGlobalEventHandler.Instance().SetRoleTitleUIClose();
        }
        m_curType = NONE;
    }

    // The strengthen screen lists the worn equipment and the equipment in the bag, in cells it
    // makes for the bag's size (and the eight worn ones).
    void EnterStrengthen()
    {
        StrengthenManager.Instance();
        ComponentSingleton<StrengthenUI>.Ins.Show();
        GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.Normal, (int)BagManager.BAG_WIDTH, BagManager.Instance().bagCells.Length);
        List<UIItem> equipments = new List<UIItem>();
        AddEquipments(equipments, BagManager.Instance().equipCells);
        AddEquipments(equipments, BagManager.Instance().bagCells);
        GUIGlobalEvent.Instance().InitStrengthenSystemEquipments(equipments.ToArray());
        GUIGlobalEventHandler.Instance().ExcuteOpenStrengthUI();
    }

    static void AddEquipments(List<UIItem> list, UIItem[] cells)
    {
        if (cells == null)
        {
            return;
        }
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i] != null && cells[i].isEquip())
            {
                list.Add(cells[i]);
            }
        }
    }

    // Pages without a manager of their own (strengthen, role title, treasure house) give null.
    static ICommonManager GetManager(E_COMMON_UI type)
    {
        switch (type)
        {
            case E_COMMON_UI.BAG: return BagManager.Instance();
            case E_COMMON_UI.PET: return PetManager.Instance();
            case E_COMMON_UI.SKILL: return SkillManager.Instance();
            case E_COMMON_UI.ASTROLOGY: return AstrologyManager.Instance();
            case E_COMMON_UI.MAYA: return MayaManager.Instance();
            case E_COMMON_UI.TEMPLE: return EquipTempleManager.Instance();
            case E_COMMON_UI.UNION: return UnionManager.Instance();
            case E_COMMON_UI.ARTIFACT: return ArtifactSystemManager.Instance();
            default: return null;
        }
    }

    // The frame's button lit for a page; the role title page is reached from the bag.
    static CommonUI.EButtonType GetButtonType(E_COMMON_UI type)
    {
        switch (type)
        {
            case E_COMMON_UI.PET: return CommonUI.EButtonType.Pet;
            case E_COMMON_UI.SKILL: return CommonUI.EButtonType.Skill;
            case E_COMMON_UI.ASTROLOGY: return CommonUI.EButtonType.Astrology;
            case E_COMMON_UI.STRENGTH: return CommonUI.EButtonType.Strengthen;
            case E_COMMON_UI.MAYA: return CommonUI.EButtonType.Maya;
            case E_COMMON_UI.TEMPLE: return CommonUI.EButtonType.Temple;
            default: return CommonUI.EButtonType.Bag;
        }
    }
}
