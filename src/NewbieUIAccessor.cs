using UnityEngine;

/// <summary>
/// Widgets of the tutorial overlay: the frame around the guided widget, the arrow, the hint text
/// and the icon that flies to a newly opened button or skill.
/// </summary>
public class NewbieUIAccessor : UIAccessorBase
{
    public UIPanel m_Panel;
    public UISprite m_Frame;
    public UISprite m_Arrow;
    public UILabel m_MsgLabel;
    public UISprite m_FlyIcon;
}
