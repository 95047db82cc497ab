/*
 * Message with command 727 carrying a yAngle, a PosInMsg_CSharp position and a bossInsId. The
 * position is built at construction so Write and Read receive a live object. Its length is the one
 * sum in this class that depends on another type's reported size.
 */
using UnityEngine;
using System;

public class GC_Mobile_NoticeWorldBossPosInfo : MsgBase
{
    public const UInt16 wCmd = 727;
    public const bool isTCP = true;
    public Int32 yAngle;
    /// <summary>
    /// Created eagerly so that GetBytes never passes a null position to Write.
    /// </summary>
    public PosInMsg_CSharp pos = new PosInMsg_CSharp();
    public Int32 bossInsId;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_NoticeWorldBossPosInfo()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 4 for yAngle, plus whatever PosInMsg_CSharp.GetMsgLen reports, plus 4 for bossInsId,
        // plus 20 base bytes. Changing that type's size changes this length automatically.
        return (UInt16) (4 + PosInMsg_CSharp.GetMsgLen() + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(yAngle);
        msgHead.Write(pos);
        msgHead.Write(bossInsId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref yAngle);
        msgHead.Read(inByteArray, inLen, ref pos);
        msgHead.Read(inByteArray, inLen, ref bossInsId);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
