/// <summary>
/// One mail as the mailbox shows it. mailIndex is its row, 0 at the top; the body is the sent
/// text, or else the reason's template filled with mailArgs; ressets are resources, items items.
/// </summary>
public class MailData
{
    public uint mailID;
    public int mailIndex;
    public int reason;
    public string sendName = string.Empty;
    public string title = string.Empty;
    public string mailData = string.Empty;
    public object[] mailArgs = new object[0];
    public bool isRead;
    public bool isPick;
    public bool hasAttachItems;
    public MailData_Attachment[] ressets;
    public MailData_Attachment[] items;
    // server seconds
    public uint expireTime;

    // Seconds until the mail expires.
    public uint GetRealLeftTime()
    {
        return Helper.EndTimeToTimeSpanSeconds(expireTime);
    }
}
