/*
 * Carries a boss ID, a signed status and a 64-bit remaining-time value under command 837. GetBytes
 * writes the three after the head in declaration order, and FromByteArray reads them back in that
 * same order.
 */
using System;

//WorldBoss 是否开启boss
public class GCBroadcastWorldBossStatus : MsgBase
{
    public const ushort wCmd = 837;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  worldBossID;
    /// <summary>
    /// Kept as a signed int so that the -1 value fits; it takes 4 bytes on the wire.
    /// </summary>
    public int  worldBossStatus; //-1结束 0开启未准备 1准备阶段(10分钟内进入)
    public UInt64  time; //剩余秒数

    public GCBroadcastWorldBossStatus() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 36 = 20 head + 4 (worldBossID) + 4 (int status) + 8 (UInt64 time).
        return 36;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(worldBossID);
        msgHead.Write(worldBossStatus);
        msgHead.Write(time);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref worldBossID);
        msgHead.Read(inByteArray, inLen ,ref worldBossStatus);
        msgHead.Read(inByteArray, inLen ,ref time);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
