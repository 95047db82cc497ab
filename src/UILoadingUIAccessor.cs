using UnityEngine;

/// <summary>
/// Widgets of the waiting spinner: its panel and the progress or info line.
/// </summary>
public class UILoadingUIAccessor : UIAccessorBase
{
    public UIPanel m_Panel;
    public UILabel m_InfoLabel;
}
