using System.Collections.Generic;

/// <summary>
/// Loads the property scale table (PropertyScale_mobile) once. Each row maps a server property
/// type (PropertyType2) of one kind of source (ScaleType, E_PropertyScaleType's number) to the
/// client's property type (PropertyType).
/// </summary>
public class PropertyScaleConfigManager
{
    private const string CSV_PATH = "PropertyScale_mobile";

    private static PropertyScaleConfigManager ms_Instance;

    public static PropertyScaleConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new PropertyScaleConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, Dictionary<uint, uint>> m_SToC = new Dictionary<int, Dictionary<uint, uint>>();
    private Dictionary<uint, uint> m_AnyToC = new Dictionary<uint, uint>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            int iScaleType = int.Parse(sc["ScaleType"]);
            uint uiServerType = uint.Parse(sc["PropertyType2"]);
            uint uiClientType = uint.Parse(sc["PropertyType"]);
            Dictionary<uint, uint> dict;
            if (!m_SToC.TryGetValue(iScaleType, out dict))
            {
                dict = new Dictionary<uint, uint>();
                m_SToC[iScaleType] = dict;
            }
            dict[uiServerType] = uiClientType;
            if (!m_AnyToC.ContainsKey(uiServerType))
            {
                m_AnyToC[uiServerType] = uiClientType;
            }
        }
    }

    /// <summary>
    /// The client property type of a server property type of that source; a type the table lacks
    /// is returned as it is.
    /// </summary>
    public uint PropertyTypeSToC(E_PropertyScaleType eScaleType, uint uiServerType)
    {
        Dictionary<uint, uint> dict;
        uint uiClientType;
        if (m_SToC.TryGetValue((int)eScaleType, out dict) && dict.TryGetValue(uiServerType, out uiClientType))
        {
            return uiClientType;
        }
        return uiServerType;
    }

    /// <summary>
    /// The client property type of a server property type, whatever its source.
    /// </summary>
    public uint GetCfgByPropertyType2(uint uiServerType)
    {
        uint uiClientType;
        if (m_AnyToC.TryGetValue(uiServerType, out uiClientType))
        {
            return uiClientType;
        }
        return uiServerType;
    }
}
