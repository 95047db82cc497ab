/*
 * Sends a count and two flags under command 834. GetBytes writes useNum, init and isFree after the
 * head in that order, and FromByteArray reads them back in the same order. The fixed length covers
 * all three fields.
 */
using System;

//使用触碰
public class CGUseGoldenHandReq : MsgBase
{
    public const ushort wCmd = 834;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  useNum;
    public bool  init;
    public bool  isFree;


    public CGUseGoldenHandReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 26 = 20 head + 4 (UInt32 useNum) + 1 (init) + 1 (isFree).
        return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(useNum);
        msgHead.Write(init);
        msgHead.Write(isFree);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref useNum);
        msgHead.Read(inByteArray, inLen ,ref init);
        msgHead.Read(inByteArray, inLen ,ref isFree);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
