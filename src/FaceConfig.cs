/*
 * Holds face sprite settings read from the face_mobile table. FaceConfigManager builds one
 * FaceConfig per row on its first Instance() call and keeps them in table order in a list.
 * GetFaceConfig searches that list by ID, and GetFaceConfigs returns the list itself.
 */
using System.Collections.Generic;

/// <summary>
/// 表情配置
/// </summary>
public class FaceConfig
{
	public int ID;
	public bool Dynamic;
    public string StaticSpriteName;
    public string DynamicSpritePrefix;
	public string FaceAtlas;
}

/// <summary>
/// 表情配置管理器
/// </summary>
public class FaceConfigManager
{
    const string CONFIG_NAME = "face_mobile";

    private static FaceConfigManager m_instance = null;
    private List<FaceConfig> m_lstConfig;
	public static FaceConfigManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new FaceConfigManager();

            m_instance.InitCSVConfig();
        }

        return m_instance;
    }

    private void InitCSVConfig()
    {
        if (this.m_lstConfig == null)
        {
            this.m_lstConfig = new List<FaceConfig>();
        }

		SingleContent[] contents = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
        foreach (SingleContent sc in contents)
        {
            this.m_lstConfig.Add(this.AnalyzaConfig(sc));
        }
    }

    private FaceConfig AnalyzaConfig(SingleContent sc)
    {
		FaceConfig config = new FaceConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
			config.ID = int.Parse(sc["ID"]);
        }

        if (!string.IsNullOrEmpty(sc["DemandTime"]))
        {
			// Dynamic comes from the DemandTime column. Any nonzero number sets it true, 0 sets it
			// false, and an empty cell leaves it false.
			config.Dynamic = int.Parse(sc["DemandTime"]) == 0 ? false : true;
        }

        if (!string.IsNullOrEmpty(sc["Reward1"]))
        {
			// The sprite fields read the Reward1 and Reward1Num columns, not columns named after
			// the fields.
			config.StaticSpriteName = sc["Reward1"];
        }

		if (!string.IsNullOrEmpty(sc["Reward1Num"]))
        {
			config.DynamicSpritePrefix = sc["Reward1Num"];
        }
		if (!string.IsNullOrEmpty(sc["FaceAtlas"]))
        {
			config.FaceAtlas = sc["FaceAtlas"];
        }

        return config;
    }

	public FaceConfig GetFaceConfig(int id)
    {
		// Returns the first entry with a matching ID, or null when none matches, so a duplicate ID
		// after the first is never returned.
		return this.m_lstConfig.Find(x => x.ID == id);
    }

	public List<FaceConfig> GetFaceConfigs()
	{
		return this.m_lstConfig;
	}
}
