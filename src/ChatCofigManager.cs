/*
 * Builds a lazy single instance that reads the quick chat CSV the first time Instance is called
 * and keeps every row as an id and text pair. After that first call, callers get the same list
 * without reading the file again.
 */
using System.Collections.Generic;

/// <summary>
/// Loads the quick chat phrases once.
/// </summary>
public class ChatCofigManager
{
    private const string CSV_PATH = "ChatSpeedy_mobile";

    private static ChatCofigManager ms_Instance;

    public static ChatCofigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new ChatCofigManager();
            // Loading happens inside the null check, so the CSV is read exactly once per instance.
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private List<ChatSpeedyCofig> m_SpeedyList = new List<ChatSpeedyCofig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            // Rows are kept in file order; duplicate ids are all kept.
            m_SpeedyList.Add(AnalyzeChatSpeedyCofig(sc));
        }
    }

    private static ChatSpeedyCofig AnalyzeChatSpeedyCofig(SingleContent sc)
    {
        ChatSpeedyCofig cfg = new ChatSpeedyCofig();
        // Empty cells leave the defaults; a non-numeric id makes int.Parse throw, which aborts the
        // load.
        if (!string.IsNullOrEmpty(sc["id"])) cfg.id = int.Parse(sc["id"]);
        if (!string.IsNullOrEmpty(sc["Chinese"])) cfg.Chinese = sc["Chinese"];
        return cfg;
    }

    public List<ChatSpeedyCofig> GetChatSpeedyList()
    {
        // Returns the live list, so changes made by callers show up for everyone.
        return m_SpeedyList;
    }
}
