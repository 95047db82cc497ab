/*
 * Plain data holder for one refine cost row per quality, with stive, gold and crystal costs.
 */
using System;

/// <summary>
/// 装备修理
/// </summary>
public class EquipRefineConfig
{
    public EquipRefineConfig()
    {
    }

    public UInt32 quality { get; set; }

    public UInt32 stive_cost { get; set; }

    public UInt32 gold_cost { get; set; }

    public UInt32 crystal_cost { get; set; }
}
