/*
 * Message with command 722 carrying an unsigned 32-bit actorID followed by an unsigned 16-bit
 * skillId, written and read in that order.
 */
using UnityEngine;
using System;

public class GC_Mobile_WorldBossIssueSkill : MsgBase
{
    public const UInt16 wCmd = 722;
    public const bool isTCP = true;
    public UInt32 actorID;
    public UInt16 skillId;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_WorldBossIssueSkill()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 26 is 20 base bytes plus 4 for actorID plus 2 for the UInt16 skillId.
         return 26;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        // Changing skillId to a wider type would also require changing the constant 26.
        msgHead.Write(actorID);
        msgHead.Write(skillId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref actorID);
        msgHead.Read(inByteArray, inLen, ref skillId);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
