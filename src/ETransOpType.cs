/// <summary>
/// Four ETrans operation kinds with fixed values 0 to 3.
/// </summary>
public enum ETransOpType
{
    ETransActive = 0,
    ETransUpgradeStar = 1,
    ETransUpgradeSkill = 2,
    ETransEquip = 3,
}
