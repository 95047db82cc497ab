using System;

/// <summary>
/// Message struct carried inside messages. Ten of them make a member page
/// (GCMobileUnionMemberList), which must fit MComm's 512 bytes: the flag bits (online, elite, vice)
/// and the day's donations take a byte, the level two bytes as in the other role structs.
/// </summary>
public class MobileUnionMemberSimpleInfo
{
    public byte infoFlag;
    public byte roleDonateTimes;
    public uint roleFightCapacity;
    // An E_JOB_TYPE, as QualifyingChallengeTarget.roleJob.
    public byte roleJob;
    public ushort roleLevel;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public ulong roleUID;

    public MobileUnionMemberSimpleInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionMemberSimpleInfo));
    }
}
