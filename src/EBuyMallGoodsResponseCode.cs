/// <summary>
/// Mall purchase response codes; only success is named, at 0.
/// </summary>
public enum EBuyMallGoodsResponseCode
{
    E_BMGRC_SUCCESS = 0,
}
