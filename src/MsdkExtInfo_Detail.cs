/// <summary>
/// Wraps one string field named msdkExtInfo.
/// </summary>
public class MsdkExtInfo_Detail
{
    public string msdkExtInfo;
}
