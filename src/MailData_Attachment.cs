/// <summary>
/// One attachment of a mail: the item (or resource) id, the amount and, for equipment, its level.
/// </summary>
public class MailData_Attachment
{
    public uint itemID;
    public uint itemValue;
    public byte level;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MailData_Attachment));
    }
}
