/*
 * Packs a count and a fixed array of player IDs behind the head. The array always goes out in
 * full, so the wire size does not depend on diePlayerNum, which travels as a separate field ahead
 * of it.
 */
using System;

/// <summary>
/// Players who died at once.
/// </summary>
public class GCMobileMultiPlayerDie : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_MultiPlayerDie;
    public const bool isTCP = true;

    public int diePlayerNum;
    /// <summary>
    /// Ten slots. GetMsgLen uses this array's Length, so assigning an array of another size changes
    /// the declared message length; 10 slots give head + 4 + 40 = head + 44 bytes.
    /// </summary>
    public uint[] diePlayerIDs = new uint[10];

    public MsgHead msgHead = new MsgHead();

    public GCMobileMultiPlayerDie()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + diePlayerIDs.Length * sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(diePlayerNum);
        msgHead.Write(diePlayerIDs);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref diePlayerNum);
        msgHead.Read(inByteArray, inLen, ref diePlayerIDs);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
