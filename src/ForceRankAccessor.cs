/*
 * Holds the ForceRank prefab's widget references, filled from the inspector, plus SetRank, which
 * shows either a medal sprite or a number for a rank. Either widget passed to SetRank may be null;
 * the other is still updated.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Widgets of the ForceRank screen's prefab, as its screen logic reads them.
/// </summary>
public class ForceRankAccessor : UIAccessorBase
{
    public UISprite[] TagSprite;
    public UIVisitor[] m_equipments;
    public UILabel SelfForceLabel;
    public UILabel LevelLabel;
    public UILabel SelfNameLabel;
    public UIVisitor m_petDetailInfoPanel;
    public GameObject Template;
    public Transform EquipRoot;
    public UIModleView ModelRoot;
    public GameObject SelfGo;
    public ArtifactTipUI m_ArtifactPress;
    public UILabel TargetNameLabel;
    public UILabel TargetForceLabel;
    public UISprite TargetRankSprite;
    public UILabel TargetRankLabel;
    public UISprite TitleSprite;
    public GameObject Template2;
    public List<EquipCastToggle> toggles;
    public GameObject SwitchBtn;
    public GameObject UnionBillGo;
    public GameObject PetDetailInfoGo;
    public UISprite SelfRankSprite;
    public UILabel SelfRankLabel;
    public UIWrapContentAssist WingWrapContent;
    public UIWrapContentAssist PetWrapContent;
    public UIWrapContentAssist ArtifactWrapContent;
    public UIWrapContentAssist GoldWrapContent;
    public GameObject ForcePanel;
    public GameObject LevelPanel;
    public GameObject UnionPanel;
    public GameObject WingPanel;
    public GameObject PetPanel;
    public GameObject ArtifactPanel;
    public GameObject GoldPanel;
    public UIWrapContentAssist ForceWrapContent;
    public UIWrapContentAssist LevelWrapContent;
    public UIVisitor m_petStars;
    public Transform SelfForceSprite;
    public GameObject TitleRoot;
    public UILabel SwitchRoleLabel;
    public Transform TipRoot;
    public ForceRankWingPress m_wingPress;
    public UIWrapContentAssist UnionWrapContent;

    /// <summary>
    /// Ranks 1 to 3 show their medal sprite; other ranks show the number, and 0 (unranked) a dash.
    /// </summary>
    public void SetRank(int rank, UISprite rankSprite, UILabel rankLabel)
    {
        // Only ranks 1 to 3 earn a medal; rank 4 shows the label "4", and rank 0 or a negative
        // rank shows "-".
        bool medal = rank >= 1 && rank <= 3;
        if (rankSprite != null)
        {
            GUIHelper.ShowActive(rankSprite.transform, medal);
            if (medal)
            {
                // These sprite names must exist in the sprite's atlas for the medal to draw.
                rankSprite.spriteName = rank == 1 ? "1st" : (rank == 2 ? "2nd" : "3rd");
            }
        }
        if (rankLabel != null)
        {
            GUIHelper.ShowActive(rankLabel.transform, !medal);
            // The text is set even when the label is hidden, so for rank 2 the label holds "2"
            // while only the sprite shows.
            rankLabel.text = rank > 0 ? rank.ToString() : "-";
        }
    }
}
