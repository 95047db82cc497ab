using System;
using System.Collections.Generic;

/// <summary>
/// Loads the equip temple equipment table (GatherEquip_mobile: Level, Job, Equips) once: the
/// equipment of each job at each level.
/// </summary>
public class GatherEquipConfigManager
{
    private const string CSV_PATH = "GatherEquip_mobile";

    private static GatherEquipConfigManager ms_Instance;

    public static GatherEquipConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new GatherEquipConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<long, int[]> m_EquipLists = new Dictionary<long, int[]>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            E_JOB_TYPE eJob = (E_JOB_TYPE)System.Enum.Parse(typeof(E_JOB_TYPE), sc["Job"], true);
            m_EquipLists[Key(int.Parse(sc["Level"]), eJob)] = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["Equips"]));
        }
    }

    private static long Key(int iLevel, E_JOB_TYPE eJob)
    {
        return ((long)iLevel << 8) | (long)eJob;
    }

    /// <summary>
    /// The item ids of that job's equipment at that level, or null.
    /// </summary>
    public int[] getJobEquipList(int iLevel, E_JOB_TYPE eJob)
    {
        int[] list;
        m_EquipLists.TryGetValue(Key(iLevel, eJob), out list);
        return list;
    }
}
