/*
 * Carries the current grid ID and a signed result under command 859, in that order on both write
 * and read.
 */
using System;

//投骰子
public class GCDiceRes : MsgBase
{
    public const ushort wCmd = 859;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  curGridID; //当前格子ID
    public Int32  result;       /*0 成功 非0 失败*/

    public GCDiceRes() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 24 + 4 = 20 head + 4 (curGridID) + 4 (result).
        return 24 + 4;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(curGridID);
        // result follows curGridID, and FromByteArray reads them in this same order.
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref curGridID);
        msgHead.Read(inByteArray, inLen ,ref result);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
