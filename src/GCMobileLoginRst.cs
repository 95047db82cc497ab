/*
 * Sends a single playerID behind the message head over TCP. Construction calls IncKeyMsgSeq on
 * this instance's head, GetBytes fills the head's innerBuf, and PrepareForResend asks the same
 * head for a resend sequence ID before the object goes out again.
 */
using System;

/// <summary>
/// The player ID the login was accepted for (GlobalEvent.LoginSucceeded).
/// </summary>
public class GCMobileLoginRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_LOGIN_RST;
    public const bool isTCP = true;

    public uint playerID;

    public MsgHead msgHead = new MsgHead();

    public GCMobileLoginRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads in the order GetBytes writes; always returns true.
        msgHead.Read(inByteArray, inLen, ref playerID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
