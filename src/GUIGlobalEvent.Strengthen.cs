/// <summary>
/// The strengthen screen's data events (strengthen, inlay and reforge pages), raised by StrengthenManager.
/// </summary>
public partial class GUIGlobalEvent
{
    /// <summary>
    /// Returns true only when a handler was attached and called, so a false tells the caller that
    /// no strengthen page is listening. The eleven values go out unchanged in the order given;
    /// init_prob and prob_limit are not compared or clamped here.
    /// </summary>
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

    /// <summary>
    /// reforgLockCost is an array, so every handler gets the same array object. A change one
    /// handler makes to it is seen by the handlers after it and by the caller.
    /// </summary>
    public bool RefreshReforgDatas(int curMaterialCount, int materialCost, int crystalCost, int[] reforgLockCost, int goldCost)
    {
        if (OnRefreshReforgDatas != null)
        {
            OnRefreshReforgDatas(curMaterialCount, materialCost, crystalCost, reforgLockCost, goldCost);
            return true;
        }
        return false;
    }

    public bool RefreshInlayPurcherCount(int count)
    {
        if (OnRefreshInlayPurcherCount != null)
        {
            OnRefreshInlayPurcherCount(count);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Carries no arguments, so it only tells handlers to refresh.
    /// </summary>
    public bool RefreshInalyGemslotsViewInfo()
    {
        if (OnRefreshInalyGemslotsViewInfo != null)
        {
            OnRefreshInalyGemslotsViewInfo();
            return true;
        }
        return false;
    }

    public bool RefreshAndOpenInlayGemBag(UIItem[] gems)
    {
        if (OnRefreshAndOpenInlayGemBag != null)
        {
            OnRefreshAndOpenInlayGemBag(gems);
            return true;
        }
        return false;
    }
}
