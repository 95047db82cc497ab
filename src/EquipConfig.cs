/*
 * Plain property bag for one equipment row: names and art references, limits, position, quality,
 * type, set ids, price and flags. It has no loading logic.
 */
using System;

/// <summary>
/// 装备配置表
/// </summary>
public class EquipConfig
{
    public EquipConfig()
    {
    }

    public UInt32 ID { get; set; }
    public string name { get; set; }

    public string model { get; set; }

    public string icon_atlas { get; set; }

    public string icon { get; set; }
    public string drop_model { get; set; }

    public UInt32 level_limit { get; set; }

    public UInt32 class_limit { get; set; }

    public UInt32 destroy_type { get; set; }

    public UInt32 used_grid_num { get; set; }

    public UInt32 durability { get; set; }

    public UInt32 binding_type { get; set; }

    public UInt32 equip_pos { get; set; }

    public UInt32 quality { get; set; }

    public UInt32 type { get; set; }

    public UInt32 sub_type { get; set; }

    public UInt32 suit_id { get; set; }

    public UInt32 attach_attr_set_id { get; set; }

    public UInt32 attach_level { get; set; }

    public UInt32 sell_price { get; set; }

    /// <summary>
    /// can_stall and can_cast are bools, so they are false until set.
    /// </summary>
    public bool can_stall { get; set; }

    public bool can_cast { get; set; }

    public UInt32 atk_def { get; set; }

    public string avatar_part { get; set; }
}
