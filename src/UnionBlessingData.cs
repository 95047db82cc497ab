using System;

/// <summary>
/// One union blessing (buff): its config, the researched id, the active id, when the active one
/// ends, and whether it is researched and active.
/// </summary>
public class UnionBlessingData
{
    public UnionBlessingConfig ubCfg;
    public uint ubID;
    public uint activeID;
    public DateTime EndTime;
    public bool IsResearched;
    public bool IsActive;
}
