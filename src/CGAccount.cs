/*
 * Serializes a login request into a fixed-layout byte buffer and reads the same layout back.
 * GetMsgLen adds the header to each field's fixed width, GetBytes writes the fields in declaration
 * order after SetHead, and FromByteArray reads them in that same order. The widths and the order
 * must match across the MsgStr attributes, GetMsgLen, GetBytes, FromByteArray and the server, or
 * every later field is misread. The constructor advances a message sequence through MsgHead, and
 * PrepareForResend adjusts that sequence before the object is sent again.
 */
using System;

/// <summary>
/// Login request: the account, platform and token, and what the client tells of its device and network.
/// </summary>
public class CGAccount : MsgBase
{
    public const ushort wCmd = MsgType.CG_ACCOUNT;
    public const bool isTCP = true;

    /// <summary>
    /// The width in each MsgStr attribute must equal the number passed to Write and Read and the
    /// number added in GetMsgLen.
    /// </summary>
    [MsgStr(45)]
    public string platformId = string.Empty;
    [MsgStr(60)]
    public string playerAccount = string.Empty;
    public int platformType;
    [MsgStr(256)]
    public string token = string.Empty;
    [MsgStr(20)]
    public string clientVersion = string.Empty;
    [MsgStr(32)]
    public string systemHardware = string.Empty;
    public uint telecomoper;
    [MsgStr(16)]
    public string network = string.Empty;
    [MsgStr(16)]
    public string loginChannelId = string.Empty;
    [MsgStr(16)]
    public string registerChannelId = string.Empty;
    public int paymentPlatformType;

    public MsgHead msgHead = new MsgHead();

    public CGAccount()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The body is 45+60+4+256+20+32+4+16+16+16+4 = 473 bytes, to which the header length is
        // added; the total is cast to ushort.
        return (ushort)(MsgHead.GetMsgHeadLen() + 45 + 60 + sizeof(int) + 256 + 20 + 32 + sizeof(uint) + 16 + 16 + 16 + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // The header gets the full length and the command first, then the fields are appended in
        // wire order, and the method returns the header's inner buffer.
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(45, platformId);
        msgHead.Write(60, playerAccount);
        msgHead.Write(platformType);
        msgHead.Write(256, token);
        msgHead.Write(20, clientVersion);
        msgHead.Write(32, systemHardware);
        msgHead.Write(telecomoper);
        msgHead.Write(16, network);
        msgHead.Write(16, loginChannelId);
        msgHead.Write(16, registerChannelId);
        msgHead.Write(paymentPlatformType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 45, ref platformId);
        msgHead.Read(inByteArray, inLen, 60, ref playerAccount);
        msgHead.Read(inByteArray, inLen, ref platformType);
        msgHead.Read(inByteArray, inLen, 256, ref token);
        msgHead.Read(inByteArray, inLen, 20, ref clientVersion);
        msgHead.Read(inByteArray, inLen, 32, ref systemHardware);
        msgHead.Read(inByteArray, inLen, ref telecomoper);
        msgHead.Read(inByteArray, inLen, 16, ref network);
        msgHead.Read(inByteArray, inLen, 16, ref loginChannelId);
        msgHead.Read(inByteArray, inLen, 16, ref registerChannelId);
        msgHead.Read(inByteArray, inLen, ref paymentPlatformType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
