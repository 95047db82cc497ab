/// <summary>
/// Requests one page of the ranking list. The page index is a byte, so it is limited to 0–255.
/// </summary>
public class CGMobileQualifyingRankListReq : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1728;
    public const bool isTCP = true;
    public byte pageIndex;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public CGMobileQualifyingRankListReq()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20-byte header plus a 1-byte page index gives 21.
        ushort ushBodyLen = 21;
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
