using System.Collections.Generic;

/// <summary>
/// Loads the arena award table (LocalPvpAward_mobile: AwardType, LevelMin, LevelMax, Job, Items,
/// Nums) once. Job -1 is any job.
/// </summary>
public class LocalPvpConfigManager
{
    private const string CSV_PATH = "LocalPvpAward_mobile";

    private static LocalPvpConfigManager ms_Instance;

    public static LocalPvpConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new LocalPvpConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private SingleContent[] m_Rows;

    private void InitCSVConfig()
    {
        m_Rows = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
    }

    /// <summary>
    /// The items of that award box for a role of that level and job; empty when no row fits.
    /// </summary>
    public UIItem[] GetAwardItems(int iLevel, E_JOB_TYPE eJob, E_LocalPvp_Award_Type eAwardType)
    {
        List<UIItem> items = new List<UIItem>();
        foreach (SingleContent sc in m_Rows)
        {
            int iJob = int.Parse(sc["Job"]);
            if (int.Parse(sc["AwardType"]) != (int)eAwardType || iLevel < int.Parse(sc["LevelMin"]) || iLevel > int.Parse(sc["LevelMax"]) || (iJob >= 0 && iJob != (int)eJob))
            {
                continue;
            }
            int[] ids = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["Items"]));
            int[] nums = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["Nums"]));
            for (int i = 0; i < ids.Length; i++)
            {
                UIItem item = new UIItem();
                item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)ids[i]);
                item.Count = i < nums.Length ? nums[i] : 1;
                items.Add(item);
            }
            break;
        }
        return items.ToArray();
    }
}
