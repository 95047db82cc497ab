/// <summary>
/// Reply to the auto-resume toggle, with the result code and the state the server applied.
/// </summary>
public class GCMobileGuardianAutoResumeOnOffRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1721;
    public const bool isTCP = true;
    public int rst;
    public bool isOn;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileGuardianAutoResumeOnOffRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + int 4 + bool 1 = 25.
        ushort ushBodyLen = 25;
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
        msgHead.Write(isOn);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        // Same order as in GetBytes: the int first, then the bool.
        msgHead.Read(inByteArray, inLen, ref isOn);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
