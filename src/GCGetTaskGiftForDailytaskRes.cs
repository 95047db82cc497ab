/*
 * Carries one signed result code under command 861, written after the head and read back from the
 * same place.
 */
using System;

//领取活力值
public class GCGetTaskGiftForDailytaskRes : MsgBase
{
    public const ushort wCmd = 861;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public Int32  result;       /*0 成功 非0 失败*/

    public GCGetTaskGiftForDailytaskRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 bytes of head plus 4 for the Int32.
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
