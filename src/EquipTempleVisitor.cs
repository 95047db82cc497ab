using UnityEngine;

/// <summary>
/// A room, equipment hole or skill cell of the equipment temple page.
/// </summary>
public class EquipTempleVisitor : UIVisitor
{
    public Transform[] trans;
    public GameObject goVFX { get; set; }
    public UISprite m_vipFrame;
    public UIModleView uiModelView;
    public int SkillIndex;
    public int EquipHoleIndex;
}
