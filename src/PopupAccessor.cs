using UnityEngine;

/// <summary>
/// Widgets of the notice popup: a tab per page (copies of m_tabPrefab under m_tabGrid, label 0
/// the tab's title) and the shown page's title and text.
/// </summary>
public class PopupAccessor : UIAccessorBase
{
    public UIGrid m_tabGrid;
    public UIVisitor m_tabPrefab;
    public UILabel m_titleLabel;
    public UILabel m_contentLabel;
}
