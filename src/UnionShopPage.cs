using UnityEngine;

/// <summary>
/// The union's shop: a row per item (its name, stock and price in contribution) and the role's
/// contribution.
/// </summary>
public class UnionShopPage : MonoBehaviour
{
    public UITableEX m_shopEX;
    public UILabel m_contributionLabel;
}
