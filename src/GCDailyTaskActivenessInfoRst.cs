/// <summary>
/// Carries a level, an activeness total and five box records in a TCP message with command 3132.
/// Construction allocates all five boxes before calling IncKeyMsgSeq. Both directions handle the
/// fields in the order level, activeness, box array, and the length covers all five boxes no matter
/// how many are meaningful.
/// </summary>
public class GCDailyTaskActivenessInfoRst : MsgBase
{
    public const ushort wCmd = 3132;
    public const bool isTCP = true;

    public ushort lastRefreshLevel;
    public uint curActiveness;
    /// <summary>
    /// Fixed at 5; the constructor loop and GetMsgLen hard-code the same count.
    /// </summary>
    public DailyTaskActivenessBoxInfo[] curActivenessBoxList = new DailyTaskActivenessBoxInfo[5];
    public override ushort GetMsgLen()
    {
                // The 6 is 2 for the ushort plus 4 for the uint; then five box records and 20,
                // cast to ushort.
                return (ushort)(6 + (ushort)(5 * DailyTaskActivenessBoxInfo.GetMsgLen()) + 20);
    }

    public GCDailyTaskActivenessInfoRst()
    {
                // Gives each of the five slots a box object so serialization never meets a null
                // element.
                for (var __idx5 = 0; __idx5 < 5; ++__idx5)
        {
            curActivenessBoxList[__idx5] = new DailyTaskActivenessBoxInfo();
        }

        msgHead.IncKeyMsgSeq();
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
                msgHead.Write(lastRefreshLevel);
        msgHead.Write(curActiveness);
        msgHead.Write(curActivenessBoxList);

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
                msgHead.Read(inByteArray, inLen, ref lastRefreshLevel);
        msgHead.Read(inByteArray, inLen, ref curActiveness);
        // The array is read after both scalar fields, at the offset where GetBytes wrote it.
        msgHead.Read(inByteArray, inLen, ref curActivenessBoxList);

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

    public MsgHead msgHead = new MsgHead();
}
