/*
 * Keeps the PlayerInfo of other players, keyed by player id and built from server RemotePlayerInfo
 * records. Storage is the object returned by TManager<uint, PlayerInfo>.Instance() when this
 * lazily created singleton is constructed. Dict exposes that object's dictionary, while
 * DiePlayerList is a separate set held here. AddRemotePlayerInfo and AddRemoteRobotInfo both skip
 * the local player's id, copy identity fields, compute properties and attach companion data. They
 * differ in which fields they fill and in how they insert the entry.
 */
using System;
using System.Collections.Generic;

public class PlayerInfoManager
{
    private PlayerInfoManager()
    {
    }

    private static PlayerInfoManager ms_Instance;

    public static PlayerInfoManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new PlayerInfoManager();
        }
        return ms_Instance;
    }

    TManager<uint, PlayerInfo> m_PlayerInfo = TManager<uint, PlayerInfo>.Instance();

    private HashSet<uint> diePlayerList = new HashSet<uint>();

    public Dictionary<uint, PlayerInfo> Dict
    {
        get
        {
            return m_PlayerInfo.Dict;
        }
    }

    public HashSet<uint> DiePlayerList
    {
        get
        {
            return diePlayerList;
        }
    }

    public PlayerInfo AddRemotePlayerInfo(RemotePlayerInfo remote, float fEnergy = 1f, PetData petData = null, int[] buffData = null)
    {
        // 如果此远程玩家为本地玩家，则不添加
        if (remote.playerID == MyPlayerInfo.Instance().ID)
        {
            return null;
        }

        PlayerInfo info = new PlayerInfo();
        // This goes through the PlayerInfo ID setter. In a Newbie level any id other than
        // 268435440 is dropped, and the entry is then stored under id 0. Ids below 1000 mark the
        // entry as a robot.
        info.ID = remote.playerID;
        info.RoleID = remote.roleUID;
        info.Name = remote.playerRoleName;
        info.Level = remote.playerRoleLevel;
        info.JobID = JobConfigManager.Instance().GetJobIDByJobType((E_JOB_TYPE)(int)remote.playerRoleJob);
        info.JobType = (int)remote.playerRoleJob;

        info.UnionID = remote.unionID;

        // An index of 6 or more leaves Entry at 0.
        if (remote.unionFightMemberIndex < 6)
        {
            info.Entry = remote.unionFightMemberIndex;
        }

        info.TeamID = (int)remote.playerTeamNum;
        info.Equips = remote.playerEquip;
        info.Skills = remote.playerEquipSkill;
        info.Energy = fEnergy;
        info.Buffs = buffData;
        info.MaxHP = remote.playerMaxHp;
        info.MaxMP = remote.playerMaxMp;
        info.CurrHP = remote.playerCurHp;
        info.CurrMP = remote.playerCurMp;
        info.Fighting = (int)remote.playerFightNum;
        // Called only after Level, JobID, Equips, Skills, Energy and MaxHP/MaxMP are set, because
        // UpdateActorProperty reads all of them. The pet property below takes the resulting
        // info.Property.
        info.UpdateActorProperty();
        info.TitleId = remote.titleID;
        info.SuperWingID = remote.wingDressID;
        // begin: 神域战场
        info.RoleArtifactId = remote.artifactData.artifactID;
        info.RoleArtifactRank = remote.artifactData.artifactRank;
        info.SacredRuinsGroupType = (ECrossBattleGroupType)(remote.crossBattleGroupType);
        // end

        info.PetData = new PetOneData();

        // PetData is always attached, but it is filled only when petData has a nonzero type;
        // otherwise it stays an empty PetOneData.
        if (petData != null && petData.petType != 0)
        {
            info.PetData.cfg = PetConfigManager.Instance().GetPetConfig(petData.petType);
            info.PetData.maxHp = petData.petMaxHp;
            info.PetData.currHp = petData.petMaxHp;
            info.PetData.evoLevel = petData.evolutionLevel;
            uint[] skillIdList = info.PetData.cfg.skillIdList;
            ReactSkillConfig skillConfig = null;
            // Only the first three skill ids are read, so skillIdList must have at least three
            // entries. A 0 id leaves its slot null: ids [5, 0, 7] give [config 5, null, config 7].
            int len = 3;
            ReactSkillConfig[] arrSkillConfig = new ReactSkillConfig[len];
            uint skillId = 0;
            for(int i = 0; i < len; ++i)
            {
                skillId = skillIdList[i];
                if (skillId == 0)
                {
                    continue;
                }
                skillConfig = SkillConfigManager.Instance().GetSkillConfig(skillId);
                arrSkillConfig[i] = skillConfig;
            }
            info.PetData.skillCfgList = arrSkillConfig;
            PetEvolutionConfig petEvoCfg = PetConfigManager.Instance().getEvolutionConfig(info.PetData.cfg.group_id, info.PetData.evoLevel);
            info.PetData.property = new PetProperty(info.PetData.cfg, petEvoCfg, info.Property);

            // 兼容老版上的宠物出生
            if(petData.petMaxHp <= 0)
            {
                // A server pet max HP of 0 or less falls back to the base MAX_HP of the computed
                // pet property, and current HP is set equal to it.
                info.PetData.maxHp = (uint)info.PetData.property.getProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.MAX_HP);
                info.PetData.currHp = info.PetData.maxHp;
            }
        }

        // 翅膀
        if (remote.wingType != 0)
        {
            // Remote wings are always marked as activated and shown.
            info.wingData = new WingClientData();
            info.wingData.cfg = GuardianConfigManager.Instance().GetWingCFG(remote.wingType);
            info.wingData.refWingData = new WingData();
            info.wingData.refWingData.isActivate = true;
            info.wingData.refWingData.isShow = true;
            info.wingData.refWingData.wingType = remote.wingType;
        }

        // 神兽
        if (remote.guardianType != 0)
        {
            info.guardianData = new GuardianClientData();
            info.guardianData.cfg = GuardianConfigManager.Instance().GetGuardianCfg(remote.guardianType);
            info.guardianData.refData = new GuardianData();
            info.guardianData.refData.endAbsoluteTime = (uint)Int32.MaxValue;
            info.guardianData.refData.isAutoResume = false;
        }

        // This path inserts through TManager.Add, while the robot path assigns through the Dict
        // indexer, which replaces any existing entry.
        m_PlayerInfo.Add(info.ID, info);

        // Null is returned only when the record is the local player.
        return info;
    }

    public void AddRemoteRobotInfo(RemotePlayerInfo remote, float[] propData, float fEnergy = 1f, PetData petData = null, int[] buffData = null)
    {
        // 如果此远程玩家为本地玩家，则不添加
        if (remote.playerID == MyPlayerInfo.Instance().ID)
        {
            return;
        }

        // Robot entries leave UnionID, Entry, CurrHP/CurrMP, SuperWingID, artifact and
        // battleground fields at their PlayerInfo defaults, so current HP and MP stay at
        // uint.MaxValue.
        PlayerInfo info = new PlayerInfo();
        info.ID = remote.playerID;
        // The cast keeps only the low 32 bits of roleUID before the value widens back to ulong.
        info.RoleID = (uint)(remote.roleUID);
        info.Name = remote.playerRoleName;
        info.Level = remote.playerRoleLevel;
        info.JobID = JobConfigManager.Instance().GetJobIDByJobType((E_JOB_TYPE)(int)remote.playerRoleJob);
        info.JobType = (int)remote.playerRoleJob;
        info.TeamID = (int)remote.playerTeamNum;
        info.Equips = remote.playerEquip;
        info.Skills = remote.playerEquipSkill;
        info.IsAutoPVPRobot = true;
        info.Buffs = buffData;
        info.MaxHP = remote.playerMaxHp;
        info.MaxMP = remote.playerMaxMp;
        info.Fighting = (int)remote.playerFightNum;
        // Properties come from propData rather than from equips and skills. MaxHP and MaxMP are
        // set first because UpdateRobotProperty reads them.
        info.UpdateRobotProperty(propData);
        info.TitleId = remote.titleID;

        // 宠物
        if (petData != null)
        {
            // Any non-null petData attaches a pet here, even type 0, and only cfg and property are
            // filled. evoLevel is read before anything in this method sets it.
            info.PetData = new PetOneData();
            info.PetData.cfg = PetConfigManager.Instance().GetPetConfig(petData.petType);
            PetEvolutionConfig petEvoCfg = PetConfigManager.Instance().getEvolutionConfig(info.PetData.cfg.group_id, info.PetData.evoLevel);
            info.PetData.property = new PetProperty(info.PetData.cfg, petEvoCfg, info.Property);
        }

        // 神兽
        if (remote.guardianType != 0)
        {
            info.guardianData = new GuardianClientData();
            info.guardianData.cfg = GuardianConfigManager.Instance().GetGuardianCfg(remote.guardianType);
            info.guardianData.refData = new GuardianData();
            info.guardianData.refData.endAbsoluteTime = (uint)Int32.MaxValue;
            info.guardianData.refData.isAutoResume = false;
        }

        m_PlayerInfo.Dict[info.ID] = info;
    }

    public PlayerInfo GetPlayerInfo(uint uiID)
    {
        return m_PlayerInfo.Get(uiID);
    }

    public void RemovePlayerInfo(uint uiID)
    {
        m_PlayerInfo.Remove(uiID);
    }

    public void Clear()
    {
        // Clears the player map only; DiePlayerList keeps its contents.
        m_PlayerInfo.Clear();
    }
}
