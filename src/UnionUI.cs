using UnityEngine;

/// <summary>
/// The union screen: a main page and a second-level page over it; going back closes the second
/// page.
/// </summary>
public class UnionUI : UILogicBase<UnionUI>
{
    public UnionUIAccessor m_accessor;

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
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<UnionUIAccessor>();
        }
        SecondBackBtnOnClick();
    }

    public void SecondBackBtnOnClick()
    {
        if (!IsShow)
        {
            return;
        }
        GUIHelper.ShowActive(m_accessor.m_SecondPage, false);
        GUIHelper.ShowActive(m_accessor.m_MainPage, true);
    }

    // The close button leaves the union system (its handlers go, the main screen comes back).
    public void CloseBtnOnClick()
    {
        UnionManager.Instance().OnExit();
    }
}
