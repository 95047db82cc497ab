/// <summary>
/// Another player shown walking in the main city (the city's player list): role, name, level,
/// job, union, equipment and skills, power, title and VIP level; the in-group PvP leaders shown
/// in the city also carry their role id, guardian and wing.
/// </summary>
public class RemotePlayerInfoForMC
{
    public uint playerID;
    [MsgStr(26)]
    public string playerRoleName = string.Empty;
    public int playerRoleLevel;
    public uint playerRoleJob;
    public uint unionID;
    public RemotePlayerEquipInfoForMC[] playerEquip = new RemotePlayerEquipInfoForMC[10];
    public uint[] playerEquipSkill = new uint[10];
    public uint playerMaxHp;
    public uint playerMaxMp;
    public uint playerFightNum;
    public int titleID;
    public uint wingDressID;
    public byte vipLevel;
    public bool isRich;
    public ulong roleUID;
    public ushort guardianType;
    public ushort wingType;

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
