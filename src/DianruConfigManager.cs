/// <summary>
/// Holds two strings read from the first data row of a CSV. The constructor reads the file and
/// parses row 0 with AnalyzeConfig, and Data returns the result; later rows are ignored.
/// </summary>
public class DianruConfig
{
	public string m_bundleid;
    public string m_url;
}

public class DianruConfigManager : TSingleton<DianruConfigManager>
{
	private const string CSV_PATH = "dianruconfig_mobile";
    private DianruConfig _data;

    public DianruConfigManager()
    {
        InitCSVCofig();
    }

    /// <summary>
    /// 获取配置内容
    /// </summary>
    public DianruConfig Data
    {
        get { return _data; }
    }

    /// <summary>
    /// 初始化CSV配置
    /// </summary>
    private void InitCSVCofig()
    {
        if (_data == null)
        {
            _data = new DianruConfig();
        }

        SingleContent[] scArr = CSVHelper.ReadConfigFromCSV(CSV_PATH);

        _data = AnalyzeConfig(scArr[0]);
    }
    
    /// <summary>
    /// 解析CSV动态配置到DianruConfig
    /// </summary>
    /// <param name="sc">CSV文本</param>
    private DianruConfig AnalyzeConfig(SingleContent sc)
    {
        DianruConfig config = new DianruConfig();
		
        // Empty cells leave the field null.
        if (!string.IsNullOrEmpty(sc["bundleid"]))
        {
            config.m_bundleid = sc["bundleid"];
        }
		
        if (!string.IsNullOrEmpty(sc["url"]))
        {
            config.m_url = sc["url"];
        }
        return config;
    }

}
