using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class GoldTreeRecordStruct
{
    public uint costItemNum;
    public int getItemID;
    public uint getItemNum;
    [MsgStr(26)]
    public string roleName = string.Empty;

    public GoldTreeRecordStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(GoldTreeRecordStruct));
    }
}
