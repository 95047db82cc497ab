using System;

/// <summary>One abyss floor as the server keeps it: the level drawn for it, whether it is still
/// locked (not passed) and whether its chest can be taken.</summary>
public class AbyssLevel
{
    public uint abyssLevelID;
    public bool isLock = true;
    public bool canGetAward;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(AbyssLevel));
    }
}
