using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PetRevengeInfo
{
    public bool isNormalPlunder;
    public uint plunderSoulFragmentId;
    public bool revengeFlag;
    public uint roleClass;
    public uint roleLevel;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public int rolePetEvoLevel;
    public uint rolePetType;
    public uint seqId;
    public int soulFragmentNum;

    public PetRevengeInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PetRevengeInfo));
    }
}
