/*
 * Handles the TCP message with command 1761, which returns a setIndex byte and an int rst. It
 * shares setIndex with CGMobileEquipGatherExerciseReq. The byte goes first and the 4-byte result
 * follows it on both paths.
 */
using System;
public class GCMobileEquipGatherExerciseRst: MsgBase
{
    public const  ushort  wCmd = 1761;
    public const bool isTCP = true;
    public GCMobileEquipGatherExerciseRst()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public int rst;
    public override ushort GetMsgLen()
    {
        // 20 + 1 (setIndex) + 4 (rst) = 25.
        return 25;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.rst);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.rst);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
