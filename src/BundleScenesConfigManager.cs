using System.Collections.Generic;

/// <summary>
/// Loads the table of scenes that come in asset bundles (BundleScenes_mobile: Scene, Bundle) once.
/// </summary>
public class BundleScenesConfigManager
{
    private const string CSV_PATH = "BundleScenes_mobile";

    private static BundleScenesConfigManager ms_Instance;

    public static BundleScenesConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new BundleScenesConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<string, string> m_Bundles = new Dictionary<string, string>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            m_Bundles[sc["Scene"]] = sc["Bundle"];
        }
    }

    /// <summary>
    /// The bundle that holds the scene, or null for a scene that is loaded by name.
    /// </summary>
    public string checkInBundle(string strScene)
    {
        string strBundle = null;
        if (strScene != null)
        {
            m_Bundles.TryGetValue(strScene, out strBundle);
        }
        return strBundle;
    }
}
