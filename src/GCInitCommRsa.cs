/*
 * Holds the handshake reply as an 80-byte blob followed by two four-byte version numbers after a
 * MsgHead. GetBytes writes commInfo, then srvVersion, then protoVersion, and FromByteArray reads
 * them in the same order.
 */
using System;

/// <summary>
/// Handshake reply: the session key encrypted with the client's RSA key (commInfo) and the server's versions.
/// </summary>
public class GCInitCommRsa : MsgBase
{
    public const ushort wCmd = MsgType.GC_INITCOMM_RSA;
    public const bool isTCP = true;

    public byte[] commInfo = new byte[80];
    public uint srvVersion;
    public uint protoVersion;

    public MsgHead msgHead = new MsgHead();

    public GCInitCommRsa()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Uses commInfo.Length rather than a literal, so the default array gives a payload of 80 +
        // 4 + 4 = 88 bytes. Assigning an array of another size changes the declared length.
        return (ushort)(MsgHead.GetMsgHeadLen() + commInfo.Length * sizeof(byte) + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(commInfo);
        msgHead.Write(srvVersion);
        msgHead.Write(protoVersion);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref commInfo);
        msgHead.Read(inByteArray, inLen, ref srvVersion);
        msgHead.Read(inByteArray, inLen, ref protoVersion);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
