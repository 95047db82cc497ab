using System.Collections.Generic;

/// <summary>
/// The game's text by category and id: one table per category (OperationFeedback_mobile,
/// LevelHint_mobile), columns ID and Text. Loaded on first use; Clear drops it so the next use
/// reads the tables again.
/// </summary>
public class StringTable
{
    private static readonly string[] CSV_PATHS = new string[] { "OperationFeedback_mobile", "LevelHint_mobile" };

    private static StringTable ms_Instance;

    private Dictionary<EStrCategory, Dictionary<int, string>> m_Strings = new Dictionary<EStrCategory, Dictionary<int, string>>();

    public static StringTable Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new StringTable();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    public static void Clear()
    {
        ms_Instance = null;
    }

    private void InitCSVConfig()
    {
        for (int i = 0; i < CSV_PATHS.Length; i++)
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            m_Strings[(EStrCategory)i] = dict;
            SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_PATHS[i], true);
            foreach (SingleContent sc in scArray)
            {
                if (string.IsNullOrEmpty(sc["ID"]))
                {
                    continue;
                }
                dict[int.Parse(sc["ID"])] = sc["Text"] ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public static string GetString(EStrCategory eCategory, int iID)
    {
        Dictionary<int, string> dict;
        string str = null;
        if (Instance().m_Strings.TryGetValue(eCategory, out dict))
        {
            dict.TryGetValue(iID, out str);
        }
        return str;
    }
}
