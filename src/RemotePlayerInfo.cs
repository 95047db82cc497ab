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
    // RemotePlayer puts skill i in slot i + 1 of the actor's ActorData.SKILL_SLOT_NUM (8).
    public uint[] playerEquipSkill = new uint[ActorData.SKILL_SLOT_NUM - 1];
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
