using UnityEngine;

/// <summary>
/// A level's NPC spawn point: it registers itself (with the NPC it made, once spawned) and
/// makes its NPC at its place when the level script asks, or on Start when it spawns at once.
/// </summary>
public class NpcSpawner : MonoBehaviour
{
    public uint m_NpcCfgID = 0;
    public int m_Mark = 0;
    public int m_Team = 1;
    public bool m_AutoSpawn = true;

    public bool IsSpawned
    {
        get { return TManager<NpcSpawner, Npc>.Instance().Get(this) != null; }
    }

    void Awake()
    {
        TManager<NpcSpawner, Npc>.Instance().Add(this);
    }

    void Start()
    {
        if (m_AutoSpawn)
            Spawn();
    }

    void OnDestroy()
    {
        TManager<NpcSpawner, Npc>.Instance().Remove(this);
    }

    public Npc Spawn()
    {
        if (IsSpawned)
            return TManager<NpcSpawner, Npc>.Instance().Get(this);
        NpcConfig cfg = NpcConfigManager.Instance().GetNpcConfig(m_NpcCfgID);
        if (cfg == null)
        {
            Logger.LogError("Failed to find npc config:" + m_NpcCfgID);
            return null;
        }
        Npc npc = ActorHelper.CreateNpc(cfg.ActorCfgID, transform.position, transform.rotation);
        if (npc == null)
            return null;
        npc.NpcCfg = cfg;
        npc.Mark = m_Mark;
        npc.ID = MonsterSpawner.GenMonsterID();
        npc.ActorData.TeamID = m_Team;
        npc.name = cfg.Name;
        ActorManager.Instance().AddNpc(npc);
        TManager<NpcSpawner, Npc>.Instance().Add(this, npc);
        return npc;
    }
}
