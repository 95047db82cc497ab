/// <summary>
/// Another player shown walking in the main city (the city's player list): role, name, level,
/// job, union, the eight equipment slots the city's avatar draws, the four skill slots, power,
/// title and VIP level. Four of them fit the client's 512-byte GCGetOtherPlayerInfoInMC.
/// </summary>
public class RemotePlayerInfoForMC
{
    public uint playerID;
    [MsgStr(26)]
    public string playerRoleName = string.Empty;
    public int playerRoleLevel;
    public uint playerRoleJob;
    public uint unionID;
    public RemotePlayerEquipInfoForMC[] playerEquip = new RemotePlayerEquipInfoForMC[8];
    public uint[] playerEquipSkill = new uint[4];
    public uint playerMaxHp;
    public uint playerMaxMp;
    public uint playerFightNum;
    public int titleID;
    public uint wingDressID;
    public byte vipLevel;
    public bool isRich;

    public RemotePlayerInfoForMC()
    {
        for (int i = 0; i < playerEquip.Length; i++)
        {
            playerEquip[i] = new RemotePlayerEquipInfoForMC();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RemotePlayerInfoForMC));
    }
}
