using System;

/// <summary>Who holds a floor of the tower (floors count from 1).</summary>
public class OccupantInfoInTower
{
    public int floor;
    public ulong playerId;
    [MsgStr(32)] public string playerName;
    public uint fightingCapable;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(OccupantInfoInTower));
    }
}
