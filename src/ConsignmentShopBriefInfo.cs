using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ConsignmentShopBriefInfo
{
    public uint shopId;
    [MsgStr(26)]
    public string shopName = string.Empty;

    public ConsignmentShopBriefInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ConsignmentShopBriefInfo));
    }
}
