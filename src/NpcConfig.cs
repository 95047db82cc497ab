/// <summary>
/// One npc (Npc_mobile), keyed by ID: its actor and the dialogue it opens.
/// </summary>
public class NpcConfig
{
    public uint ID;
    public string Name;
    public int ActorCfgID;
    public uint DialogID;
    // where the npc stands in its level
    public UnityEngine.Vector3 Position;
}
