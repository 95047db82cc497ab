/// <summary>
/// Reset result: the new remaining count and how many resets have been used.
/// </summary>
public class GCMobileQualifyingResetLeftCountRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1739;
    public const bool isTCP = true;
    public int rst;
    public byte leftCount;
    public byte resetChallengeLeftCountTimes;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingResetLeftCountRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + int 4 + byte 1 + byte 1 = 26. Both counts are bytes, so each is capped at 255.
        ushort ushBodyLen = 26;
        return ushBodyLen;
    }
    //If it is a TCP protocol
    public override bool IsTcp()
    {
        return isTCP;
    }
    //Serialize this protocol to the byte stream
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        msgHead.Write(leftCount);
        msgHead.Write(resetChallengeLeftCountTimes);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref leftCount);
        msgHead.Read(inByteArray, inLen, ref resetChallengeLeftCountTimes);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
