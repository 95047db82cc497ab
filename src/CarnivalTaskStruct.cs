using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CarnivalTaskStruct
{
    public uint canivalValue;
    public int carnivalID;
    public CarnivalRewardStruct carnivalReward = new CarnivalRewardStruct();
    public int carnivalTagID;
    public uint carnivalType;
    public uint inRankCondition;
    public uint openEndTime;
    public ulong openStartTime;
    public CarnivalRankRoleInfo rankRoleInfo = new CarnivalRankRoleInfo();

    public CarnivalTaskStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CarnivalTaskStruct));
    }
}
