using UnityEngine;

/// <summary>
/// Widgets of the signet's element bag: a row per element of the signet's type (copies of
/// m_itemPrefab under m_grid: sprite 0 the icon, 1 its frame, label 0 the name, 1 the count).
/// </summary>
public class ArtifactSignetsBagAccessor : UIAccessorBase
{
    public UIGrid m_grid;
    public UIVisitor m_itemPrefab;
}
