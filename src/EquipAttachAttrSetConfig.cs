/*
 * Plain data holder for one attached-attribute entry: set and entry ids, quality, property type,
 * initial value range, probability, caps, and refine increment ranges.
 */
using System;

public class EquipAttachAttrSetConfig
{
    public EquipAttachAttrSetConfig()
    {
    }

    public UInt32 setID { get; set; }   
                                        
    public UInt32 id { get; set; }      

    public string name { get; set; }

    public UInt32 quality { get; set; }

    public E_PROPERTY type { get; set; }

    public UInt32 init_min { get; set; }

    public UInt32 init_max { get; set; }

    public UInt32 probability { get; set; }

    public UInt32 upper_limit { get; set; }

    public UInt32 add_upper_limit { get; set; }

    /// <summary>
    /// The refine increment bounds are signed, unlike the other numbers, so they can hold negative
    /// values.
    /// </summary>
    public Int32 gold_refine_add_min { get; set; }

    public Int32 gold_refine_add_max { get; set; }

    public Int32 crystal_refine_add_min { get; set; }

    public Int32 crystal_refine_add_max { get; set; }
}
