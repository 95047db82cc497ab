/*
 * Handles the TCP message with command 1765, which carries an int eventType and then a uint
 * globalEventId. The id has the same name and width as the field in CGMobilePickGlobalRewardReq,
 * and the int comes first on both paths.
 */
using System;
public class GCMobileGlobalEventNtf: MsgBase
{
    public const  ushort  wCmd = 1765;
    public const bool isTCP = true;
    public GCMobileGlobalEventNtf()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public int eventType;
    public uint globalEventId;
    public override ushort GetMsgLen()
    {
        // 20 + 4 (eventType) + 4 (globalEventId) = 28.
        return 28;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.eventType);
        msgHead.Write(this.globalEventId);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.eventType);
        msgHead.Read(inByteArray ,inLen,ref this.globalEventId);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
