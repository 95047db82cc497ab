/// <summary>
/// Holds tower progress. LocalTowerInfo carries the player's own climb and occupation numbers.
/// TowerInfo is a resettable singleton that keeps the occupant for each tower floor. Setting
/// uiPVEFloor raises the tower-complete-floor global event on every assignment, even when the value
/// is unchanged.
/// </summary>
public class LocalTowerInfo
{
    public LocalTowerInfo()
    {
    }

    private uint _uiPVEFloor;                           //爬塔或符文大厅通关到的层数   //

    public uint uiPVEBattleFloor;                       //PVE正在战斗的层数(爬塔或副本)
    public uint uiLastPVEFloor;                         //上一次通过的爬塔层数

    public ulong uiPVERewardUpdateTime;
    public uint uiPVEOneButtonRewardTowerFloor;

    public uint uiPVPOccupyFloor;                       // 占领的层数
    public uint uiPVPAlreadyGetRes;                     // 已经领取的资源
    public ulong uiPVPOccupantRemainTime;               // 据点停留剩余时间（CDTime)
    public ulong uiPVPProtectedTime;                    // 据点保护剩余时间
    public int iAvaiableChallengeTimes;                 // 塔可挑战次数

    /// <summary>
    /// 爬塔或符文大厅进度
    /// </summary>
    public uint uiPVEFloor
    {
        get
        {
            return _uiPVEFloor;
        }
        set
        {
           _uiPVEFloor = value;
           GlobalEvent.Instance().SetTowerCompleteFloor();
        }
    }
}

public class TowerInfo
{   
    private static TowerInfo ms_Instance;

    public LocalTowerInfo LocalTowerInfo { get; set; }

    protected static int ms_iNumTowerFloors = Helper.TOWER_MAX_LAYER;
    /// <summary>
    /// Indexed directly by floor number, from 1 to TOWER_MAX_LAYER. Index 0 is never written, which
    /// is why the array has one extra slot.
    /// </summary>
    protected OccupantInfoInTower[] m_arrOccupantInfo = new OccupantInfoInTower[ms_iNumTowerFloors + 1];

    public OccupantInfoInTower[] OccupantInfo
    {
        get
        {
            return m_arrOccupantInfo;
        }
    }

    public void UpdateOccupantInfo(OccupantInfoInTower[] info)
    {
        // MobilePvpOccupantInfoP msg 的arrOccupantInfo长度比实际可能长, 故长度取有效值
        for (int i = 0; i < info.Length; ++i )
        {
            // Entries with floor 0 or above the maximum are ignored. A later entry for the same
            // floor overwrites an earlier one, and floors missing from info keep their previous
            // occupant.
            if (info[i].floor >0 && info[i].floor <= ms_iNumTowerFloors )
            {
                m_arrOccupantInfo[info[i].floor] = info[i];
            }
        }
    }

    public uint PVPChallengeFloorID { get; set; }

    public TowerInfo()
    {
    }

    public static TowerInfo Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TowerInfo();
        }
        return ms_Instance;
    }

    public static void Reset()
    {
        // The next Instance() call builds a fresh object with empty occupants and a null
        // LocalTowerInfo.
        ms_Instance = null;
    }
}
