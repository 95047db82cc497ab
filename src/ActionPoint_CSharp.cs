using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ActionPoint_CSharp
{
    public uint curActionPoint;
    public uint nextAddOnePointTime;
    public uint nextAddSixtyPointTime;

    public ActionPoint_CSharp()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ActionPoint_CSharp));
    }
}
