/// <summary>
/// Requests a page of challenge records. Here the page index is a ushort, unlike the ranking
/// request.
/// </summary>
public class CGMobileQualifyingChallengeRecordReq : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1730;
    public const bool isTCP = true;
    public ushort pageIndex;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public CGMobileQualifyingChallengeRecordReq()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + ushort 2 = 22.
        ushort ushBodyLen = 22;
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
        msgHead.Write(pageIndex);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref pageIndex);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
