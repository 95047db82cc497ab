/// <summary>
/// One row of the buff table (Buff_mobile), keyed by ID: what the buff icons and tips show.
/// </summary>
public class BuffConfig
{
    public int m_ID;
    public string m_strName;
    public string m_strDesc;
    public string m_Icon;
}
