/*
 * Reads ParID/ParContent pairs from WorldPar_mobile into an int dictionary on construction and
 * answers -1 for absent ids.
 */
using System.Collections.Generic;

//---------------------------------------------------------
/// <summary>
/// 副本参数表
/// </summary>
public class WorldParamConfig : TSingleton<WorldParamConfig>
{
    private const string    	CONFIG_FILE		= "WorldPar_mobile";
    private  Dictionary<int,int>	m_Dict		= new Dictionary<int,int>();

    public WorldParamConfig()
    {
        _Init();
    }

    private void _Init()
    {
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(CONFIG_FILE, true);
        foreach( SingleContent sc in scs )
        {
            // Dictionary.Add throws on a repeated ParID; both columns are parsed with no blank
            // check.
            m_Dict.Add(int.Parse(sc["ParID"]), int.Parse(sc["ParContent"]));
        }
    }

    public int GetParam(int iKey)
    {
        int value = -1;
        // TryGetValue leaves 0 on a miss, so -1 is set again; a stored -1 looks the same as a
        // missing id.
        if (!m_Dict.TryGetValue(iKey, out value))
            value = -1;
        return value;
    }
}
