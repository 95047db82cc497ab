using UnityEngine;

/// <summary>
/// The MOL point-card recharge screen: shows the result of a recharge, and the mark for the
/// multiplied first recharge while the server says it still applies (GameStateCity's
/// m_MOLChargeTag). Widgets: the window's visitor; label 0 the result, sprite 0 the mark.
/// </summary>
public class MOLPayUI : UILogicBase<MOLPayUI>
{
    private UIVisitor m_visitor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuMOLPay; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        m_visitor.labels[0].text = string.Empty;
        UpdateMiltiTag();
    }

    /// <summary>
    /// errorCode 0 is success; otherwise the server's message is shown.
    /// </summary>
    public void MOLPayResult(GCMolRechargeRst msg)
    {
        if (msg.errorCode == 0)
        {
            m_visitor.labels[0].text = string.Empty;
            Hide(true);
            return;
        }
        m_visitor.labels[0].text = msg.errorMsg;
    }

    public void UpdateMiltiTag()
    {
        bool multi = GameStateCity.Instance() != null && GameStateCity.Instance().m_MOLChargeTag != 0;
        m_visitor.sprites[0].enabled = multi;
    }
}
