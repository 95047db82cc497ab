/*
 * Defines message 543, a TCP request that carries two 32-bit identifiers, a task type and an NPC
 * type. GetBytes stamps the header with the fixed 28-byte length and the command, then writes both
 * values in order. FromByteArray parses the header and reads them back in that same order.
 */
using System;
using Obj = UnityEngine.Object;
using UnityEngine;


/* 543 移动端客户端请求完成NPC谈话任务 */
public class CGMobileFinishNpcChatTask : MsgBase
{
    public const ushort wCmd = 543;
    public const bool isTCP = true;

    public uint taskTypeID;
    public uint npcTypeID;

    public MsgHead msgHead = new MsgHead();
    public CGMobileFinishNpcChatTask()
        : base()
        {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 28 = 20 bytes common to every message here plus two 4-byte uints.
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(taskTypeID);
        msgHead.Write(npcTypeID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref taskTypeID);
        msgHead.Read(inByteArray, inLen, ref npcTypeID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
