using UnityEngine;

/// <summary>
/// One star of the astrology system as the bag, the cache and the equipped chart hold it: its
/// config, where it sits (region and index) and its zero-based star type.
/// </summary>
public class AstrologyData : DragItemBase
{
    public enum Region
    {
        None,
        Bag,
        Cache,
        Equip,
    }

    // AstrologyConfig.astrologyType - 1
    public enum Type
    {
    }

    public AstrologyConfig cfg;
    public string name;
    public int level;
    public Region mRegion = Region.None;
    public Type mType;
    public int bagIndex;

    // Stars are drawn as effects, not atlas sprites.
    public override UIAtlas IconAtlas
    {
        get { return null; }
    }

    public override string IconName
    {
        get { return cfg != null ? cfg.icon : string.Empty; }
    }

    public override Color ItemColor
    {
        get { return cfg != null ? GUIHelper.GetQulityAstrologyColor((int)cfg.quality) : Color.white; }
    }
}
