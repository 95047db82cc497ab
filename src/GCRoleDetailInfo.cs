/*
 * Encodes a 64-bit role ID followed by a DetailRoleInfo_CSharp block after the head. The block's
 * fixed size comes from its own static GetMsgLen, and both directions handle the ID before the
 * block.
 */
using System;

/// <summary>
/// The selected role's details (GlobalEvent.RoleDetailInfoRcved).
/// </summary>
public class GCRoleDetailInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_ROLEDETAIL_INFO;
    public const bool isTCP = true;

    public ulong roleID;
    public DetailRoleInfo_CSharp detailRoleInfo = new DetailRoleInfo_CSharp();

    public MsgHead msgHead = new MsgHead();

    public GCRoleDetailInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 8 (roleID) + DetailRoleInfo_CSharp.GetMsgLen(); the block must be small enough
        // that the sum fits the ushort cast.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ulong) + DetailRoleInfo_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(roleID);
        msgHead.Write(detailRoleInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // The ID is read first; its 8 bytes decide where the detail block starts.
        msgHead.Read(inByteArray, inLen, ref roleID);
        msgHead.Read(inByteArray, inLen, ref detailRoleInfo);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
