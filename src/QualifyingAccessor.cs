using UnityEngine;

/// <summary>
/// References for the ranked challenge screen: the role's rank, counts, prayer and reward, the
/// rivals, the rank list and records pages and a rank row's role view, all set in the prefab.
/// </summary>
public class QualifyingAccessor : UIAccessorBase
{
    public UILabel m_lblMyRank;
    public UILabel m_lblMyName;
    public UILabel m_lblMyForce;
    public UILabel m_lblWorship;
    public UILabel m_lblHonor;
    public UILabel m_lblRemainCount;
    public UILabel m_lblAgainTime;
    public UILabel m_lblAwardTime;
    public UILabel m_lblPrayBuff;
    public UILabel m_lblReward;
    public UIVisitor[] m_challengePlayers;
    public UnityEngine.Transform m_rankRoot;
    public UIVisitor[] m_rankPlayers;
    public UnityEngine.Transform m_recordRoot;
    public UIVisitor[] m_records;
    public UnityEngine.Transform m_roleRoot;
    public UILabel m_lblRoleName;
    public UILabel m_lblRoleRank;
    public UILabel m_lblRoleForce;
    public UIVisitor[] m_roleEquips;
    public UnityEngine.Transform m_modelRoot;
    public UnityEngine.Transform m_helpButton;
}
