/// <summary>
/// Reply to guardian selection, echoing the selected type with the result code.
/// </summary>
public class GCMobileGuardianSelectRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1723;
    public const bool isTCP = true;
    public int rst;
    public ushort selectGuardianType;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileGuardianSelectRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + int 4 + ushort 2 = 26.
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
        msgHead.Write(selectGuardianType);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref selectGuardianType);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
