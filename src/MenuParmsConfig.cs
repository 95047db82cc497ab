/*
 * Loads menu parameter rows from menuparms_mobile into a dictionary keyed by menuType when the
 * singleton is constructed. Lookups by menu type then read that dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// 菜单参数类型
/// </summary>
public class MenuParmsConfig
{    
    /// <summary>
    /// 菜单类别
    /// </summary>
    public int menuType { get; set; }
    /// <summary>
    /// 打开动画时长
    /// </summary>
    public float openAnimDur { get; set; }
}
public class MenuParmsConfigManager : TSingleton<MenuParmsConfigManager>
{
    private const string CONFIG_NAME = "menuparms_mobile";

    private Dictionary<int, MenuParmsConfig> m_Dict = new Dictionary<int, MenuParmsConfig>();
    public MenuParmsConfigManager()
    {
        _Init();
    }

    /// <summary>
    /// 初始化CSV
    /// </summary>
    private void _Init()
    {
        // Clearing first means a repeat _Init replaces the table rather than merging into it.
        m_Dict.Clear();

        // filepath must be relative path to asset_bundle dir
        SingleContent[] scs = CSVHelper.ReadConfigFromCSV(CONFIG_NAME);
        foreach (SingleContent sc in scs)
        {
            MenuParmsConfig config = new MenuParmsConfig();

            if (!string.IsNullOrEmpty(sc["menuType"]))
            {
                config.menuType = int.Parse(sc["menuType"]);
            }

            if (!string.IsNullOrEmpty(sc["openAnimDur"]))
            {
                // InvariantCulture makes "0.25" read as a quarter whatever the device locale is.
                config.openAnimDur = float.Parse(sc["openAnimDur"], System.Globalization.CultureInfo.InvariantCulture);
            }            

            // Add throws on a repeated menuType, and a row with an empty menuType is stored under
            // key 0.
            m_Dict.Add(config.menuType, config);
        }
    }

    /// <summary>
    /// 通过菜单类别获取菜单cfg data
    /// </summary>
    /// <param name="menuType"></param>
    /// <returns></returns>
    public MenuParmsConfig GetMenuCfg( int menuType ) {
        MenuParmsConfig data = null;
        // For an unknown type, TryGetValue leaves data null, so callers receive null.
        m_Dict.TryGetValue( menuType, out data );
        return data;
    }

}
