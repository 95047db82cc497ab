/// <summary>
/// The strengthen screen's data events, raised by StrengthenManager.
/// </summary>
public partial class GUIGlobalEvent
{
    public bool RefreshStrengthenDatas(UIItem nextLevelItem, int soulCost, int blessCost, int ownSoulCount, int ownBlessCount, float init_prob, float prob_limit, int coinbaseCost, int level_down_protected_crystal_cost, int coinArg, int crystalArg)
    {
        if (OnRefreshStrengthenDatas != null)
        {
            OnRefreshStrengthenDatas(nextLevelItem, soulCost, blessCost, ownSoulCount, ownBlessCount, init_prob, prob_limit, coinbaseCost, level_down_protected_crystal_cost, coinArg, crystalArg);
            return true;
        }
        return false;
    }

    public bool SetNullStrengthenMenu()
    {
        if (OnSetNullStrengthenMenu != null)
        {
            OnSetNullStrengthenMenu();
            return true;
        }
        return false;
    }
}
