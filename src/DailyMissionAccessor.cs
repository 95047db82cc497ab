using UnityEngine;

/// <summary>
/// Widgets of the daily mission screen: a list per tab (copies of m_itemPrefab: label 0 what it
/// asks, label 1 its reward, button 0 takes it) and the counts of the action points and
/// strengthen rewards that can be taken.
/// </summary>
public class DailyMissionAccessor : UIAccessorBase
{
    public UIGrid m_reachLevelGrid;
    public UIGrid m_actionPointGrid;
    public UIGrid m_strengthGrid;
    public UIVisitor m_itemPrefab;
    public UILabel m_apTipLabel;
    public UILabel m_strengthTipLabel;
}
