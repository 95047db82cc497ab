using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RemotePlayerInfo
{
    public RemotePlayerArtifactData artifactData = new RemotePlayerArtifactData();
    public uint crossBattleGroupType;
    public ushort guardianType;
    public uint playerCurHp;
    public uint playerCurMp;
    public ItemInMsg_CSharp[] playerEquip = new ItemInMsg_CSharp[8];
    public uint[] playerEquipSkill = new uint[10];
    public uint playerFightNum;
    public uint playerID;
    public uint playerMaxHp;
    public uint playerMaxMp;
    public uint playerRoleJob;
    public int playerRoleLevel;
    [MsgStr(26)]
    public string playerRoleName = string.Empty;
    public uint playerTeamNum;
    public ulong roleUID;
    public int titleID;
    public int unionFightMemberIndex;
    public uint unionID;
    public uint wingDressID;
    public ushort wingType;

    public RemotePlayerInfo()
    {
        for (int i = 0; i < playerEquip.Length; i++)
            playerEquip[i] = new ItemInMsg_CSharp();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RemotePlayerInfo));
    }
}
