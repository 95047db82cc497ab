using UnityEngine;

/// <summary>
/// The role's union: its name, number, members, declaration and money, the role's contribution,
/// and the member rows. A member's row opens the member's options (the member's name; removing
/// the member from the union). The announcement is written in its input; the owner disbands the
/// union.
/// </summary>
public class UnionInfoPage : MonoBehaviour
{
    public UILabel m_nameLabel;
    public UILabel m_idLabel;
    public UILabel m_memberCountLabel;
    public UILabel m_declarationLabel;
    public UILabel m_moneyLabel;
    public UILabel m_contributionLabel;
    public UITableEX m_memberEX;
    public UnionMemberOption m_memberOption;
    public UIInput m_declarationInput;
}
