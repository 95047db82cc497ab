/*
 * Serializes a lookup request holding exactly ten 32-bit IDs under command 832. GetBytes sets the
 * head's length and writes the whole array after it. FromByteArray parses the head and reads the
 * IDs back into the existing array.
 */
using System;

//行会查询
public class CGFindUnionNameByUnionIDReq : MsgBase
{
    public const ushort wCmd = 832;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Keep this at ten entries: GetMsgLen counts 10 × 4 bytes (40) plus the 20-byte head, which
    /// gives 60.
    /// </summary>
    public UInt32[]  unionIDList = new UInt32[10];

    public CGFindUnionNameByUnionIDReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        return 60;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(unionIDList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref unionIDList);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
