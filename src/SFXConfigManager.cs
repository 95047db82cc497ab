/*
 * Maps sound names to SFX values read from sfx_mobile. The table is loaded in the constructor, and
 * GetSFX returns null for an unknown name.
 */
using System.Collections.Generic;

public class SFXConfigManager : TSingleton<SFXConfigManager>
{
    private const string CSV_CONFIG = "sfx_mobile";

    public SFXConfigManager()
    {
        _Init();
    }
	
    private Dictionary<string, string> m_Dict = new Dictionary<string, string>();
	private void _Init()
	{
		SingleContent[] contetList = CSVHelper.ReadConfigFromCSV( CSV_CONFIG, true );
        foreach (SingleContent content in contetList)
        {
            // Each Name must be unique, since Dictionary.Add throws on a repeated key.
            m_Dict.Add(content["Name"], content["SFX"]);         
        }
	}

    public string GetSFX(string strKey)
    {
        string strCS = null;
        m_Dict.TryGetValue(strKey, out strCS);
        return strCS; 
    }
}
