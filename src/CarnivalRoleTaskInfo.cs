using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CarnivalRoleTaskInfo
{
    public int carnivalID;
    public uint selfRankValue;
    public uint status;

    public CarnivalRoleTaskInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CarnivalRoleTaskInfo));
    }
}
