using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PlayerTowerInfo
{

    public PlayerTowerInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PlayerTowerInfo));
    }
}
