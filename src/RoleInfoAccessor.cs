/*
 * Holds the scene references the role info window reads: the panels whose depth it sets, the slot
 * visitors, the model view and the wing and artifact tip handlers.
 */
using UnityEngine;

public class RoleInfoAccessor : UIAccessorBase
{
    public UIPanel PanelRoot;

    /// <summary>
    /// Slots 0 to 7 are equipment, 8 the guardian, 9 the wing and 10 the artifact, as RoleInfoUI
    /// fills them.
    /// </summary>
    public UIVisitor[] m_equipments;
    public Transform EquipTipRoot;
    public UIModleView ModelRoot;
    public ForceRankWingPress m_wingPress;
    public UILabel FriendName;
    public ArtifactTipUI m_ArtifactPress;

    public UIPanel tipPanel;
    public UILabel FriendLevel;
    public UILabel FriendForce;
}
