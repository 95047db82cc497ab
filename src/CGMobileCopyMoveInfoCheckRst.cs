/// <summary>
/// Holds a check result with command 3130 whose fields match GCMobileCopyMoveInfoCheckReq (command
/// 3129) plus a trailing checkResult. The fields are two position records, a 64-bit player id and
/// two 32-bit values. GetBytes and FromByteArray walk the fields in the same order, so that order
/// defines the wire layout.
/// </summary>
public class CGMobileCopyMoveInfoCheckRst : MsgBase
{
    public const ushort wCmd = 3130;
    public const bool isTCP = true;

    public PosInMsg_CSharp startPos = new PosInMsg_CSharp();
    public PosInMsg_CSharp endPos = new PosInMsg_CSharp();
    public ulong toCheckPlayerID;
    public uint toCheckIndex;
    public uint checkResult;
    public override ushort GetMsgLen()
    {
                // Unlike the fixed constants elsewhere, the size is summed: two position records,
                // 8 for the ulong, 4 and 4 for the uints, plus 20. The ushort cast wraps if the
                // sum passes 65535.
                return (ushort)(PosInMsg_CSharp.GetMsgLen() + PosInMsg_CSharp.GetMsgLen() + 8 + 4 + 4 + 20);
    }

    public CGMobileCopyMoveInfoCheckRst()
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
                // Adding, removing or reordering a write here needs the same change in
                // FromByteArray and in GetMsgLen.
                msgHead.Write(startPos);
        msgHead.Write(endPos);
        msgHead.Write(toCheckPlayerID);
        msgHead.Write(toCheckIndex);
        msgHead.Write(checkResult);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref startPos);
        msgHead.Read(inByteArray, inLen, ref endPos);
        msgHead.Read(inByteArray, inLen, ref toCheckPlayerID);
        msgHead.Read(inByteArray, inLen, ref toCheckIndex);
        msgHead.Read(inByteArray, inLen, ref checkResult);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
