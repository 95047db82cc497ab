/*
 * Plain data holder for one composite row: low stone id and count, high stone id, gold cost.
 */
using System;

//合成石头表
public class StoneCompositeConfig
{
    public StoneCompositeConfig() { }

    public UInt32 low_stone_id { get; set; }

    public UInt32 low_stone_num { get; set; }

    public UInt32 high_stone_id { get; set; }

    public UInt32 gold_fixed_cost { get; set; }
}
