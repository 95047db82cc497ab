/// <summary>
/// Raisers of the tower screen's events (TowerUI listens): its floors are built, each floor's
/// data, the player's own climbing and tower-master lines.
/// </summary>
public partial class GUIGlobalEvent
{
    public void InitTowerLayers()
    {
        if (OnInitTowerLayers != null)
        {
            OnInitTowerLayers();
        }
    }

    public void RefreshTowerDatas(UITowerData data)
    {
        if (OnRefreshTowerDatas != null)
        {
            OnRefreshTowerDatas(data);
        }
    }

    public void RefreshTowerOwnPVEData(int curLayer, int lastLayer, int coin, int exp)
    {
        if (OnRefreshTowerOwnPVEData != null)
        {
            OnRefreshTowerOwnPVEData(curLayer, lastLayer, coin, exp);
        }
    }

    public void RefreshTowerOvenPVPData(int layr, ulong remainTime, uint challengeTimes, uint protectTime, int itemID, int count)
    {
        if (OnRefreshTowerOvenPVPData != null)
        {
            OnRefreshTowerOvenPVPData(layr, remainTime, challengeTimes, protectTime, itemID, count);
        }
    }
}
