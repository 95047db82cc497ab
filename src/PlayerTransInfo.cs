using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PlayerTransInfo
{
    public ushort equipedTransIndex;
    public TransTgtInfo[] transTgtInfos = new TransTgtInfo[MsgType.TransTgtNumMax];

    public PlayerTransInfo()
    {
        for (int i = 0; i < transTgtInfos.Length; i++)
            transTgtInfos[i] = new TransTgtInfo();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PlayerTransInfo));
    }
}
