using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionBossInfo
{
    public uint currentBossFightingLeftTime;
    public int currentFightingBossIndex;

    public MobileUnionBossInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionBossInfo));
    }
}
