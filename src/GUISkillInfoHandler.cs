/*
 * Keeps an ordered list of GUI skill slots and maps slot IDs to the SkillInfo each slot shows.
 * Slots are registered with AddSlot, and every assign, replace or read goes through
 * GetSkillInfoSlot, which returns the first slot whose m_slotID matches, or null. A slot counts as
 * empty while its m_skill is null, and GetFirstEmptySlot returns the earliest such slot in
 * registration order. StartC calls OnEnable on every registered slot, and Clear drops all of them.
 */
using System;
using UnityEngine;

/// <summary>
/// 技能概要，更新和存储显示技能到UI的因素。
/// </summary>
public class GUISkillInfoHandler
{
    private System.Collections.Generic.List<GUISkillSlot> m_SkillSlotList = new System.Collections.Generic.List<GUISkillSlot>();


    public void AddSlot(GUISkillSlot slot)
    {
        // A slot object that is already in the list is ignored, so registering it twice still
        // leaves a single entry.
        if (!m_SkillSlotList.Contains(slot))
        {
            m_SkillSlotList.Add(slot);
        }
    }

    public GUISkillSlot GetSkillInfoSlot(int slotID)
    {
        // If two slots share an ID, only the one registered first is ever found.
        return m_SkillSlotList.Find(x => x.m_slotID == slotID);
    }

    public void AddSkillInfo(int slotID, SkillInfo skillInfo)
    {
        GUISkillSlot slot = GetSkillInfoSlot(slotID);

        if (slot != null)
        { slot.m_skill = skillInfo; }
        else
        {
            Logger.LogError("not found SkillInfo slot, Skill ID: " + skillInfo.id);
        }
    }

    public SkillInfo GetSkillInfo(int slotID)
    {
        GUISkillSlot slot = GetSkillInfoSlot(slotID);
        if(slot == null)
        {
            return null;
        }
        return slot.m_skill;
    }

    public SkillInfo Replace(int slotID, SkillInfo skillInfo)
    {
        // The previous skill is read before the new one is written, so the caller gets back
        // whatever the slot held, or null if it was empty.
        SkillInfo currSkillInfo = GetSkillInfo(slotID);

        GetSkillInfoSlot(slotID).m_skill = skillInfo;
        return currSkillInfo;
    }    

    public bool CanReplace(int slotID, SkillInfo skill)
    {
        return true;
    }


    public void Clear()
    {
        m_SkillSlotList.Clear();
    }

    public void StartC()
    {
        if (m_SkillSlotList.Count > 0)
        {
            foreach (GUISkillSlot e in m_SkillSlotList)
            {
                e.OnEnable();
            }
        }
    }

    public GUISkillSlot GetFirstEmptySlot()
    {
        GUISkillSlot guiSkillSlot = null;
        if (m_SkillSlotList.Count > 0)
        {
            for (int i = 0, n = m_SkillSlotList.Count; i < n; i++)
            {
                if (m_SkillSlotList[i].m_skill == null)
                {
                    guiSkillSlot = m_SkillSlotList[i];
                    break;
                }
            }
        }
        return guiSkillSlot;
    }
}
