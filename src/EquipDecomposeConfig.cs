/*
 * Plain data holder for one decompose row with quality, count and level.
 */
using System;

public class EquipDecomposeConfig
{
    public EquipDecomposeConfig()
    {
    }

    public UInt32 quality { get; set; }//装备品质

    public UInt32 num { get; set; }//数量

    public UInt32 level { get; set; }//分解后产生的VIP升级材料等级
}
