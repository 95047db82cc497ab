/// <summary>
/// 系统跳转表中每一条数据对应的配置数据对象
/// </summary>
public class JumpSystemConfig
{
    public int mId;
    /// <summary>
    /// Set to true only when the CSV cell holds 1; any other integer gives false.
    /// </summary>
    public bool mNeedCloseAll;
    public string mCallMethod;

    public int mMenuType;
    public string mCallMenuMethod;

    public bool mNeedServerCallback;
    public int mLevelLimit;

    public JumpSystemConfig()
    {

    }
}
