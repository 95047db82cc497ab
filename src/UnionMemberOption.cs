using UnityEngine;

/// <summary>
/// The options of a member of the role's union, opened from the member's row: the member's name
/// and the button that removes the member from the union.
/// </summary>
public class UnionMemberOption : MonoBehaviour
{
    public UILabel m_nameLabel;
}
