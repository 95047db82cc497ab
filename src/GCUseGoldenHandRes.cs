/*
 * Carries a remaining count, ten result structs, a loop count and a flag under command 835. The
 * constructor fills all ten slots. GetBytes writes the fields in declaration order after the head,
 * and FromByteArray reads them back in the same order.
 */
using System;

//使用触碰
public class GCUseGoldenHandRes : MsgBase
{
    public const ushort wCmd = 835;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32  remainUseNum;
    /// <summary>
    /// Must stay at ten entries to match the count that GetMsgLen uses.
    /// </summary>
    public GoldenHandResStruct[]  resultList = new GoldenHandResStruct[10];
    public UInt32  loopNum;
    public bool  init;

    public GCUseGoldenHandRes() : base()
    {
        for(int i=0;i<10;i++)
        {
            resultList[i] = new GoldenHandResStruct();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 4 (remainUseNum) + ten structs + 4 (loopNum) + 1 (init) + 20 head; if
        // GoldenHandResStruct.GetMsgLen were 8, this would be 4 + 80 + 4 + 1 + 20 = 109.
        return (ushort)(4 + 10 * GoldenHandResStruct.GetMsgLen() + 4 + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(remainUseNum);
        msgHead.Write(resultList);
        msgHead.Write(loopNum);
        msgHead.Write(init);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref remainUseNum);
        msgHead.Read(inByteArray, inLen ,ref resultList);
        msgHead.Read(inByteArray, inLen ,ref loopNum);
        msgHead.Read(inByteArray, inLen ,ref init);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
