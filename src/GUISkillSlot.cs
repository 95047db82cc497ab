using UnityEngine;
using System;

/// <summary>
/// A skill cell of the skill page: shows one skill of its handler and reports a click with that
/// skill. Skills are not dragged between these cells.
/// </summary>
public class GUISkillSlot : GUIDragSlotBase
{
    public int m_slotID;
    public GUISkillInfoHandler m_skillHandler;
    public Action<SkillInfo> OnClickSkill;

    public SkillInfo m_skill { get; set; }

    public override int SlotIndex
    {
        get { return m_slotID; }
    }

    /// <summary>
    /// The skill handler restarts the cell's refresh when the page comes back.
    /// </summary>
    public new void OnEnable()
    {
        base.OnEnable();
    }

    protected override DragItemBase Replace(DragItemBase item)
    {
        return null;
    }

    protected override bool CanReplace(DragItemBase item)
    {
        return false;
    }

    protected override void OnClick()
    {
        if (OnClickSkill != null)
        {
            OnClickSkill(m_skill);
        }
    }
}
