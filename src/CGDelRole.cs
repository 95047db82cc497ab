/*
 * Packs an account name, a role database id and a flag behind the message head, and unpacks them
 * in the same order. The name fills a fixed 60-byte slot, so GetMsgLen, GetBytes and FromByteArray
 * must all use the same width and field order.
 */
using System;

/// <summary>
/// Deletes a role of the account.
/// </summary>
public class CGDelRole : MsgBase
{
    public const ushort wCmd = MsgType.CG_DEL_ROLE;
    public const bool isTCP = true;

    [MsgStr(60)]
    public string accountName = string.Empty;
    public ulong roleDBID;
    public bool isUnionOwnerDelUnion;

    public MsgHead msgHead = new MsgHead();

    public CGDelRole()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head length + 60 for the name + 8 for the ulong + 1 byte for the bool, so head + 69.
        return (ushort)(MsgHead.GetMsgHeadLen() + 60 + sizeof(ulong) + 1);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The name is written into a 60-byte slot whatever its actual length.
        msgHead.Write(60, accountName);
        msgHead.Write(roleDBID);
        msgHead.Write(isUnionOwnerDelUnion);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref accountName);
        msgHead.Read(inByteArray, inLen, ref roleDBID);
        msgHead.Read(inByteArray, inLen, ref isUnionOwnerDelUnion);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
