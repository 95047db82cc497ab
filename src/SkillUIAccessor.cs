/*
 * Holds the skill screen's widget references for the screen logic to read: active and passive
 * skill visitors, their description roots, sliders and name labels, the skill point label and the
 * panel roots. No code here sets or checks a field, so each reference is whatever the prefab
 * assigns, and an empty one stays null.
 */
using UnityEngine;

/// <summary>
/// Widgets of the SkillUI screen's prefab, as its screen logic reads them.
/// </summary>
public class SkillUIAccessor : UIAccessorBase
{
    public UIVisitor[] m_activeVisitor;
    public UIVisitor[] m_passiveVisistor;
    public Transform[] m_psiSkillDesc;
    public UIVisitor[] m_rightTagVisitors;
    public Transform[] m_asiSkillDesc;
    public UIVisitor m_activeLadderVistor;
    public UIVisitor m_activeRightDescVisitor;
    public UIVisitor m_passiveRightDescVisitor;
    public UISprite[] m_equipSkillBg;
    public Transform m_tipRoot;
    public UIVisitor m_tipRootVisitor;
    public UIVisitor m_passiveLadderVistor;
    public UISprite m_roleWeapons;
    public GameObject m_activeBtn;
    public UILabel PlayerSkillPoint;
    public Transform ActiveGroupTransform;
    public Transform UseSkillTransform;
    public UILabel m_lblAsiName;
    public UILabel m_lblPsiName;
    public UISlider m_asiSlider;
    public UISlider m_psiSlider;
    public Transform m_ClearPoint;
    public Transform m_activePanel;
    public Transform m_pasivePanel;
    public GameObject m_PasiveBtn;
}
