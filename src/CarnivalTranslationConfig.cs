/*
 * Loads the CSV config once, on the first Instance() call, into a map from id to description. Each
 * row is parsed in file order by AnalyseTranslationConfig.
 */
using System.Collections.Generic;
/// <summary>
/// 狂欢活动 中英  类型缓存
/// </summary>
public class CarnivalTranslationConfig
{
    int id;
    string name;
    string translation;
}
public class CarnivalTranslationConfigManager
{
    private const string CONFIG_NAME = "CarnivalEn_mobile";

    /// <summary>
    /// These are fields rather than locals, so they carry over between rows. A row with an empty
    /// description maps its id to the previous row's text, and a row with an empty id overwrites
    /// the previous id's entry.
    /// </summary>
    int carnivalId;
    string carnivalName;

    private Dictionary<int, string> dicTranslation = new Dictionary<int, string>();

    private static CarnivalTranslationConfigManager mInstance = null;
    public static CarnivalTranslationConfigManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new CarnivalTranslationConfigManager();
            mInstance.InitCSVConfig();
        }
        return mInstance;
    }
    /// <summary>
    /// Returns the cached dictionary itself, so changes made by callers affect every later reader.
    /// </summary>
    public Dictionary<int, string> GetDicTrans()
    {
        return dicTranslation;
    }
    void InitCSVConfig()
    {
        SingleContent[] singleContent = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, false);
        foreach (SingleContent sc in singleContent)
        {
            AnalyseTranslationConfig(sc);
        }
    }

    void AnalyseTranslationConfig(SingleContent sc)
    {
        if (!string.IsNullOrEmpty(sc["id"]))
        {
            carnivalId = int.Parse(sc["id"]);
        }
        if (!string.IsNullOrEmpty(sc["description"]))
        {
            carnivalName = sc["description"];
        }
        dicTranslation[carnivalId] = carnivalName;
    }
}
