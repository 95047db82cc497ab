/*
 * Defines message 532 over TCP, pairing a 32-bit player ID with a one-byte level. Serialization
 * writes the header, then playerID, then curLevel, and parsing reads them back in that order.
 */
using System;
using Obj = UnityEngine.Object;
using UnityEngine;

public class GCPlayerLevelUp : MsgBase
{
    public const ushort wCmd = 532;
    public const bool isTCP = true;

    public uint playerID;
    public byte curLevel;

    public MsgHead msgHead = new MsgHead();

    public GCPlayerLevelUp()
        : base()
        {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 25 = 20 common bytes + 4 for playerID + 1 for curLevel, so the level field can only hold
        // 0 to 255.
        return  25;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerID);
        msgHead.Write(curLevel);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref playerID);
        msgHead.Read(inByteArray, inLen, ref curLevel);
        return true;
    }

    public override void PrepareForResend()
    {
        // Resending reuses this object and only has msgHead prepare the sequence ID again;
        // building a new instance would run IncKeyMsgSeq a second time.
        msgHead.PrepareResendSeqID();
    }
};
/*  532  角色等级提升 */
