using UnityEngine;

/// <summary>
/// Widgets of the achievement screen: a row per achievement group (copies of m_itemPrefab under
/// m_grid: label 0 the name, 1 the progress, 2 the reward, button 0 takes the reward).
/// </summary>
public class AchievementAccessor : UIAccessorBase
{
    public UIGrid m_grid;
    public UIVisitor m_itemPrefab;
}
