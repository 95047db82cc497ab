/*
 * Serializes the TCP message with command 1760, which carries setIndex, costJade and a seven-entry
 * lockInfo array after the 20-byte head. Nothing in the body marks where one field ends, so
 * GetBytes and FromByteArray must list the fields in the same order.
 */
using System;
public class CGMobileEquipGatherExerciseReq: MsgBase
{
    public const  ushort  wCmd = 1760;
    public const bool isTCP = true;
    public CGMobileEquipGatherExerciseReq()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public byte setIndex;
    public uint costJade;
    /// <summary>
    /// The array is fixed at seven entries, and GetMsgLen counts them as seven bytes, so resizing
    /// it means changing that constant as well.
    /// </summary>
    public bool[] lockInfo = new bool[7];
    public override ushort GetMsgLen()
    {
        // 20 head + 1 (setIndex) + 4 (costJade) + 7 (lockInfo) = 32.
        return 32;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.setIndex);
        msgHead.Write(this.costJade);
        msgHead.Write(this.lockInfo);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.setIndex);
        msgHead.Read(inByteArray ,inLen,ref this.costJade);
        msgHead.Read(inByteArray ,inLen,ref this.lockInfo);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
