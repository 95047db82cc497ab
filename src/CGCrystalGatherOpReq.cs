/*
 * Serializes a gather request as a crystal instance id followed by an embedded position record,
 * and reads them back in the same order.
 */
using System;

/// <summary>
/// Starts gathering a crystal from where the player stands.
/// </summary>
public class CGCrystalGatherOpReq : MsgBase
{
    public const ushort wCmd = MsgType.CG_CrystalGatherOpReq;
    public const bool isTCP = true;

    public uint crystalInsID;
    /// <summary>
    /// The position is allocated up front so it can always be serialized; its record length feeds
    /// into GetMsgLen.
    /// </summary>
    public PosInMsg_CSharp playerPos = new PosInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public CGCrystalGatherOpReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + PosInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(crystalInsID);
        msgHead.Write(playerPos);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref crystalInsID);
        msgHead.Read(inByteArray, inLen, ref playerPos);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
