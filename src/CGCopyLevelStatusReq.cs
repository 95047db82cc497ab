//副本挑战列表
public class CGCopyLevelStatusReq : MsgBase
{
    /// <summary>
    /// 853; GCCopyLevelStatusRes uses 852, which is one below this number rather than above it.
    /// </summary>
    public const ushort wCmd = 853;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public bool  other;       /*reserved*/

    public CGCopyLevelStatusReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Same 21-byte layout as the other bool-only requests: the head, then one byte.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Read takes no offset, so msgHead keeps track of the position; the head has to be parsed
        // before the bool.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref other);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
