using System;

/// <summary>The role's own escort: which cart, its state and the time it has run.</summary>
public class EscortData
{
    public uint escortId;
    public uint escortState;
    public uint escortDurationTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(EscortData));
    }
}
