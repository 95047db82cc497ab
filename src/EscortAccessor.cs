/*
 * Carries no logic, only public references that Unity fills from the prefab's inspector for the
 * Escort screen to read. Renaming a field breaks its serialized link, so it stays null until it is
 * assigned again in the prefab.
 */
using UnityEngine;

/// <summary>
/// Widgets of the Escort screen's prefab, as its screen logic reads them.
/// </summary>
public class EscortAccessor : UIAccessorBase
{
    public UIVisitor m_NeedItemIconinfo;
    public UIVisitor m_LootInfo;
    public Transform m_boxRewardTip;
    /// <summary>
    /// The three escort item objects go with m_escortitem1label to m_escortitem3label, matched by
    /// their number.
    /// </summary>
    public GameObject m_escortitem1;
    public GameObject m_escortitem2;
    public GameObject m_escortitem3;
    public GameObject m_showLootItemNode;
    public GameObject m_lootgetItemgo;
    public Transform m_highlighttf;
    public UIModleView m_ModleView;
    public GameObject m_Escortbtn;
    public EscortRuler m_Escortruler;
    public UILabel m_EscorTimesLabel;
    public GameObject m_carsNode;
    public GameObject m_RewardTipitemnode;
    public UIPanel m_LootPanel;
    public UIPanel m_SelectPanel;
    public Transform m_helpenood;
    public GameObject m_ChangeListbtn;
    public GameObject m_exitEscortUIbtn;
    public UILabel m_plundercountLabel;
    public UILabel m_crystalescortTimesLabel;
    public GameObject m_DartCargo;
    public GameObject m_TipItem;
    public GameObject m_StartLootBtn;
    public GameObject m_HaveEscortRoot;
    public GameObject m_Cancelbtn;
    public GameObject m_startEscortUIbtn;
    public GameObject m_startCrystalEscortbtn;
    public UILabel m_CrystalNeedNumLabel;
    public UILabel m_escortitem1label;
    public UILabel m_escortitem2label;
    public UILabel m_escortitem3label;
    public UILabel m_CurrentEscortTypeLabel;
}
