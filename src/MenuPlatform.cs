using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// What MenuPlatform reads of an open screen.
/// </summary>
public interface IMenuEntry : IMenu
{
    GUIMenuConfig.E_UINameType MenuType { get; }
    bool InUIList { get; }
    bool CoversGameCamera { get; }
    bool IsShow { get; }
}

/// <summary>
/// The UI root: holds the menu camera and the built menus in the order they were shown (the last
/// active one is on top), closes and caches them around battles, hands out panel depths and owns
/// the joystick.
/// </summary>
public class MenuPlatform : ComponentSingleton<MenuPlatform>
{
    private const int UI_LAYER = 8;

    public UIRoot mRoot;
    public Camera m_MenuCamera;
    // The game camera turned off under a full-screen menu.
    private Camera m_coveredCamera;

    public float _virtualScreenWidth;
    public float _virualScreeenHeight;
    /// <summary>
    /// World-space x (min, max) and y (min, max) of the virtual screen.
    /// </summary>
    public Vector2 NGUIXScreenWorldSpaceVector;
    public Vector2 NGUIYScreenWorldSpaceVector;

    /// <summary>
    /// Which page a quick link from the level failure screen asks the next menu to open (0 none).
    /// </summary>
    public int LevelFailureQuickMark;

    public int LastDepth;
    public int MaxPanelDepth;

    public EasyJoystick GameJoystick;
    public bool GameJoystickActive;
    public event Action OnActiveEasyTouchGameObject;

    private List<IMenuEntry> m_OpenMenus = new List<IMenuEntry>();
    private List<IMenuEntry> m_CacheMenus = new List<IMenuEntry>();
    private GameObject m_EasyRoot;
    private GameObject m_AnimationBlock;
    private GameObject m_ClickAndPressing;

    void Awake()
    {
        GameObject rootGo = new GameObject("UI Root");
        DontDestroyOnLoad(rootGo);
        rootGo.layer = UI_LAYER;
        mRoot = rootGo.AddComponent<UIRoot>();
        GameObject camGo = new GameObject("Camera");
        camGo.layer = UI_LAYER;
        camGo.transform.parent = rootGo.transform;
        m_MenuCamera = camGo.AddComponent<Camera>();
        camGo.AddComponent<UICamera>();

        _virualScreeenHeight = mRoot.activeHeight > 0 ? mRoot.activeHeight : 720f;
        _virtualScreenWidth = Screen.height > 0 ? (float)Screen.width * _virualScreeenHeight / Screen.height : _virualScreeenHeight;
        float scale = 2f / _virualScreeenHeight;
        rootGo.transform.localScale = new Vector3(scale, scale, scale);
        NGUIXScreenWorldSpaceVector = new Vector2(-_virtualScreenWidth * 0.5f * scale, _virtualScreenWidth * 0.5f * scale);
        NGUIYScreenWorldSpaceVector = new Vector2(-1f, 1f);

        ReCreateEasyRoot();
    }

    /// <summary>
    /// The built menus, the last shown last (what the Player's "show" lists).
    /// </summary>
    public IList<IMenuEntry> OpenMenus
    {
        get { return m_OpenMenus.AsReadOnly(); }
    }

    public void AddMenu(IMenuEntry menu)
    {
        m_OpenMenus.Remove(menu);
        m_OpenMenus.Add(menu);
    }

    /// <summary>
    /// A destroyed menu gives its panel depths back: the highest depth becomes that of the menus
    /// still built.
    /// </summary>
    public void RemoveMenu(IMenuEntry menu)
    {
        m_OpenMenus.Remove(menu);
        MaxPanelDepth = 0;
        for (int i = 0; i < m_OpenMenus.Count; i++)
        {
            GameObject win = m_OpenMenus[i].GetWinObj();
            if (win == null)
            {
                continue;
            }
            UIPanel[] panels = win.GetComponentsInChildren<UIPanel>(true);
            for (int j = 0; j < panels.Length; j++)
            {
                MaxPanelDepth = Mathf.Max(MaxPanelDepth, panels[j].depth);
            }
        }
    }

