using UnityEngine;
using System;

/// <summary>
/// A skill cell of the skill page: shows one skill of its handler and reports a click with that
/// skill. A skill dragged from the skill list onto an equip cell is equipped in that slot; one
/// dragged from an equip cell onto another changes places with it, and onto the list comes off.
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

    /// <summary>
    /// A drag picks up the cell's skill: the cell is where the drop takes it from.
    /// </summary>
    protected override void OnDrag(Vector2 delta)
    {
        if (enableDrag && m_skill != null)
        {
            s_lastGUIItemSlot = this;
        }
    }

    protected override bool OnDrop(GameObject go)
    {
        GUISkillSlot from = s_lastGUIItemSlot as GUISkillSlot;
        s_lastGUIItemSlot = null;
        if (!enableDrag || from == null || from == this || from.m_skill == null)
        {
            return false;
        }
        GUISkillInfoHandler equip = ComponentSingleton<SkillUI>.Ins.m_SkillEquipHandler;
        if (m_skillHandler == equip)
        {
            if (from.m_skillHandler == equip)
            {
                GUIGlobalEventHandler.Instance().RequestCoverSkill(from.m_slotID, m_slotID);
            }
            else
            {
                GUIGlobalEventHandler.Instance().RequestEquipSkill(from.m_skill.position, m_slotID);
            }
        }
        else if (from.m_skillHandler == equip)
        {
            GUIGlobalEventHandler.Instance().RequestUnloadSkill(from.m_slotID);
        }
        return true;
    }
}
