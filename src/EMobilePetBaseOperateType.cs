/// <summary>
/// Pet base operations from 0: fighting, activate, evolution.
/// </summary>
public enum EMobilePetBaseOperateType
{
    E_PET_BASE_FIGHTING = 0,
    E_PET_BASE_ACTIVATE,
    E_PET_BASE_EVOLUTION,
}
