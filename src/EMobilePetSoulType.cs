/// <summary>
/// The pet-soul kind a server reply names; the same numbers as E_DragonSoulType. No member is
/// named by the code.
/// </summary>
public enum EMobilePetSoulType
{
}
