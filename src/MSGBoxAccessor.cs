using UnityEngine;

/// <summary>
/// Widgets of the message box prefab.
/// </summary>
public class MSGBoxAccessor : UIAccessorBase
{
    public UIPanel m_Panel;
    public UILabel m_TitleLabel;
    public UILabel m_MsgLabel;
    public UILabel m_CostLabel;
    public GameObject m_OkBtn;
    public UILabel m_OkLabel;
    public GameObject m_CancelBtn;
    public UILabel m_CancelLabel;
    public UISprite m_RechargeIcon;
    /// <summary>
    /// "Don't ask again" tick, shown only for boxes opened with an ignore key.
    /// </summary>
    public UIToggle m_IgnoreToggle;
}
