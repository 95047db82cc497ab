using UnityEngine;

/// <summary>
/// Donating to the union: a row per kind of donation (what it costs and earns), the union's
/// money, the donations of the day and the role's contribution.
/// </summary>
public class UnionDonatePage : MonoBehaviour
{
    public UITableEX m_donateEX;
    public UILabel m_moneyLabel;
    public UILabel m_donateTimesLabel;
    public UILabel m_contributionLabel;
}
