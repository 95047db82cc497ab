using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class LoginSevenDaysGiftStruct
{
    public uint loginNum;
    public uint[] revStatus = new uint[TotalLoginManager.DAYS + 1];

    public LoginSevenDaysGiftStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(LoginSevenDaysGiftStruct));
    }
}
