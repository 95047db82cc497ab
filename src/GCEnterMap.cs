/*
 * Sends a map id followed by a position record after a MsgHead. GetBytes writes the id and then
 * the position, and FromByteArray reads them back in that order.
 */
using System;

/// <summary>
/// The map the player enters and where (GlobalEvent.EnterMap).
/// </summary>
public class GCEnterMap : MsgBase
{
    public const ushort wCmd = MsgType.GC_ENTER_MAP;
    public const bool isTCP = true;

    public uint mapID;
    /// <summary>
    /// Created at construction so that the position is present before the first write or read.
    /// </summary>
    public PosInMsg_CSharp playerPos = new PosInMsg_CSharp();

    public MsgHead msgHead = new MsgHead();

    public GCEnterMap()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is the four-byte map id plus PosInMsg_CSharp.GetMsgLen for the position.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + PosInMsg_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(mapID);
        msgHead.Write(playerPos);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref mapID);
        msgHead.Read(inByteArray, inLen, ref playerPos);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
