using UnityEngine;

/// <summary>
/// The union screen's second-level page: one of donating, the union's shop, its boss and its
/// manors at a time.
/// </summary>
public class UnionSecondPage : MonoBehaviour
{
    public UnionDonatePage m_DonatePage;
    public UnionShopPage m_ShopPage;
    public UnionBossPage m_BossPage;
    public UnionManorPage m_ManorPage;
}
