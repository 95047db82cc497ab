/*
 * Plain data holder for one enhancement row, keyed by quality, type, sub type and levels. It
 * stores probability, costs, level-down protection costs, an effect name and attribute bonuses.
 */
using System;

/// <summary>
/// 装备强化
/// </summary>
public class EquipLevelupConfig
{
    public EquipLevelupConfig()
    {
    }

    public UInt32 quality { get; set; }

    public UInt32 type { get; set; }

    public UInt32 sub_type { get; set; }

    public UInt32 equip_level { get; set; }

    public UInt32 current_level { get; set; }

    public UInt32 success_level { get; set; }

    public UInt32 fail_level { get; set; }

    public UInt32 bless_cost { get; set; }

    public UInt32 soul_cost { get; set; }

    public UInt32 init_prab { get; set; }

    public UInt32 prab_upper_limit { get; set; }

    public UInt32 gold_fixed_cost { get; set; }

    public UInt32 gold_cost { get; set; }

    public UInt32 crystal_cost { get; set;}

    public UInt32 level_down_protected_gold_cost { get; set; }

    public UInt32 level_down_protected_crystal_cost { get; set; }

    public UInt32 level_down_protected_item_num { get; set; }

    public UInt32 level_down_protected_item_type { get; set; }

    public string fx { get; set; }

    /// <summary>
    /// This is the only fractional numeric field in the class.
    /// </summary>
    public float base_attr_add{ get; set; }

    /// <summary>
    /// The three VIP tier bonuses are separate properties rather than an array.
    /// </summary>
    public UInt32 vip1_percent_add { get; set; }
    public UInt32 vip2_percent_add { get; set; }
    public UInt32 vip3_percent_add { get; set; }
}
