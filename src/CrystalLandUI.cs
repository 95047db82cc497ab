using UnityEngine;

/// <summary>
/// The crystal land's screen, opened by the main screen's entrance and the routine task
/// (GlobalEvent.OpenCrystalLandUI): the role's gathers left, and the enter button that starts
/// gathering on the first line (the battle screen's line list changes it there).
/// </summary>
public class CrystalLandUI : UILogicBase<CrystalLandUI>
{
    /// <summary>The line the enter button goes to (lines count from 1).</summary>
    private const int FirstLine = 1;

    public CrystalLandAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuCrystalLand; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<CrystalLandAccessor>();
        }
        GUIHelper.RegistButtonEvent(m_accessor.m_EnterBtn.gameObject, go => GUIGlobalEventHandler.Instance().SetCrystalLandEnterGame(FirstLine));
    }

    protected override void OnShowActive()
    {
        base.OnShowActive();
        m_accessor.m_lblLeftTimes.text = GUIHelper.ParseStringTable(1050542) + MyPlayerInfo.Instance().CrystalGatherLeftTimes;
    }

    void CloseBtnOnClick(GameObject go)
    {
        Hide();
    }
}
