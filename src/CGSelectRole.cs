/*
 * Carries one ulong, roleID, behind the message head, written after the head is stamped and read
 * back after it is parsed.
 */
using System;

/// <summary>
/// Enters the game with a role.
/// </summary>
public class CGSelectRole : MsgBase
{
    public const ushort wCmd = MsgType.CG_SELECT_ROLE;
    public const bool isTCP = true;

    public ulong roleID;

    public MsgHead msgHead = new MsgHead();

    public CGSelectRole()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length plus 8 for the ulong.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ulong));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(roleID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Always returns true.
        msgHead.Read(inByteArray, inLen, ref roleID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
