using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionSimpleInfo
{
    public int displayMemberNum;
    [MsgStr(91)]
    public string unionDesc = string.Empty;
    public uint unionID;
    [MsgStr(26)]
    public string unionName = string.Empty;
    public long voiceGroupID;
    public uint unionFightNum;

    public MobileUnionSimpleInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionSimpleInfo));
    }
}
