/// <summary>
/// Equipment part indices: weapon 0, head 1, armor 2, gloves 3 and boots 4.
/// </summary>
public enum IDPartDefine
{
    WEAPON_PART = 0,
    HEAD_PART = 1,
    ARMOR_PART = 2,
    GLOVES_PART = 3,
    BOOTS_PART = 4,
}
