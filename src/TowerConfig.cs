/*
 * Reads the Tower_mobile table on the first call to Instance and keeps each row as a floor config
 * keyed by its Floor column. Instance creates the single object and fills it before returning, so
 * every later caller sees the loaded table. Each row is parsed by AnalyzeTowerFloorConfig and then
 * given its monster waves from the row's Wave columns.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the tower floor table once and serves its floors.
/// </summary>
public class TowerConfig
{
    private const string CSV_PATH = "Tower_mobile";

    /// <summary>
    /// How many Wave columns each row carries: the loop reads Wave1, Wave2 and Wave3, because i
    /// starts at 0 and the column name adds 1.
    /// </summary>
    private const int WAVE_NUM = 3;

    private static TowerConfig ms_Instance;

    public static TowerConfig Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new TowerConfig();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, TowerFloorConfig> m_Floors = new Dictionary<int, TowerFloorConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            TowerFloorConfig cfg = AnalyzeTowerFloorConfig(sc);
            cfg.MonsterWaves = new MonsterWaveConfig[WAVE_NUM];
            for (int i = 0; i < WAVE_NUM; i++)
            {
                cfg.MonsterWaves[i] = new MonsterWaveConfig();
                cfg.MonsterWaves[i].arrMonsterID = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["Wave" + (i + 1)]));
            }
            // Keyed by Floor, so a later row with the same floor replaces an earlier one, and a
            // row with an empty Floor cell is stored under 0.
            m_Floors[cfg.Floor] = cfg;
        }
    }

    private static TowerFloorConfig AnalyzeTowerFloorConfig(SingleContent sc)
    {
        TowerFloorConfig cfg = new TowerFloorConfig();
        // An empty cell leaves the field at its default, while a cell that is not a number makes
        // int.Parse throw and stops the whole load.
        if (!string.IsNullOrEmpty(sc["Floor"])) cfg.Floor = int.Parse(sc["Floor"]);
        if (!string.IsNullOrEmpty(sc["LevelID"])) cfg.LevelID = int.Parse(sc["LevelID"]);
        // Parsed with the invariant culture, so a value like 1.5 reads the same whatever the
        // device's locale is.
        if (!string.IsNullOrEmpty(sc["DailyRewardCoinBase"])) cfg.DailyRewardCoinBase = float.Parse(sc["DailyRewardCoinBase"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["PVPRewardCoinPerHour"])) cfg.PVPRewardCoinPerHour = int.Parse(sc["PVPRewardCoinPerHour"]);
        return cfg;
    }

    /// <summary>
    /// Returns null for a floor the table lacks.
    /// </summary>
    public TowerFloorConfig GetFloorConfig(int iFloor)
    {
        TowerFloorConfig cfg;
        m_Floors.TryGetValue(iFloor, out cfg);
        return cfg;
    }
}
