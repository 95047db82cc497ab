/// <summary>
/// Carries two position records, a 64-bit player id and a 32-bit index in a TCP message with
/// command 3129. These are the same leading fields as CGMobileCopyMoveInfoCheckRst, which appends
/// checkResult. The write and read sequences must stay identical here and, for the shared fields,
/// between the two messages.
/// </summary>
public class GCMobileCopyMoveInfoCheckReq : MsgBase
{
    public const ushort wCmd = 3129;
    public const bool isTCP = true;

    public PosInMsg_CSharp startPos = new PosInMsg_CSharp();
    public PosInMsg_CSharp endPos = new PosInMsg_CSharp();
    public ulong toCheckPlayerID;
    public uint toCheckIndex;
    public override ushort GetMsgLen()
    {
                // Two position records + 8 for the ulong + 4 for the uint + 20, cast to ushort.
                // This is 4 bytes shorter than the result message, which has the extra uint.
                return (ushort)(PosInMsg_CSharp.GetMsgLen() + PosInMsg_CSharp.GetMsgLen() + 8 + 4 + 20);
    }

    public GCMobileCopyMoveInfoCheckReq()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
                // Positions go first, then the id and the index, matching the reads in
                // FromByteArray.
                msgHead.Write(startPos);
        msgHead.Write(endPos);
        msgHead.Write(toCheckPlayerID);
        msgHead.Write(toCheckIndex);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref startPos);
        msgHead.Read(inByteArray, inLen, ref endPos);
        msgHead.Read(inByteArray, inLen, ref toCheckPlayerID);
        msgHead.Read(inByteArray, inLen, ref toCheckIndex);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