    /// <summary>
    /// The most recently shown built menu of that type, or null.
    /// </summary>
    public IMenuEntry FindOpenMenu(GUIMenuConfig.E_UINameType type)
    {
        for (int i = m_OpenMenus.Count - 1; i >= 0; i--)
        {
            if (m_OpenMenus[i].MenuType == type && m_OpenMenus[i].IsShow)
            {
                return m_OpenMenus[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The menu whose window holds trans, or Unknow.
    /// </summary>
    public GUIMenuConfig.E_UINameType GetMenuTypeOf(Transform trans)
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            for (int i = 0; i < m_OpenMenus.Count; i++)
            {
                GameObject win = m_OpenMenus[i].GetWinObj();
                if (win != null && win.transform == t)
                {
                    return m_OpenMenus[i].MenuType;
                }
            }
        }
        return GUIMenuConfig.E_UINameType.Unknow;
    }

    public bool IsMenuShow(GUIMenuConfig.E_UINameType type)
    {
        IMenuEntry menu = FindOpenMenu(type);
        return menu != null && menu.IsShowAndActive();
    }

    public void HideMenu(GUIMenuConfig.E_UINameType type)
    {
        IMenuEntry menu = FindOpenMenu(type);
        if (menu != null)
        {
            menu.Hide(true);
        }
    }

    /// <summary>
    /// True when the last shown menu that takes part in the menu order is of this type.
    /// </summary>
    public bool JudgeUIIsTop(GUIMenuConfig.E_UINameType type)
    {
        for (int i = m_OpenMenus.Count - 1; i >= 0; i--)
        {
            if (m_OpenMenus[i].InUIList && m_OpenMenus[i].IsShowAndActive())
            {
                return m_OpenMenus[i].MenuType == type;
            }
        }
        return false;
    }

    public bool JudgeMainUIIsTopest()
    {
        return JudgeUIIsTop(GUIMenuConfig.E_UINameType.MenuMainUI);
    }

    /// <summary>
    /// Closes every listed menu and remembers them for OpenAllCacheMenus; with _destroy the windows
    /// are destroyed, else only hidden.
    /// </summary>
    public void CloseAndCacheMenus(bool _destroy = false)
    {
        List<IMenuEntry> menus = new List<IMenuEntry>(m_OpenMenus);
        for (int i = 0; i < menus.Count; i++)
        {
            if (!menus[i].InUIList || !menus[i].IsShowAndActive())
            {
                continue;
            }
            if (!m_CacheMenus.Contains(menus[i]))
            {
                m_CacheMenus.Add(menus[i]);
            }
            menus[i].Hide(_destroy);
        }
        if (Logger.ms_bEnabled)
        {
            Logger.Log("CloseAndCacheMenus: " + m_CacheMenus.Count);
        }
    }

    public void OpenAllCacheMenus()
    {
        List<IMenuEntry> menus = new List<IMenuEntry>(m_CacheMenus);
        m_CacheMenus.Clear();
        for (int i = 0; i < menus.Count; i++)
        {
            if (!menus[i].IsShowAndActive())
            {
                menus[i].Show();
            }
        }
    }

    public void CloseAllMenu()
    {
        m_CacheMenus.Clear();
        List<IMenuEntry> menus = new List<IMenuEntry>(m_OpenMenus);
        for (int i = menus.Count - 1; i >= 0; i--)
        {
            menus[i].Hide(true);
        }
        m_OpenMenus.Clear();
        MaxPanelDepth = 0;
        LastDepth = 0;
    }

    /// <summary>
    /// Gives the panels depths above depth in their own order; depth ends at the highest one.
    /// </summary>
    public void UpdateMaxDepth(List<UIPanel> panels, ref int depth)
    {
        panels.Sort((a, b) => a.depth.CompareTo(b.depth));
        for (int i = 0; i < panels.Count; i++)
        {
            depth++;
            panels[i].depth = depth;
        }
        if (depth > MaxPanelDepth)
        {
            MaxPanelDepth = depth;
        }
    }

    public void SetLastModalMaxDepth(int depth)
    {
        LastDepth = depth;
    }

    /// <summary>
    /// The game camera stays off while a shown menu covers the whole screen.
    /// </summary>
    public void CheckCameraMark()
    {
        bool covered = false;
        for (int i = 0; i < m_OpenMenus.Count; i++)
        {
            if (m_OpenMenus[i].CoversGameCamera && m_OpenMenus[i].IsShowAndActive())
            {
                covered = true;
                break;
            }
        }
        // A disabled camera is no longer Camera.main: the one turned off is kept to turn it on.
        Camera gameCamera = m_coveredCamera != null ? m_coveredCamera : Camera.main;
        if (gameCamera != null && gameCamera != m_MenuCamera)
        {
            gameCamera.enabled = !covered;
            m_coveredCamera = covered ? gameCamera : null;
        }
    }

    public bool IsInXScreenLeftSide(Transform trans)
    {
        return trans.position.x < mRoot.transform.position.x;
    }

    public void ActiveUICamera()
    {
        m_MenuCamera.gameObject.SetActive(true);
        m_MenuCamera.enabled = true;
    }

    public bool IsUICameraActive()
    {
        return m_MenuCamera.gameObject.activeInHierarchy && m_MenuCamera.enabled;
    }

    public void UnloadAsset()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Builds the joystick root anew (the old one goes with its scene).
    /// </summary>
    public void ReCreateEasyRoot()
    {
        if (m_EasyRoot != null)
        {
            Destroy(m_EasyRoot);
        }
        m_EasyRoot = new GameObject("EasyTouchRoot");
        m_EasyRoot.transform.parent = mRoot.transform;
        GameJoystick = m_EasyRoot.AddComponent<EasyJoystick>();
        ActiveEasyJoystick(false);
    }

    public void ActiveEasyJoystick(bool active)
    {
        GameJoystickActive = active;
        if (GameJoystick != null)
        {
            GameJoystick.enabled = active;
        }
    }

    public void ActiveEasyTouchTrans()
    {
        if (m_EasyRoot != null)
        {
            m_EasyRoot.SetActive(true);
        }
        if (OnActiveEasyTouchGameObject != null)
        {
            OnActiveEasyTouchGameObject();
        }
    }

    /// <summary>
    /// A full-screen blocker that swallows clicks while a menu animation plays.
    /// </summary>
    public void ActiveAnimationBlock(bool active)
    {
        if (m_AnimationBlock == null)
        {
            if (!active)
            {
                return;
            }
            m_AnimationBlock = new GameObject("AnimationBlock");
            m_AnimationBlock.layer = UI_LAYER;
            m_AnimationBlock.transform.parent = mRoot.transform;
            m_AnimationBlock.AddComponent<BoxCollider>();
        }
        m_AnimationBlock.SetActive(active);
    }

    /// <summary>
    /// A full-screen catcher that tells clicks from long presses anywhere on the screen.
    /// </summary>
    public void RigestClickAndPressingEvent(UIEventListener.VoidDelegate onClick, UIEventListener.BoolDelegate onPressing)
    {
        RemoveClickAndPressingCommpont();
        m_ClickAndPressing = new GameObject("ClickAndPressing");
        m_ClickAndPressing.layer = UI_LAYER;
        m_ClickAndPressing.transform.parent = mRoot.transform;
        m_ClickAndPressing.AddComponent<BoxCollider>();
        ClickAndPressingButton button = m_ClickAndPressing.AddComponent<ClickAndPressingButton>();
        button.onClick = onClick;
        button.onPressingEvent = onPressing;
    }

    public void RemoveClickAndPressingCommpont()
    {
        if (m_ClickAndPressing != null)
        {
            Destroy(m_ClickAndPressing);
            m_ClickAndPressing = null;
        }
    }
}
