/*
 * Shows one of two child roots of the lottery menu, the drawing part or the result part, with a
 * tip line, as the global event asks. It subscribes when built, starts on the drawing part with an
 * empty tip, and unsubscribes when destroyed.
 */
using UnityEngine;

/// <summary>
/// The devil square lottery: the manager switches it between drawing and the result, with a tip.
/// </summary>
public class DevilSquareLotteryUI : UILogicBase<DevilSquareLotteryUI>
{
    public enum EType
    {
        IsLottery,
        IsResult,
    }

    public DevilSquareLotteryAccessor m_accessor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuDevilSquareLottery; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<DevilSquareLotteryAccessor>();
        }
        GUIGlobalEvent.Instance().OnSetDevilSquareLotteryChildUI += SetChildUI;
        SetChildUI(EType.IsLottery, string.Empty);
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSetDevilSquareLotteryChildUI -= SetChildUI;
        base.DestroyMenuProc();
    }

    private void SetChildUI(EType type, string tip)
    {
        // Each type shows exactly one root, and the tip text is overwritten on every switch.
        GUIHelper.ShowActive(m_accessor.m_LotteryRoot, type == EType.IsLottery);
        GUIHelper.ShowActive(m_accessor.m_ResultRoot, type == EType.IsResult);
        m_accessor.m_TipLabel.text = tip;
    }
}
