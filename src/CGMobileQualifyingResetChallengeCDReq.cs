/// <summary>
/// Request to reset the challenge cooldown. The byte is only a placeholder body.
/// </summary>
public class CGMobileQualifyingResetChallengeCDReq : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1736;
    public const bool isTCP = true;
    public byte nullArg;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public CGMobileQualifyingResetChallengeCDReq()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20-byte header plus one placeholder byte gives 21.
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
        msgHead.Write(nullArg);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref nullArg);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
