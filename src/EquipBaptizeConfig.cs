/*
 * Plain data holder for one baptize cost row, keyed by quality and level.
 */
using System;
using UnityEngine;

/// <summary>
/// 装备洗练
/// </summary>
public class EquipBaptizeConfig
{
    public EquipBaptizeConfig()
    {
    }

    public UInt32 quality { get; set; }

    public UInt32 level { get; set; }

    public UInt32 cost_stive { get; set; }

    public UInt32 cost_crystal { get; set; }

    public UInt32 cost_gold { get; set; }

    /// <summary>
    /// The four lock costs are separate numbered properties rather than an array.
    /// </summary>
    public UInt32 cost_crystal_lock_1 { get; set; }

    public UInt32 cost_crystal_lock_2 { get; set; }

    public UInt32 cost_crystal_lock_3 { get; set; }

    public UInt32 cost_crystal_lock_4 { get; set; }

    public UInt32 lock2_viplevel_require { get; set; }
}
