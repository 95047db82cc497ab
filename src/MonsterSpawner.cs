/*
 * A scene component that places one configured monster and keeps the shared static records for
 * spawning. Each spawner registers in Awake, saves its transform in Start, and can then Spawn
 * once. In server-controlled levels the static SpawnMonster takes the instance ID and HP from
 * ms_dictBasicMonsterInfo and then removes that entry, so each entry is used only once. Monsters
 * come from MonsterPool when it has one for the prefab; otherwise they are loaded and
 * instantiated. They are then registered with ActorManager and placed under one shared root
 * transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSpawner : MonoBehaviour
{
    public int m_MonsterCfgID = 0;
    /// <summary>
    /// The number written before a semicolon or comma in these field comments is carried over as it
    /// stands.
    /// </summary>
    public int m_Mark = 0;                      // 标记，用于剧情 out editor
    public int m_Team = 2;                      // out editor
    public int m_Region = 0;    
	public bool m_AutoSpawn = false;            // out editor;
    public bool m_AdaptByPower = false;
    public bool m_PlaySpawnAnim = false;
    public bool m_BornVisible = false;

    public bool m_isAdaptPlayLevel = false;
    public bool m_Special = false;

    // 召唤师最多可以召唤两种宝宝 配置宝宝的类型与个数
    public int m_SummonType0 = 0;
    public int m_SummonCount0 = 0;
    public int m_SummonType1 = 0;
    public int m_SummonCount1 = 0;

    /// <summary>
    /// The spawner's transform, saved in Start.
    /// </summary>
    protected Vector3 m_InitPosition = Vector3.zero;
    protected Quaternion m_InitRotation = Quaternion.identity;
    protected Monster m_Monster = null;
    /// <summary>
    /// Set after the first successful Spawn; from then on further calls return null.
    /// </summary>
    protected bool m_bSpawned = false;

    /// <summary>
    /// Parent for every spawned monster, created the first time it is needed.
    /// </summary>
    static Transform ms_MonsterRoot = null;

    // system private
    static List<MonsterSpawner> ms_MonsterSpawners = new List<MonsterSpawner>();

    public static List<MonsterSpawner> GetAllMonsterSpawners()
    {
        return ms_MonsterSpawners;
    }

    //这个地方存放着每个场景生成出的怪物的信息
    public static Dictionary<uint, BasicMonsterInfo> ms_dictBasicMonsterInfo = new Dictionary<uint, BasicMonsterInfo>();

    static uint ms_MonsterID = 100;
    /// <summary>
    /// 客户端自己本地生成怪的时候的生成怪的编号，自动添加
    /// </summary>
    /// <returns></returns>
    public static uint GenMonsterID()
    {
        ms_MonsterID++;
        if (ms_MonsterID >= 500)
        {
            ms_MonsterID = 100;
        }
        return ms_MonsterID;
    }

    static uint ms_SpecialMonsterID = 1;
    /// <summary>
    /// Cycles through 1..9 for special monsters. The first call after a reset returns 2, and the
    /// call after 9 returns 1.
    /// </summary>
    public static uint GenSpecialMonsterID()
    {
        ms_SpecialMonsterID++;
        if (ms_SpecialMonsterID >= 10)
        {
            ms_SpecialMonsterID = 1;
        }
        return ms_SpecialMonsterID;
    }

    public static void ResetMonsterID()
    {
        ms_MonsterID = 100;
        ms_SpecialMonsterID = 1;
    }
    /// <summary>
    /// 根据唯一的编号去删除怪物
    /// </summary>
    /// <param name="uiInstID">Monster Inst ID</param>
    public static void MarkMonsterInfoDie(uint uiInstID)
    {
        if (ms_dictBasicMonsterInfo.ContainsKey(uiInstID))
        {
            ms_dictBasicMonsterInfo.Remove(uiInstID);
        }
    }

    public bool IsSpawned
    {
        get
        {
            return m_bSpawned;
        }
    }

    public Vector3 InitPosition
    {
        get
        {
            return m_InitPosition;
        }
    }

    /******************************/
    /* 3v3 calc copy level        */
    /******************************/
    private int GetCopyLevel()
    {
        int iMaxMonsterAddLevel = (int)WorldParConfigManager.Instance().getParConfig(75).parValue / 10 * 10;
        int iCopyLevel = (MyPlayerInfo.Instance().Level > iMaxMonsterAddLevel) ? (MyPlayerInfo.Instance().Level - iMaxMonsterAddLevel) : 0;

        iCopyLevel /= 10;
        return iCopyLevel;
    }


    void Awake()
    {
        ms_MonsterSpawners.Add(this);
    }

    /// <summary>
    /// Registration happens here, not in Awake, so the manager only sees spawners that have
    /// started.
    /// </summary>
    void Start()
    {
        m_InitPosition = transform.position;
        m_InitRotation = transform.rotation;
        TManager<MonsterSpawner, Monster>.Instance().Add(this);

        // 3v3 
        if (m_isAdaptPlayLevel && !m_Special)
        {
            // Moves the config ID forward by 9 per copy level. With a copy level of 2 and base ID
            // 1000, the ID becomes 1018. Start runs only once, so the change is never applied
            // twice.
            m_MonsterCfgID = GetCopyLevel() * 9 + m_MonsterCfgID;
        }
    }
    /// <summary>
    /// 根据怪物的编号在客户端本地刷新怪物
    /// </summary>
    /// <returns>生成的怪物</returns>
    public Monster Spawn()
    {
        // Special spawners skip this gate; the others need AI control or automatic region
        // monsters.
        if (GameInfo.Instance().AIController == false && _Level.AutoRegionMonster == false && !m_Special)
        {
            return null;
        }
        if (m_bSpawned)
        {
            return null;
        }

        uint uiInstID = 0;
        if (m_Special == false)
        {
            uiInstID = GenMonsterID();
        }
        else
        {
            uiInstID = GenSpecialMonsterID();
        }
        // SpawnMonster may replace the generated ID with one from the server's monster info.
        m_Monster = SpawnMonster(m_MonsterCfgID, uiInstID, transform.position, transform.rotation, m_Team, m_Region, m_Mark, m_PlaySpawnAnim, -1, -1, m_Special);
        if (m_Monster == null)
        {
            return null;
        }
        m_Monster.Spawner = this;
        m_Monster.AdaptByPower = m_AdaptByPower;
        if (m_BornVisible)
        {
            m_Monster.FirstVisibled();
        }

        m_bSpawned = true;

        if (m_Special == false)
        {
            // Only the controlling client in a non-automatic-region level reports the spawn to the
            // server.
            if (GameInfo.Instance().IsServerControl && GameInfo.Instance().AIController && _Level.AutoRegionMonster == false)
                NetworkProxy.SendSyncSpawnMonster(m_MonsterCfgID, m_Monster.ID, transform.position, transform.rotation,
                m_Team, m_Region, m_Mark, m_PlaySpawnAnim);
        }
        else
        {
            // Special monsters have their NavMeshAgent turned off and are moved back onto the
            // spawner, and they get maximum int HP.
            NavMeshAgent agent = m_Monster.GetComponent("NavMeshAgent") as NavMeshAgent;
            if (agent)
            {
                agent.enabled = false;
                m_Monster.transform.position = transform.position;
            }
            m_Monster.InitMaxHP = int.MaxValue;
            m_Monster.InitCurrHP = int.MaxValue;
        }
        return m_Monster;
    }

    // 根据怪物配置ID和区域查找怪物信息
    protected static BasicMonsterInfo _FindBasicMonsterInfo(int iCfgID, int iRegion)
    {
        foreach (BasicMonsterInfo info in ms_dictBasicMonsterInfo.Values)
        {
            if (_Level.AutoRegionMonster == false)
            {
                if (info.monsterTypeID == iCfgID)
                {
                    return info;
                }
            }
            else
            {
                if (info.monsterTypeID == iCfgID && info.monsterRegion == iRegion)
                {
                    return info;
                }
            }
        }
        return null;
    }
    // 根据怪物唯一ID查找怪物信息
    protected static BasicMonsterInfo _FindBasicMonsterInfoByInstID(uint uiInstID)
    {
        foreach (BasicMonsterInfo info in ms_dictBasicMonsterInfo.Values)
        {
            if (info.monsterInsID == uiInstID)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Spawns every special spawner that has not yet spawned; any Spawn that returns null is
    /// ignored.
    /// </summary>
    public static void SpawnSpecialMonsters()
    {
        for (int ii = 0; ii < ms_MonsterSpawners.Count; ii++)
        {
            MonsterSpawner ms = ms_MonsterSpawners[ii];
            if (ms.IsSpawned == false && ms.m_Special != false)
            {
                ms.Spawn();
            }
        }
    }
    /// <summary>
    /// 生成怪物
    /// </summary>
    /// <param name="iCfgID">配置表ID</param>
    /// <param name="uiInstID">instid(全局唯一ID)</param>
    /// <param name="pos">位置信息</param>
    /// <param name="rot">位置旋转角度信息</param>
    /// <param name="iTeam">阵营信息</param>
    /// <param name="iRegion">RegionID</param>
    /// <param name="iMark">Mark</param>
    /// <param name="bPlaySpawnAnim">是否播放出生动画</param>
    /// <param name="iCurrHP">怪物生成时候的血量信息</param>
    /// <param name="iMaxHP">怪物生成时最大血量信息</param>
    /// <param name="bSpecial">是否是特殊怪</param>
    /// <returns></returns>
    public static Monster SpawnMonster(int iCfgID, uint uiInstID, Vector3 pos, Quaternion rot, int iTeam, int iRegion, int iMark, bool bPlaySpawnAnim, int iCurrHP = -1, int iMaxHP = -1, bool bSpecial = false)
    {
        BasicMonsterInfo info = null;
        if (GameInfo.Instance().IsServerControl && bSpecial == false)
        {
            // In controlled or automatic-region levels other than escort, the matching server
            // entry decides the instance ID and HP, and a missing entry aborts the spawn.
            if ((GameInfo.Instance().AIController || _Level.AutoRegionMonster) && GameInfo.Instance().LevelType != ELevelType.Escort) // not normal escort level
            {
                info = _FindBasicMonsterInfo(iCfgID, iRegion);
                if (info == null)
                {
                    Logger.LogError("Failed to find Monster:" + iCfgID + " Level:" + _Level.Instance().Config.ID + " Region:" + iRegion + " in BasicMonsterInfo");
                    return null;
                }
                uiInstID = info.monsterInsID;
                iCurrHP = (int)info.monsterHp;
                iMaxHP = (int)info.maxMonsterHp;
            }
            else
            {
                // Otherwise server info only fills in HP when an entry with this instance ID
                // exists.
                info = _FindBasicMonsterInfoByInstID(uiInstID);
                if (info != null)
                {
                    iCurrHP = (int)info.monsterHp;
                    iMaxHP = (int)info.maxMonsterHp;
                }
            }

            // Refuses to spawn a duplicate when an actor already holds this instance ID.
            Monster m = ActorManager.Instance().GetMonster(uiInstID);
            if (m != null)
            {
                return null;
            }
        }

        MonsterConfig monsterConfigFromCSV = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(iCfgID);
        if (monsterConfigFromCSV == null)
        {
            Logger.LogError("Failed to find monster config:" + iCfgID);
            return null;
        }

        ActorConfig actorConfigFromCSV = ActorConfigManager.Instance().GetActorConfig(monsterConfigFromCSV.ActorCfgID);
        if (actorConfigFromCSV == null)
        {
            Logger.LogError("Failed to find actor config:" + monsterConfigFromCSV.ActorCfgID);
            return null;
        }
        Monster monster = TSingleton<MonsterPool>.Instance(true, false).GetMonster(actorConfigFromCSV.Prefab);
        if (monster == null)
        {
            UnityEngine.Object monsterObj = null;
            // Only the last part of the prefab path is used as the cache key; for "a/b/c" it loads
            // "c".
            string[] fileName = actorConfigFromCSV.Prefab.Split(new string[] { "/" }, StringSplitOptions.None);
            string tempFileName = fileName[fileName.Length - 1];
            monsterObj = PrefabCache.Instance().LoadPrefab(tempFileName, E_LOADASSET_TYPE.UNKNOW);
            if (monsterObj == null)
            {
                Logger.LogError("Failed to find prefab:" + actorConfigFromCSV.Prefab);
                return null;
            }
            GameObject monsterGameObj = UnityEngine.Object.Instantiate(monsterObj, pos, rot) as GameObject;
            if (monsterGameObj == null)
            {
                Logger.LogError("Failed to find prefab:" + actorConfigFromCSV.Prefab);
                return null;
            }
            // 设置怪物layer
            monsterGameObj.layer = 10;

            monster = monsterGameObj.AddComponent<Monster>();
        }
        else
        {
            // A pooled monster is moved into place and restarted instead of being created.
            monster.Transform.position = pos;
            monster.Transform.rotation = rot;
            monster.Start();
        }

        //设置怪物的基本信息
        monster.IsInUse = true;
        monster.MonsterCfg = monsterConfigFromCSV;
        monster.ActorCfg = actorConfigFromCSV;
        monster.ID = uiInstID;
        monster.ActorData.TeamID = iTeam;
        monster.InitPosition = pos;
        monster.Region = iRegion;
        monster.Mark = iMark;
        monster.InitCurrHP = iCurrHP;
        monster.InitMaxHP = iMaxHP;
        monster.PlaySpawnAnim = bPlaySpawnAnim;
        monster.Special = bSpecial;

        ActorManager.Instance().AddMonster(monster);

        if (ms_MonsterRoot == null)
        {
            ms_MonsterRoot = new GameObject("MonsterRoot") { layer = 10 }.transform;
        }
        monster.Transform.parent = ms_MonsterRoot;

        // Special monsters do not raise the spawned event.
        if (!monster.Special)
        {
            GamePlayEvent.Instance().MonsterSpawned(monster);
        }

        if (GameInfo.Instance().IsServerControl)
        {
            // Uses up the server entry so it cannot be matched again.
            _RemoveMonsterInfoByInstID(uiInstID);

            if (Logger.ms_bEnabled)
            {
                Logger.Log("----- spawn Monster  region:" + iRegion + " Type:" + iCfgID + " InstID:" + uiInstID);
            }
        }

        return monster;
    }

    private static void _RemoveMonsterInfoByInstID(uint uiInstID)
    {
        if (ms_dictBasicMonsterInfo.ContainsKey(uiInstID))
        {
            ms_dictBasicMonsterInfo.Remove(uiInstID);
        }
    }
}
