using UnityEngine;

/// <summary>
/// Widgets of the got-items popup: its title and a row per item (copies of m_itemPrefab under
/// m_grid: sprite 0 the icon, 1 its frame, label 0 the name, 1 the count).
/// </summary>
public class ItemPopupAccessor : UIAccessorBase
{
    public UILabel m_titleLabel;
    public UIGrid m_grid;
    public UIVisitor m_itemPrefab;
}
