/*
 * Serializes a fixed 34-byte check field followed by an embedded visitor record, with GetMsgLen,
 * GetBytes and FromByteArray kept in the same order.
 */
using System;

/// <summary>
/// Login answer: MsgHead.SimpleCrypt of the hashed password with the two random strings, and a guest account to bind.
/// </summary>
public class CGChkStr : MsgBase
{
    public const ushort wCmd = MsgType.CG_CHECK_STR;
    public const bool isTCP = true;

    /// <summary>
    /// The length is taken from chkStr.Length, so replacing this array with one of another size
    /// changes the declared message length along with it.
    /// </summary>
    public byte[] chkStr = new byte[34];
    public VisitorInfo visitorAccountToBind = new VisitorInfo();

    public MsgHead msgHead = new MsgHead();

    public CGChkStr()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // sizeof(byte) is 1, so this adds 34 bytes plus the visitor record's length to the header.
        return (ushort)(MsgHead.GetMsgHeadLen() + chkStr.Length * sizeof(byte) + VisitorInfo.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(chkStr);
        msgHead.Write(visitorAccountToBind);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref chkStr);
        msgHead.Read(inByteArray, inLen, ref visitorAccountToBind);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
