using System.Collections.Generic;

/// <summary>
/// Data the city keeps from the server and asks for again only when marked dirty: the world
/// boss status, the golden hall, the union buffs on the player and the online reward state.
/// The city screen refreshes the dirty ones when it opens.
/// </summary>
public class GameDataCacheUpdateManager
{
    public enum E_CacheDataType
    {
        WorldBossStatus,
        GoldenHallInfo,
        BuffInfoOfUnion,
        OnlineReward,
    }

    private static GameDataCacheUpdateManager m_instance;

    public static GameDataCacheUpdateManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GameDataCacheUpdateManager();
        }
        return m_instance;
    }

    // Everything is fetched the first time.
    private HashSet<E_CacheDataType> m_dirty = new HashSet<E_CacheDataType>(
        (E_CacheDataType[])System.Enum.GetValues(typeof(E_CacheDataType)));

    public void SetDirty(E_CacheDataType type, bool dirty)
    {
        if (dirty)
        {
            m_dirty.Add(type);
        }
        else
        {
            m_dirty.Remove(type);
        }
    }

    public void UpdateCacheDatas()
    {
        foreach (E_CacheDataType type in new List<E_CacheDataType>(m_dirty))
        {
            Request(type);
        }
        m_dirty.Clear();
    }

    void Request(E_CacheDataType type)
    {
        switch (type)
        {
            case E_CacheDataType.WorldBossStatus:
                NetworkProxy.SendMsg(new CGBroadcastWorldBossStatus(), true, false);
                break;
            case E_CacheDataType.GoldenHallInfo:
                NetworkProxy.SendCGGoldenHallInfoReq();
                break;
            case E_CacheDataType.BuffInfoOfUnion:
                NetworkProxy.SendMsg(new CGBuffInfoOfUnionInPlayerReq(), true, false);
                break;
            case E_CacheDataType.OnlineReward:
                NetworkProxy.SendMsg(new CGMobileQueryOnlineRewardStateReq(), true, false);
                break;
        }
    }

    // Leaving the city: the main screen's world boss entry and golden hall are asked for again
    // when it opens again.
    public void OnExit()
    {
        m_dirty.Add(E_CacheDataType.WorldBossStatus);
        m_dirty.Add(E_CacheDataType.GoldenHallInfo);
    }

    public void OnReset()
    {
        m_dirty = new HashSet<E_CacheDataType>((E_CacheDataType[])System.Enum.GetValues(typeof(E_CacheDataType)));
    }
}
