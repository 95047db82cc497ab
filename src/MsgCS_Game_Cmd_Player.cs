/*
 * Defines the login notice exchange. Request 533 carries nothing but the header, and reply 534
 * returns a flag and a notice string in a fixed 256-byte slot.
 */
using System;
using Obj = UnityEngine.Object;
using UnityEngine;

/* 533 请求登录公告 */
public class CGGetLoginNoticeReq : MsgBase
{
    public const ushort wCmd = 533;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();

    public CGGetLoginNoticeReq()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Only the 20 common bytes: the request has no body, so GetBytes just stamps the header.
        return 20;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/*  534 服务器返回登录公告 */
public class GCGetLoginNoticeRst : MsgBase
{
    public const ushort wCmd = 534;
    public const bool isTCP = true;

    public bool exist;
    public string loginNotice;  

    public MsgHead msgHead = new MsgHead();

    public GCGetLoginNoticeRst()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    
    public override ushort GetMsgLen()
    {
        // 277 = 20 common bytes + 1 for the exist flag + 256 for the notice slot, so the bool
        // takes one byte on the wire.
        return 277;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(exist);
        msgHead.Write(256, loginNotice);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref exist);
        // The width here must equal the 256 used in GetBytes so that both sides agree on where the
        // notice ends.
        msgHead.Read(inByteArray, inLen, 256, ref loginNotice);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
