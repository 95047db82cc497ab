using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileKindomBossInfo
{
    public uint currentBossFightingLeftTime;
    public int currentBossIndex;
    public int currentFightingBossIndex;
    public uint fightConsum;
    public uint leftHpPercent;
    public uint ownerUnionID;
    [MsgStr(26)]
    public string ownerUnionName = string.Empty;

    public MobileKindomBossInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileKindomBossInfo));
    }
}
