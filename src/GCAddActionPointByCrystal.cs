/*
 * Carries a single signed result under command 840. GetBytes writes it after the head, and
 * FromByteArray reads it back from the same place.
 */
using System;

//水晶购买步数
public class GCAddActionPointByCrystal : MsgBase
{
    public const ushort wCmd = 840;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public Int32  result;       /*0成功 非0(剩余的购买次数)*/

    public GCAddActionPointByCrystal() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20-byte head plus 4 bytes for the Int32.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref result);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
