/*
 * Converts a role-selection result, a success flag and a role ID, to and from bytes. GetBytes sets
 * the head and then writes the fields into the head's buffer. FromByteArray reads the fields back
 * in the same order.
 */
using System;

/// <summary>
/// Result of selecting a role to play (GlobalEvent.RoleSelectRst).
/// </summary>
public class GCSelectRoleRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_SELECT_ROLE_RST;
    public const bool isTCP = true;

    public bool selectRst;
    public ulong roleID;

    public MsgHead msgHead = new MsgHead();

    public GCSelectRoleRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Body size is fixed: 1 byte for the bool plus 8 for the ulong. A head of H bytes gives H
        // + 9.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(bool) + sizeof(ulong));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(selectRst);
        msgHead.Write(roleID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref selectRst);
        msgHead.Read(inByteArray, inLen, ref roleID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
