using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PetSoulPlunderTargetInfo
{
    public PetData fightingPet = new PetData();
    public uint roleClass;
    public uint roleId;
    public uint roleLevel;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public int soulFragmentId;

    public PetSoulPlunderTargetInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PetSoulPlunderTargetInfo));
    }
}
