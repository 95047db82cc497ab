using UnityEngine;

/// <summary>
/// The waiting spinner over everything while a reply is awaited. showTime tells how long it has
/// been up (the director reconnects when it stays too long); SetEndTime closes it by itself after
/// a while.
/// </summary>
public class UILoadingUI : UILogicBase<UILoadingUI>
{
    public UILoadingUIAccessor m_accessor;

    private float m_showStart;
    private float m_endTime;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuUILoading; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    /// <summary>
    /// Seconds the spinner has been up; 0 while it is not.
    /// </summary>
    public float showTime
    {
        get { return IsShowAndActive() ? Time.realtimeSinceStartup - m_showStart : 0f; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<UILoadingUIAccessor>();
        }
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_Panel, (int)GUIMenuConfig.TopMenuDepth.UILoadingDepth);
        GUIHelper.SetRenderQueue(m_accessor.m_Panel, GUIMenuConfig.E_RenderQueueStartAt.UILoading);
        m_accessor.m_InfoLabel.text = string.Empty;
    }

    protected override void OnShowActive()
    {
        base.OnShowActive();
        m_showStart = Time.realtimeSinceStartup;
        m_endTime = 0f;
    }

    public void SetEndTime(float seconds)
    {
        m_endTime = Time.realtimeSinceStartup + seconds;
    }

    public void ClearEndTime()
    {
        m_endTime = 0f;
    }

    public void updateInfo(string info)
    {
        if (IsShow && m_accessor != null)
        {
            m_accessor.m_InfoLabel.text = info;
        }
    }

    void Update()
    {
        if (m_endTime > 0f && Time.realtimeSinceStartup >= m_endTime)
        {
            m_endTime = 0f;
            Hide(true);
        }
    }
}
