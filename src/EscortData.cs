using System;

/// <summary>The role's own escort as the server keeps it: the cart it holds (0 for none), its
/// state and the time it has run, today's escort progress (percent) with its reward, and the
/// day's escorts, crystal escorts and plunders left out of how many.</summary>
public class EscortData
{
    public uint escortId;
    public uint escortState;
    public uint escortDurationTime;
    public int progress;
    public bool canPickProgressReward;
    public uint progressRewardId;
    public int escortCount;
    public int maxEscortCount;
    public int crystalEscortCount;
    public int maxCrystalEscortCount;
    public int plunderCount;
    public int maxPlunderCount;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(EscortData));
    }
}
