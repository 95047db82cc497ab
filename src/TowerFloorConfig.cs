/// <summary>
/// One row of the tower table (Tower_mobile), keyed by Floor; MonsterWaves come from the list columns Wave1..Wave3.
/// </summary>
public class TowerFloorConfig
{
    public int Floor;
    public int LevelID;
    public MonsterWaveConfig[] MonsterWaves;
    public float DailyRewardCoinBase;
    public int PVPRewardCoinPerHour;
}
