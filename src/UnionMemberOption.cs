using UnityEngine;

/// <summary>
/// The options of a member of the role's union, opened from the member's row: the member's name
/// and the buttons that remove the member from the union or hand the union over to the member.
/// </summary>
public class UnionMemberOption : MonoBehaviour
{
    public UILabel m_nameLabel;
}
