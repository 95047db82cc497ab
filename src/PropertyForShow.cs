/// <summary>
/// Turns a property value as the server and the tables give it (whole numbers; rates in ten
/// thousandths) into the value a property layer holds: tuneProperty for the real layers,
/// scaleProperty for the SCALE_* layers the screens show. prop is an E_PROPERTY id.
/// </summary>
public static class PropertyForShow
{
    private const float RATE_DIVISOR = 10000.0f;

    /// <summary>Properties that are rates (crit, block, the percent bonuses, the debuff chances).</summary>
    public static bool IsRate(uint prop)
    {
        switch ((E_PROPERTY)prop)
        {
            case E_PROPERTY.PET_AFFECT_RATE:
            case E_PROPERTY.PET_CRI_PER:
            case E_PROPERTY.PET_DMG_REDUCE_PER:
            case E_PROPERTY.BLOCK:
            case E_PROPERTY.CRI:
            case E_PROPERTY.CRI_ADD:
            case E_PROPERTY.DAZZLE_PRE:
            case E_PROPERTY.FREEZE_PRE:
            case E_PROPERTY.SLOW_PRE:
            case E_PROPERTY.SILENCE_PRE:
            case E_PROPERTY.POISON_PRE:
            case E_PROPERTY.BURN_PRE:
            case E_PROPERTY.PET_ATK_PER:
            case E_PROPERTY.PET_HP_PER:
            case E_PROPERTY.DMG_REDUCE:
            case E_PROPERTY.DMG_TO_HP_PER:
            case E_PROPERTY.DMG_TO_HP:
            case E_PROPERTY.ATK_ADD_PERCENT:
            case E_PROPERTY.HP_PERCENT:
            case E_PROPERTY.MP_PERCENT:
            case E_PROPERTY.CRI_PER_REDUCE:
            case E_PROPERTY.CRI_DMG_REDUCE:
            case E_PROPERTY.ATK_TO_MP_PER:
            case E_PROPERTY.EX_HIT_RATE:
            case E_PROPERTY.ATK_ADD:
            case E_PROPERTY.DEF_ADD:
            case E_PROPERTY.ATK_MP_RECOVER:
            case E_PROPERTY.SPEED_PERCENT:
            case E_PROPERTY.SKILL_DAMAGE_FACTOR:
                return true;
        }
        return false;
    }

    /// <summary>
    /// The real value of a raw property value. Quality and level raise an item's value by a
    /// tenth per step (refined and temple attributes); 0 leaves it as it is.
    /// </summary>
    public static float tuneProperty(float value, E_PropertyScaleType eType, uint prop, long quality = 0, long level = 0)
    {
        float fValue = IsRate(prop) ? value / RATE_DIVISOR : value;
        if (quality > 0 || level > 0)
        {
            fValue *= 1.0f + 0.1f * (quality > 1 ? quality - 1 : 0) + 0.1f * level;
        }
        return fValue;
    }

    /// <summary>The value shown for a raw property value (the SCALE_* layers): the same as its real value,
    /// but the Maya table's values (whole points, rates too) as they are, as MayaUI shows them.</summary>
    public static float scaleProperty(float value, E_PropertyScaleType eType, uint prop, long quality = 0, long level = 0)
    {
        return eType == E_PropertyScaleType.MAYA ? value : tuneProperty(value, eType, prop, quality, level);
    }
}
