/*
 * Carries the outcome of an account change as a flag and two fixed-width strings behind a MsgHead.
 * GetBytes stamps the head with GetMsgLen and wCmd, then writes alterPasswd, newAccount and
 * newPasswd, and FromByteArray reads them back in the same order, so these methods must stay in
 * step.
 */
using System;

/// <summary>
/// Result of changing the account name or password (GlobalEvent.AlterAccountRst); the widths are those of CGAlterAccountReq.
/// </summary>
public class GCAlterAccountRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_ALTER_ACCOUNT_RST;
    public const bool isTCP = true;

    public bool alterPasswd;
    [MsgStr(60)]
    public string newAccount = string.Empty;
    [MsgStr(64)]
    public string newPasswd = string.Empty;

    public MsgHead msgHead = new MsgHead();

    public GCAlterAccountRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 1 + 60 + 64 = 125 bytes after the head, and the 60 and 64 must match the
        // widths passed to Write and Read below.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(bool) + 60 + 64);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(alterPasswd);
        msgHead.Write(60, newAccount);
        msgHead.Write(64, newPasswd);
        // Returns the head's own buffer rather than a copy, so later changes to msgHead.innerBuf
        // show through to the caller.
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref alterPasswd);
        msgHead.Read(inByteArray, inLen, 60, ref newAccount);
        msgHead.Read(inByteArray, inLen, 64, ref newPasswd);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
