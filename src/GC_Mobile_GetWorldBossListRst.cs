/*
 * Result message with command 715 describing boss state. It holds next and current boss ids, a
 * state value, a fixed array of five unsigned ids and a seconds count. The fields go out after the
 * head in declaration order, and FromByteArray reads them back in that order.
 */
using UnityEngine;
using System;

public class GC_Mobile_GetWorldBossListRst : MsgBase
{
    public const UInt16 wCmd = 715;
    public const bool isTCP = true;
    public UInt32 nextOpenWorldBossId;
    public UInt32 curOpenWorldBossId;
    public Int32 curOpenWorldBossState;
    /// <summary>
    /// Five entries: the constant length 56 counts exactly 5 × 4 bytes for this array.
    /// </summary>
    public UInt32[] arrayWorldBoss = new UInt32[5];
    public Int32 leftEnterWorldBossCopySeconds;
    public MsgHead msgHead = new MsgHead();

    public GC_Mobile_GetWorldBossListRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 56 is 20 base bytes + 4 + 4 + 4 for the three ids and state + 20 for five UInt32
         // entries + 4 for leftEnterWorldBossCopySeconds.
         return 56;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(nextOpenWorldBossId);
        msgHead.Write(curOpenWorldBossId);
        msgHead.Write(curOpenWorldBossState);
        // The whole array is written as one block, between curOpenWorldBossState and the seconds
        // count.
        msgHead.Write(arrayWorldBoss);
        msgHead.Write(leftEnterWorldBossCopySeconds);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref nextOpenWorldBossId);
        msgHead.Read(inByteArray, inLen, ref curOpenWorldBossId);
        msgHead.Read(inByteArray, inLen, ref curOpenWorldBossState);
        msgHead.Read(inByteArray, inLen, ref arrayWorldBoss);
        msgHead.Read(inByteArray, inLen, ref leftEnterWorldBossCopySeconds);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
