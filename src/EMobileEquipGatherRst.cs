/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobileEquipGatherRst
{
    E_MOBILE_EQUIP_GATHER_OK = 0,
}
