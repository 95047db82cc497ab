/*
 * Holds one player's identity, appearance, combat stats and battleground fields. It is used for
 * the local player through MyPlayerInfo and for the remote players and robots that
 * PlayerInfoManager creates. Assigning an id below 1000 marks the player as a robot. The two
 * Update*Property methods build the PlayerProperty object. UpdateActorProperty derives it from the
 * job config, level, energy, equips and skills. UpdateRobotProperty starts fresh from the job
 * config and writes eight server-sent attributes. Both then apply the server MaxHP and MaxMP when
 * they are non-zero.
 */
using UnityEngine;

public class PlayerInfo
{
    private uint m_uiID;

    private uint m_uiPetInstID;

    // 是否来自跨服
    public bool isBeFromTrans = false;

    public PlayerInfo()
    {
        IsRobot = false;
        IsLeaved = false;
        IsAutoPVPRobot = false;
        Energy = 1f;
        CurrHP = uint.MaxValue; // 不接收服务器的值
        CurrMP = uint.MaxValue;
    }

    public uint ID
    {
        get
        {
            return m_uiID;
        }
        set
        {
            // In a Newbie level every value except 268435440 is ignored and the old ID is kept.
            if (GameInfo.Instance().LevelType == ELevelType.Newbie && value != 268435440u)
            {
                return;
            }
            
            m_uiID = value;
            // IsRobot is only ever set here, never cleared. Assigning an id of 1000 or more after
            // one below 1000 leaves IsRobot true; SetID behaves the same way.
            if (m_uiID < 1000)
            {
                IsRobot = true;
            }
        }
    }

    public void SetID(uint buiID)
    {
        // 在外部设置im时请调用这个函数
        m_uiID = buiID;
        // Unlike the ID setter, there is no Newbie-level check, so any value is stored.
        if (m_uiID < 1000)
        {
            IsRobot = true;
        }
    }

    public uint PetInstID
    {
        get
        {
            return m_uiPetInstID;
        }
        set
        {
            m_uiPetInstID = value;
        }
    }

    public ulong RoleID
    {
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }

    public int Level
    {
        get;
        set;
    }

    public virtual int JobID
    {
        get;
        set;
    }

    public virtual int JobType
    {
        get;
        set;
    }

    public uint UnionID
    {
        get;
        set;
    }

    public int TeamID
    {
        get;
        set;
    }

    public uint[] Skills
    {
        get;
        set;
    }

    public ItemInMsg_CSharp[] Equips
    {
        get;
        set;
    }

    public int[] Buffs
    {
        get;
        set;
    }

    public PlayerProperty Property
    {
        get;
        set;
    }

    public bool IsRobot
    {
        get;
        set;
    }

    public bool IsAutoPVPRobot
    {
        get;
        set;
    }

    public bool IsLeaved
    {
        get;
        set;
    }

    public PetOneData PetData
    {
        get;
        set;
    }

    public int TitleId
    {
        get;
        set;
    }

    public WingClientData wingData
    {
        get;
        set;
    }

    public GuardianClientData guardianData
    {
        get;
        set;
    }

    public uint SuperWingID
    {
        get;
        set;
    }

    public float Energy
    {
        get;
        set;
    }

    public uint MaxHP
    {
        get;
        set;
    }

    public uint MaxMP
    {
        get;
        set;
    }

    public uint CurrHP
    {
        get;
        set;
    }

    public uint CurrMP
    {
        get;
        set;
    }

    public int Entry
    {
        get;
        set;
    }

    public int Fighting
    {
        get;
        set;
    }

    // begin: 神域战场

    public string roleOpenID
    {
        get;
        set;
    }

    public int RoleArtifactId
    {
        get;
        set;
    }

    public int RoleArtifactRank
    {
        get;
        set;
    }

    public ECrystalGatherMode PVPMode
    {
        get;
        set;
    }

    public uint CrystalGatherLeftTimes
    {
        get;
        set;
    }

    public uint GatherTargetID
    {
        get;
        set;
    }

    public float GatherLeftTimeInSeconds
    {
        get;
        set;
    }

    public int Line
    {
        get;
        set;
    }

    public ECrossBattleGroupType SacredRuinsGroupType
    {
        get;
        set;
    }

    public ECrossBattlePlayerStatusType SacredRuinsStatusType
    {
        get;
        set;
    }

    // end

    public void UpdateActorProperty()
    {
        // Property is built from the job config only on the first call. Later calls reuse it and
        // apply level, energy, equip and skill bonuses again, so a JobID change after that point
        // does not rebuild it.
        if (Property == null)
        {
            JobConfig cfg = JobConfigManager.Instance().GetJobConfigFromCSV(JobID);
            Property = new PlayerProperty(cfg);
        }

        // Level and energy are applied first, then equip and skill bonuses, and the server HP/MP
        // are written last.
        Property.upgradeLevel(Level, Energy);

        // 属性加成
        BagManager.Instance().updateCustomEquipProperty(Property, Equips);

        // 被动技能属性加成
        SkillManager.Instance().updateCustomSkillProperty(Skills, Property);

        // 服务器下发的HP/MP
        if (MaxHP > 0)
        {
            // A MaxHP of 0, as Reset sets it, skips this step and keeps the value computed above.
            Property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_HP, MaxHP);
            // static需要加两遍
            // 要注意下!
            Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, MaxHP);
        }

        if (MaxMP > 0)
        {
            Property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_MP, MaxMP);
            // static需要加两遍
            // 要注意下!
            Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_MP, MaxMP);
        }
    }

    public void UpdateRobotProperty(float[] props)
    {
        // Always rebuilds Property, so any earlier bonuses are discarded. props must hold at least
        // eight values, in the order ATK, DEF, MAX_HP, HIT, DODGE, CRI, CRI_ADD, BLOCK, and all of
        // them go into the EQUIP slot.
        JobConfig cfg = JobConfigManager.Instance().GetJobConfigFromCSV(JobID);

        Property = new PlayerProperty(cfg);

        // 服务器下发的属性覆盖本地的
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.ATK, props[0]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.DEF, props[1]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.MAX_HP, props[2]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.HIT, props[3]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.DODGE, props[4]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.CRI, props[5]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.CRI_ADD, props[6]);
        Property.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.BLOCK, props[7]);

        // 服务器下发的HP/MP
        if (MaxHP > 0)
        {
            Property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_HP, MaxHP);
            // static需要加两遍
            // 要注意下!
            Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, MaxHP);
        }

        if (MaxMP > 0)
        {
            Property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC, E_PROPERTY.MAX_MP, MaxMP);
            // static需要加两遍
            // 要注意下!
            Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_MP, MaxMP);
        }
    }
}
