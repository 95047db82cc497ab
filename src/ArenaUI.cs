using UnityEngine;

/// <summary>
/// The ranked arena screen. It keeps the arena's rest cooldown (the server's forbidden time, from
/// the clearing-time event) even while closed, so other screens can refuse to enter during it.
/// </summary>
public class ArenaUI : UILogicBase<ArenaUI>
{
    /// <summary>
    /// Clearing-time type for the rest between ranked fights.
    /// </summary>
    private const int CLEARING_TYPE_FORBIDDEN = 0;

    /// <summary>
    /// The screen was opened to go straight on to matching.
    /// </summary>
    public bool isAutoShowMatchUI;

    private float m_cdEndTime;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuArenaPVP; }
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    public bool IsInCD
    {
        get { return Time.realtimeSinceStartup < m_cdEndTime; }
    }

    /// <summary>
    /// Whole seconds left of the rest.
    /// </summary>
    public uint RemainCDTime
    {
        get { return IsInCD ? (uint)Mathf.CeilToInt(m_cdEndTime - Time.realtimeSinceStartup) : 0u; }
    }

    void Start()
    {
        GUIGlobalEvent.Instance().OnRefreshPVPClearingTime += OnRefreshPVPClearingTime;
    }

    void OnDestroy()
    {
        GUIGlobalEvent.Instance().OnRefreshPVPClearingTime -= OnRefreshPVPClearingTime;
    }

    private void OnRefreshPVPClearingTime(int type, int time)
    {
        if (type == CLEARING_TYPE_FORBIDDEN)
        {
            m_cdEndTime = Time.realtimeSinceStartup + time;
        }
    }

    public void ShowArenaMainUI(bool showMatch)
    {
        isAutoShowMatchUI = showMatch;
    }
}
