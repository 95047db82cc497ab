/*
 * Serializes a role-creation request: a 60-byte account slot, a 26-byte name slot and an int job,
 * written and read in that order.
 */
using System;

/// <summary>
/// Creates a role on the account.
/// </summary>
public class CGCreateRole : MsgBase
{
    public const ushort wCmd = MsgType.CG_CREATE_ROLE;
    public const bool isTCP = true;

    [MsgStr(60)]
    public string accountName = string.Empty;
    [MsgStr(26)]
    public string createRoleName = string.Empty;
    public int createJob;

    public MsgHead msgHead = new MsgHead();

    public CGCreateRole()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The body is 60+26+4 = 90 bytes plus the header.
        return (ushort)(MsgHead.GetMsgHeadLen() + 60 + 26 + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, accountName);
        msgHead.Write(26, createRoleName);
        msgHead.Write(createJob);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref accountName);
        msgHead.Read(inByteArray, inLen, 26, ref createRoleName);
        msgHead.Read(inByteArray, inLen, ref createJob);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
