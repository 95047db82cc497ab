using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buffs on one actor: each buff id with who cast it and the seconds left (negative: until
/// removed). The actor ticks it every frame; Reset drops them all.
/// </summary>
public class BuffHandler
{
    private class BuffEntry
    {
        public int m_iBuffID;
        public Actor m_Caster;
        public int m_iLevel;
        public float m_fLeftTime;
    }

    private Actor m_Owner;
    private List<BuffEntry> m_listBuffs = new List<BuffEntry>();

    public BuffHandler(Actor owner)
    {
        m_Owner = owner;
    }

    public int Count
    {
        get { return m_listBuffs.Count; }
    }

    public bool HaveBuff(int iBuffID)
    {
        return m_listBuffs.Exists(b => b.m_iBuffID == iBuffID);
    }

    public void AddBuff(int iBuffID, Actor caster, int iLevel = -1, float fDuration = -1f)
    {
        if (iBuffID <= 0)
            return;
        RemoveBuff(iBuffID);
        BuffEntry entry = new BuffEntry();
        entry.m_iBuffID = iBuffID;
        entry.m_Caster = caster;
        entry.m_iLevel = iLevel;
        entry.m_fLeftTime = fDuration;
        m_listBuffs.Add(entry);
        if (Logger.ms_bEnabled) Logger.Log("[Buff] add " + iBuffID + " to " + m_Owner.ID);
    }

    public void AddBuff(uint uiBuffID, Actor caster)
    {
        AddBuff((int)uiBuffID, caster);
    }

    public void RemoveBuff(int iBuffID)
    {
        m_listBuffs.RemoveAll(b => b.m_iBuffID == iBuffID);
    }

    /// <summary>The buffs the server lists replace the ones held; a type of 0 ends the list.</summary>
    public void SyncBuffInfo(BuffInfo[] buffs)
    {
        m_listBuffs.Clear();
        if (buffs == null)
            return;
        foreach (BuffInfo info in buffs)
        {
            if (info == null || info.buffType == 0)
                break;
            AddBuff((int)info.buffType, null);
        }
    }

    public void Update()
    {
        float fDelta = m_Owner.DeltaTime;
        for (int i = m_listBuffs.Count - 1; i >= 0; --i)
        {
            BuffEntry entry = m_listBuffs[i];
            if (entry.m_fLeftTime < 0f)
                continue;
            entry.m_fLeftTime -= fDelta;
            if (entry.m_fLeftTime <= 0f)
                m_listBuffs.RemoveAt(i);
        }
    }

    public void Reset()
    {
        m_listBuffs.Clear();
    }
}
