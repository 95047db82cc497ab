/*
 * Plain data holder for one suit row: id, name, and arrays of part, attribute set and attribute
 * ids.
 */
using System;

/// <summary>
/// 装备套装配置表
/// </summary>
public class SuitConfig
{
    public SuitConfig()
    {
    }

    public UInt32 id { get; set; }

    public string name { get; set; }

    public UInt32[] partList { get; set; }

    public UInt32[] attrSetList { get; set; }

    public UInt32[] attrIdList { get; set; }
}
