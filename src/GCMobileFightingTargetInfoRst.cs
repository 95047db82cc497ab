/*
 * Handles the TCP message with command 1773. It repeats the uint roleRank sent by
 * CGMobileFightingTargetInfoReq and then carries a RemotePlayerInfo and a
 * RemotePlayerArtifactSignetList. Its length depends on the GetMsgLen of both nested types. Both
 * paths handle the rank, then the player info, then the list.
 */
using System;
public class GCMobileFightingTargetInfoRst: MsgBase
{
    public const  ushort  wCmd = 1773;
    public const bool isTCP = true;
    public GCMobileFightingTargetInfoRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public uint roleRank;
    public RemotePlayerInfo remoteInfo = new RemotePlayerInfo();
    public RemotePlayerArtifactSignetList signetList = new RemotePlayerArtifactSignetList();
    public override ushort GetMsgLen()
    {
        // 4 (roleRank) + the sizes of both nested types + the 20-byte head.
        return (ushort)(4 + RemotePlayerInfo.GetMsgLen() + RemotePlayerArtifactSignetList.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.roleRank);
        msgHead.Write(this.remoteInfo);
        msgHead.Write(this.signetList);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.roleRank);
        msgHead.Read(inByteArray ,inLen,ref this.remoteInfo);
        msgHead.Read(inByteArray ,inLen,ref this.signetList);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
