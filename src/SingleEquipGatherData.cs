using System;

/// <summary>One equipment temple set: its level, the stars and attributes, the rage skills it grants and the rewards taken.</summary>
public class SingleEquipGatherData
{
    public int currentLevel;
    public ushort[] attrs = new ushort[10];
    public uint[] angerSkills = new uint[4];
    public byte pickRewardFlags;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(SingleEquipGatherData));
    }
}
