/*
 * Serializes an account-change request: a one-byte flag followed by four fixed-width string slots,
 * two of 60 bytes for the account names and two of 64 bytes for the passwords. GetMsgLen, GetBytes
 * and FromByteArray must keep the same field order and widths. The constructor advances the
 * message sequence, and PrepareForResend resets it for sending the message again.
 */
using System;

/// <summary>
/// Changes an account's name or password; passwords as MsgHead.hash_passwd gives them.
/// </summary>
public class CGAlterAccountReq : MsgBase
{
    public const ushort wCmd = MsgType.CG_ALTER_ACCOUNT_REQ;
    public const bool isTCP = true;

    public bool alterPasswd;
    [MsgStr(60)]
    public string oldAccount = string.Empty;
    [MsgStr(64)]
    public string oldPasswd = string.Empty;
    [MsgStr(60)]
    public string newAccount = string.Empty;
    [MsgStr(64)]
    public string newPasswd = string.Empty;

    public MsgHead msgHead = new MsgHead();

    public CGAlterAccountReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The bool counts as 1 byte, so the body is 1+60+64+60+64 = 249 bytes plus the header.
        return (ushort)(MsgHead.GetMsgHeadLen() + 1 + 60 + 64 + 60 + 64);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(alterPasswd);
        msgHead.Write(60, oldAccount);
        msgHead.Write(64, oldPasswd);
        msgHead.Write(60, newAccount);
        msgHead.Write(64, newPasswd);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref alterPasswd);
        msgHead.Read(inByteArray, inLen, 60, ref oldAccount);
        msgHead.Read(inByteArray, inLen, 64, ref oldPasswd);
        msgHead.Read(inByteArray, inLen, 60, ref newAccount);
        msgHead.Read(inByteArray, inLen, 64, ref newPasswd);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
