using UnityEngine;

/// <summary>
/// Widgets of the EquipTempleUI screen's prefab, as its screen logic reads them.
/// </summary>
public class EquipTempleUIAccessor : UIAccessorBase
{
    public UIVisitor m_angrySkillHintVistor;
    public Transform m_equipGatherRoot;
    public UITableEX m_roomEx;
    public Transform m_skillSelectTip;
    public GameObject m_leftArrow;
    public GameObject m_rightArrow;
    public UITableEX m_angrySelectEx;
    public Transform m_angrySkillHint;
    public GameObject m_roomCollider;
    public GameObject m_skillUpArrow;
    public GameObject m_skillDownArrow;
    public UILabel m_skillSelectTiplbl;
}
