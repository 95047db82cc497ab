/// <summary>
/// Property scale sources numbered implicitly from ARTIFACT 0 to WING 13; inserting a member
/// renumbers every member after it.
/// </summary>
public enum E_PropertyScaleType
{
    ARTIFACT = 0,
    ASTROLOGY,
    REFINE,
    TRANS_FOR_SHOW,
    GEM,
    HUMAN,
    HUMAN2,
    SUPPLICATION,
    MAYA,
    PET_ADDON,
    PET,
    ROLE_TITLE,
    DRESS,
    WING,
}
