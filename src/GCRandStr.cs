/*
 * Carries a player ID followed by two 16-byte buffers after the head. Both buffers are raw byte
 * arrays written and read whole, so their wire size comes from the arrays' lengths.
 */
using System;

/// <summary>
/// Login challenge: the player id and the two random strings the password check answers.
/// </summary>
public class GCRandStr : MsgBase
{
    public const ushort wCmd = MsgType.GC_RANDSTR;
    public const bool isTCP = true;

    public uint playerID;
    public byte[] randStr1 = new byte[16];
    public byte[] randStr2 = new byte[16];

    public MsgHead msgHead = new MsgHead();

    public GCRandStr()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Uses the arrays' Length. At 16 bytes each the total is head + 4 + 16 + 16 = head + 36
        // bytes, and assigning a buffer of another size changes it.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + randStr1.Length * sizeof(byte) + randStr2.Length * sizeof(byte));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerID);
        msgHead.Write(randStr1);
        msgHead.Write(randStr2);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref playerID);
        // randStr1 is read before randStr2, as GetBytes writes them.
        msgHead.Read(inByteArray, inLen, ref randStr1);
        msgHead.Read(inByteArray, inLen, ref randStr2);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
