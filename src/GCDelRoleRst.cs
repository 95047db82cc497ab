/*
 * Encodes a role deletion result as a four-byte code followed by the eight-byte role id, after a
 * MsgHead. GetBytes and FromByteArray keep that order.
 */
using System;

/// <summary>
/// Result of deleting a role (GlobalEvent.DelRoleRst).
/// </summary>
public class GCDelRoleRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_DEL_ROLE_RST;
    public const bool isTCP = true;

    public int delRst;
    public ulong roleID;

    public MsgHead msgHead = new MsgHead();

    public GCDelRoleRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 + 8 = 12 bytes, with the code placed before the id.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(ulong));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(delRst);
        msgHead.Write(roleID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Field reads must follow the order written in GetBytes.
        msgHead.Read(inByteArray, inLen, ref delRst);
        msgHead.Read(inByteArray, inLen, ref roleID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
