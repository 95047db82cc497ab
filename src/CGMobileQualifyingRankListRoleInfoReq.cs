/*
 * Handles the TCP message with command 1745: a bool flag, a uint rank, a ulong roleUID and a uint
 * roleRobotDataId. GetBytes and FromByteArray must keep the fields in the same order, and
 * GetMsgLen is a constant summed by hand, so adding a field or changing a field's type means
 * updating all three.
 */
using System;
public class CGMobileQualifyingRankListRoleInfoReq: MsgBase
{
    public const  ushort  wCmd = 1745;
    public const bool isTCP = true;
    public CGMobileQualifyingRankListRoleInfoReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public bool isRankListItem;
    public uint rank;
    public ulong roleUID;
    public uint roleRobotDataId;
    public override ushort GetMsgLen()
    {
        // 20 + 1 (isRankListItem) + 4 (rank) + 8 (roleUID) + 4 (roleRobotDataId) = 37.
        return 37;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.isRankListItem);
        msgHead.Write(this.rank);
        msgHead.Write(this.roleUID);
        msgHead.Write(this.roleRobotDataId);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.isRankListItem);
        msgHead.Read(inByteArray ,inLen,ref this.rank);
        msgHead.Read(inByteArray ,inLen,ref this.roleUID);
        msgHead.Read(inByteArray ,inLen,ref this.roleRobotDataId);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
