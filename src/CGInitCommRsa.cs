/*
 * Lays out a public key byte array followed by two uints behind the message head, and reads them
 * back in that order. The array starts at 84 bytes and its current Length feeds the header size,
 * so the array that is written, the array that is read into and GetMsgLen must all have the same
 * length.
 */
using System;

/// <summary>
/// Handshake request: the client's RSA public key, its protocol version and the player id to reconnect as.
/// </summary>
public class CGInitCommRsa : MsgBase
{
    public const ushort wCmd = MsgType.CG_INITCOMM_RSA;
    public const bool isTCP = true;

    /// <summary>
    /// Replacing this array with one of another length changes both the payload and the length the
    /// header reports.
    /// </summary>
    public byte[] publicKey = new byte[84];
    public uint protoVersion;
    public uint reconnPrePlayerID;

    public MsgHead msgHead = new MsgHead();

    public CGInitCommRsa()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // With the default array: head + 84 + 4 + 4 = head + 92.
        return (ushort)(MsgHead.GetMsgHeadLen() + publicKey.Length * sizeof(byte) + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(publicKey);
        msgHead.Write(protoVersion);
        msgHead.Write(reconnPrePlayerID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref publicKey);
        msgHead.Read(inByteArray, inLen, ref protoVersion);
        msgHead.Read(inByteArray, inLen, ref reconnPrePlayerID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
