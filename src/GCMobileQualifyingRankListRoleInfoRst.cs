/*
 * Handles the TCP message with command 1746. It repeats isRankListItem and rank from
 * CGMobileQualifyingRankListRoleInfoReq and then, like GCMobileFightingTargetInfoRst, carries a
 * RemotePlayerInfo and a RemotePlayerArtifactSignetList. Both paths keep the order bool, uint,
 * player info, list, and the length follows the sizes of both nested types.
 */
using System;
public class GCMobileQualifyingRankListRoleInfoRst: MsgBase
{
    public const  ushort  wCmd = 1746;
    public const bool isTCP = true;
    public GCMobileQualifyingRankListRoleInfoRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public bool isRankListItem;
    public uint rank;
    public RemotePlayerInfo remoteInfo = new RemotePlayerInfo();
    public RemotePlayerArtifactSignetList signetList = new RemotePlayerArtifactSignetList();
    public override ushort GetMsgLen()
    {
        // 5 = the 1-byte isRankListItem + the 4-byte rank, one more than
        // GCMobileFightingTargetInfoRst because of the bool.
        return (ushort)(5 + RemotePlayerInfo.GetMsgLen() + RemotePlayerArtifactSignetList.GetMsgLen() + 20);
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
        msgHead.Write(this.remoteInfo);
        msgHead.Write(this.signetList);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.isRankListItem);
        msgHead.Read(inByteArray ,inLen,ref this.rank);
        msgHead.Read(inByteArray ,inLen,ref this.remoteInfo);
        msgHead.Read(inByteArray ,inLen,ref this.signetList);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
