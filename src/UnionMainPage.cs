using UnityEngine;

/// <summary>
/// The union screen's main page: without a union the page to found or join one, in a union its
/// details and members.
/// </summary>
public class UnionMainPage : MonoBehaviour
{
    public UnionJoinPage m_JoinPage;
    public UnionInfoPage m_InfoPage;
}
