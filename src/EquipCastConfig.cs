/*
 * Two data holders: a cast recipe with its fragment inputs, gold cost and result id, and a UI
 * wrapper that pairs a recipe with region, slot, fragment counts and level.
 */
using System;
using UnityEngine;


/// <summary>
/// 装配铸造UI的配置
/// </summary>
public class EquipCastConfigForUI
{
    /// <summary>
    /// Holds a reference to the recipe this UI entry displays.
    /// </summary>
    public EquipCastConfig cfg;
    public int region { get; set; }
    public int slot { get; set; }

    public int fragmentNum1;
    public int fragmentNum2;

    public int level;
}

/// <summary>
/// 装备铸造配置表
/// </summary>
public class EquipCastConfig
{
    public EquipCastConfig()
    {
    }

    public UInt32 type { get; set; }

    public UInt32 ID { get; set; }

    public UInt32 enchantlvl { get; set; }

    public UInt32 fragment1 { get; set; }

    public UInt32 num1 { get; set; }

    public UInt32 fragment2 { get; set; }

    public UInt32 num2 { get; set; }

    public UInt32 goldnum { get; set; }

    public UInt32 newID { get; set; }
}
