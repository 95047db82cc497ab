/// <summary>
/// Reply to a wing show/hide request, carrying the result code and the resulting on/off state.
/// </summary>
public class GCMobileWingShowOnOffRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1716;
    public const bool isTCP = true;
    public int rst;
    public bool isOn;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileWingShowOnOffRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // Fixed size: a 20-byte header plus a 4-byte int and a 1-byte bool gives 25. Change this
        // whenever a field is added or retyped.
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
        // The header must be set first, so the body writes that follow land after it.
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
        // Reads must follow the same order as GetBytes, or fields pick up each other's bytes.
        msgHead.Read(inByteArray, inLen, ref isOn);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
