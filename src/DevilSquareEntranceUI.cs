using UnityEngine;

/// <summary>
/// The entrance screen of the devil square: the tries left today (from the city's info reply),
/// the start button (enters the square) and the close button.
/// </summary>
public class DevilSquareEntranceUI : UILogicBase<DevilSquareEntranceUI>
{
    /// <summary>labels[0]: tries left of the day's tries; labels[1]: the best wave; buttons[0]: start; buttons[1]: close.</summary>
    public UIVisitor m_visitor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDevilSquareEntrance; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        }
        GUIGlobalEvent.Instance().OnSetDevilSquareChallengeTimes += SetChallengeTimes;
        GUIHelper.RegistButtonEvent(m_visitor.buttons[0].gameObject, go => GUIGlobalEventHandler.Instance().SetDevilSquareStartBattle());
        GUIHelper.RegistButtonEvent(m_visitor.buttons[1].gameObject, go => GUIGlobalEventHandler.Instance().SetDevilSquareClose());
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSetDevilSquareChallengeTimes -= SetChallengeTimes;
        base.DestroyMenuProc();
    }

    private void SetChallengeTimes(int leftTimes, int maxTimes, int defeatWave)
    {
        m_visitor.labels[0].text = leftTimes + "/" + maxTimes;
        m_visitor.labels[1].text = defeatWave.ToString();
    }
}
