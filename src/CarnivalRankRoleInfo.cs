using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CarnivalRankRoleInfo
{
    public uint rankValue;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public ulong roleUID;

    public CarnivalRankRoleInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CarnivalRankRoleInfo));
    }
}
