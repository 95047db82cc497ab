/*
 * Plain data holder for hole settings, with per-hole gold cost, item cost and stone type arrays.
 */
using System;

/// <summary>
/// 装备打孔
/// </summary>
public class EquipHoleConfig
{
    public EquipHoleConfig()
    {
    }

    public UInt32 id { get; set; }

    public UInt32 maxHole{ get; set; }

    public UInt32 default_hole { get; set; }

    public UInt32[] holeCostGoldList { get; set; }

    public UInt32[] holeCostItemList { get; set; }

    public UInt32[] holeStoneTypeList { get; set; }
}
