/*
 * Acknowledgement carrying one reserved 32-bit value under command 780, which lies outside the
 * 832–862 range used by the other messages here. It is written after the head and read back from
 * the same place.
 */
using System;

//子场景加载完成通知
public class GCPlayerSceneLoadedAck : MsgBase
{
    public const ushort wCmd = 780;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  reserved;

    public GCPlayerSceneLoadedAck() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 head + 4 for the UInt32.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(reserved);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref reserved);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
