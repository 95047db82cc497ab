using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base of every screen: a singleton component over its own type (Ins) that on Show loads its menu
/// prefab, hangs the window under the UI root and runs InitMenuProc once; Hide(false) only
/// deactivates the window (IsShow stays true, IsShowAndActive turns false), Hide(true) stops the
/// screen's coroutines (they work on the window), runs DestroyMenuProc and destroys it.
/// MenuPlatform keeps the built windows in the order they were shown; listed menus report their
/// opening and closing to GUIGlobalEventHandler (the guide).
/// </summary>
public class UILogicBase<T> : ComponentSingleton<T>, IMenuEntry where T : UILogicBase<T>
{
    /// <summary>
    /// The window built from the prefab; null while the menu is closed.
    /// </summary>
    protected GameObject uiCtrlObj;

    /// <summary>
    /// Buttons the tutorial can show, lock or unlock, by name; filled by InitGuideButtons.
    /// </summary>
    protected Dictionary<string, Transform> m_guideButtons;
    protected string m_curShowBtnName;

    protected virtual GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.Unknow; }
    }

    /// <summary>
    /// A modal menu records its top panel depth as the last modal depth.
    /// </summary>
    protected virtual bool NeedModal
    {
        get { return false; }
    }

    /// <summary>
    /// True for menus that cover the whole screen, so the game camera is switched off under them.
    /// </summary>
    protected virtual bool GameCameraMark
    {
        get { return false; }
    }

    /// <summary>
    /// False for notices and boxes that take no part in the menu order (top menu, cache, close
    /// all).
    /// </summary>
    protected virtual bool NeedInUIList
    {
        get { return true; }
    }

    protected virtual E_Gamepad_Type gamepadType
    {
        get { return E_Gamepad_Type.None; }
    }

    /// <summary>
    /// While one of these menus is open this menu does not show.
    /// </summary>
    protected virtual GUIMenuConfig.E_UINameType[] ConflictBlockMenuTypes
    {
        get { return null; }
    }

    /// <summary>
    /// The menu closed when this one shows.
    /// </summary>
    protected virtual GUIMenuConfig.E_UINameType ConflictMenuType
    {
        get { return GUIMenuConfig.E_UINameType.Unknow; }
    }

    public GUIMenuConfig.E_UINameType MenuType
    {
        get { return MyMenuType; }
    }

    public bool InUIList
    {
        get { return NeedInUIList; }
    }

    public bool CoversGameCamera
    {
        get { return GameCameraMark; }
    }

    /// <summary>
    /// The window is built (it may be hidden by Hide(false)).
    /// </summary>
    public bool IsShow
    {
        get { return uiCtrlObj != null; }
    }

    /// <summary>
    /// The built window is active.
    /// </summary>
    public bool IsActive
    {
        get { return uiCtrlObj != null && uiCtrlObj.activeSelf; }
    }

    /// <summary>
    /// The player lets menus animate (settings).
    /// </summary>
    protected bool IsUIAnimOpen
    {
        get { return MyPlayerInfo.Instance().GetUIAnimationIsOpen(); }
    }

    public virtual bool IsShowAndActive()
    {
        return IsActive;
    }

    public virtual void Show()
    {
        MenuPlatform platform = MenuPlatform.Ins;
        GUIMenuConfig.E_UINameType[] blockers = ConflictBlockMenuTypes;
        if (blockers != null)
        {
            for (int i = 0; i < blockers.Length; i++)
            {
                if (platform.IsMenuShow(blockers[i]))
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(GetComponentName() + " blocked by " + blockers[i]);
                    }
                    return;
                }
            }
        }
        if (ConflictMenuType != GUIMenuConfig.E_UINameType.Unknow)
        {
            platform.HideMenu(ConflictMenuType);
        }

        bool bCreate = uiCtrlObj == null;
        if (bCreate)
        {
            GameObject prefab = GUIHelper.LoadMenuPrefab(GetPrefabName());
            if (prefab == null)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.LogError("menu prefab missing: " + GetPrefabName());
                }
                return;
            }
            uiCtrlObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            uiCtrlObj.name = prefab.name;
            Transform trans = uiCtrlObj.transform;
            trans.parent = platform.mRoot.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }
        uiCtrlObj.SetActive(true);
        platform.AddMenu(this);

        if (bCreate)
        {
            List<UIPanel> panels = new List<UIPanel>(uiCtrlObj.GetComponentsInChildren<UIPanel>(true));
            if (panels.Count > 0)
            {
                int depth = platform.MaxPanelDepth;
                platform.UpdateMaxDepth(panels, ref depth);
                if (NeedModal)
                {
                    platform.SetLastModalMaxDepth(depth);
                }
            }
            InitMenuProc();
            InitGuideButtons();
        }
        OnShowActive();
        platform.CheckCameraMark();
        if (NeedInUIList)
        {
            GUIGlobalEventHandler.Instance().RevieceOpenMenuEnum(MyMenuType);
        }
    }

    public void Hide()
    {
        Hide(true);
    }

    /// <summary>
    /// With _destroy false the window stays built and only turns inactive; Show brings it back
    /// without a new InitMenuProc.
    /// </summary>
    public virtual void Hide(bool _destroy)
    {
        if (uiCtrlObj == null)
        {
            return;
        }
        bool wasActive = uiCtrlObj.activeSelf;
        if (wasActive)
        {
            OnHideActive();
        }
        if (uiCtrlObj == null)
        {
            return;
        }
        if (_destroy)
        {
            StopAllCoroutines();
            DestroyMenuProc();
            UnityEngine.Object.Destroy(uiCtrlObj);
            uiCtrlObj = null;
            MenuPlatform.Ins.RemoveMenu(this);
        }
        else
        {
            uiCtrlObj.SetActive(false);
        }
        MenuPlatform.Ins.CheckCameraMark();
        if (wasActive && NeedInUIList)
        {
            GUIGlobalEventHandler.Instance().RevieceCloseMenuEnum(MyMenuType);
        }
    }

    /// <summary>
    /// Runs once after the window is built: wires the prefab's listeners to this screen's
    /// "NameOnClick" methods. Screens fetch their accessor after it; Show then collects the guide
    /// buttons, which screens read from their accessor.
    /// </summary>
    protected virtual void InitMenuProc()
    {
        GUIHelper.RegistUIEvents(gameObject, uiCtrlObj);
    }

    /// <summary>
    /// Runs once before the window is destroyed.
    /// </summary>
    protected virtual void DestroyMenuProc()
    {
        m_guideButtons = null;
        m_curShowBtnName = null;
    }

    protected virtual void OnShowActive()
    {
    }

    protected virtual void OnHideActive()
    {
    }

    protected virtual void InitGuideButtons()
    {
    }

    /// <summary>
    /// Plays the flight that brings a newly opened button in, then runs action; the base just runs
    /// it.
    /// </summary>
    protected virtual void HandleFlyShowGuideBtn(Transform t, Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public virtual void ShowGuideButton(string name, bool show = true, EShowButtonType showbuttonType = default(EShowButtonType), Action ac = null)
    {
        Transform trans = null;
        if (m_guideButtons == null || name == null || !m_guideButtons.TryGetValue(name, out trans) || trans == null)
        {
            if (ac != null)
            {
                ac();
            }
            return;
        }
        m_curShowBtnName = show ? name : null;
        GUIHelper.ShowActive(trans, show);
        if (show)
        {
            HandleFlyShowGuideBtn(trans, ac);
        }
        else if (ac != null)
        {
            ac();
        }
    }

    public void ShowGuideButton(string name)
    {
        ShowGuideButton(name, true, default(EShowButtonType), null);
    }

    /// <summary>
    /// Switches the named guide buttons' colliders on or off; screens add their lock marks.
    /// </summary>
    public virtual void ActiveGuideButtons(string[] names, bool active)
    {
        if (m_guideButtons == null || names == null)
        {
            return;
        }
        for (int i = 0; i < names.Length; i++)
        {
            Transform trans;
            if (names[i] != null && m_guideButtons.TryGetValue(names[i], out trans) && trans != null)
            {
                Collider col = trans.GetComponent<Collider>();
                if (col != null)
                {
                    col.enabled = active;
                }
            }
        }
    }

    /// <summary>
    /// Menu prefabs are named after their menu type.
    /// </summary>
    private string GetPrefabName()
    {
        return MyMenuType != GUIMenuConfig.E_UINameType.Unknow ? MyMenuType.ToString() : GetComponentName();
    }

    public GameObject GetWinObj()
    {
        return uiCtrlObj;
    }

    public string GetWinObjName()
    {
        return uiCtrlObj != null ? uiCtrlObj.name : string.Empty;
    }

    public string GetComponentName()
    {
        return typeof(T).Name;
    }

    public GameObject GetLogicCtrObj()
    {
        return gameObject;
    }
}
