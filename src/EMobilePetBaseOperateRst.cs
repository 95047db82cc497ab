/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetBaseOperateRst
{
    E_PET_BASE_OK = 0,
    // The client's texts: at the highest level; not enough pet pills (PetManager reads this one's
    // text by the code).
    E_PET_BASE_PET_CANNOT_LEVELUP = 1003008,
    E_PET_BASE_PET_NO_ENOUGH_BLESS = 2,
    E_PET_BASE_PET_NO_ENOUGH_PET_DAN = 1003009,
    E_PET_BASE_PET_CANNOT_CANCEL_FIGHTING = 4,
}
