/*
 * Sends a success flag followed by two fixed-width string fields of 60 and 20 bytes. The widths
 * appear three times, in the MsgStr attributes, in GetMsgLen and in the Write and Read calls, and
 * all three must agree.
 */
using System;

/// <summary>
/// Quick registration result: the account and password the server made.
/// </summary>
public class GCRegisterAccountRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_REGISTER_ACCOUNT_RST;
    public const bool isTCP = true;

    public bool registerSucc;
    [MsgStr(60)]
    public string account = string.Empty;
    [MsgStr(20)]
    public string passwd = string.Empty;

    public MsgHead msgHead = new MsgHead();

    public GCRegisterAccountRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 1 byte for registerSucc + 60 for account + 20 for passwd gives head + 81 bytes.
        return (ushort)(MsgHead.GetMsgHeadLen() + 1 + 60 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(registerSucc);
        // GetMsgLen counts each string at its full width, whatever the string's actual length.
        msgHead.Write(60, account);
        msgHead.Write(20, passwd);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref registerSucc);
        msgHead.Read(inByteArray, inLen, 60, ref account);
        msgHead.Read(inByteArray, inLen, 20, ref passwd);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
