using System;

/// <summary>
/// Message struct carried inside messages: how an in-group PvP leader looks on the rank screen
/// (name, job, role id, the eight equipment slots, guardian and wing). Four of them and their
/// rank lines fit the client's 512-byte message, which the city's RemotePlayerInfoForMC would not.
/// </summary>
public class IngroupPvpRankPlayerInfo
{
    [MsgStr(26)]
    public string playerRoleName = string.Empty;
    public uint playerRoleJob;
    public ulong roleUID;
    public RemotePlayerEquipInfoForMC[] playerEquip = new RemotePlayerEquipInfoForMC[8];
    public ushort guardianType;
    public ushort wingType;

    public IngroupPvpRankPlayerInfo()
    {
        for (int i = 0; i < playerEquip.Length; i++)
        {
            playerEquip[i] = new RemotePlayerEquipInfoForMC();
        }
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(IngroupPvpRankPlayerInfo));
    }
}
