/*
 * Handles the TCP message with command 1768, which carries a single pageIndex byte behind the
 * 20-byte head. GetBytes writes the head and that byte into msgHead and returns its innerBuf.
 * FromByteArray parses the head and then reads the byte back.
 */
using System;
public class CGMobileFightingRankListReq: MsgBase
{
    public const  ushort  wCmd = 1768;
    public const bool isTCP = true;
    public CGMobileFightingRankListReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// A single byte, so a page index can only run from 0 to 255.
    /// </summary>
    public byte pageIndex;
    public override ushort GetMsgLen()
    {
        return 21;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.pageIndex);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.pageIndex);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
