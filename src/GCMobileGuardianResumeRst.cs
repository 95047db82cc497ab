/// <summary>
/// Result of a guardian resume: the type, the new remaining time, the auto-resume flag and the
/// specialGuardians value.
/// </summary>
public class GCMobileGuardianResumeRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1724;
    public const bool isTCP = true;
    public int rst;
    public ushort guardianType;
    public uint newLeftTime;
    public bool isAutoResume;
    public uint specialGuardians;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileGuardianResumeRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + int 4 + ushort 2 + uint 4 + bool 1 + uint 4 = 35.
        ushort ushBodyLen = 35;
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
        msgHead.Write(guardianType);
        msgHead.Write(newLeftTime);
        // The bool sits between two uints, so the wire order has to be kept exactly on both sides.
        msgHead.Write(isAutoResume);
        msgHead.Write(specialGuardians);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref guardianType);
        msgHead.Read(inByteArray, inLen, ref newLeftTime);
        msgHead.Read(inByteArray, inLen, ref isAutoResume);
        msgHead.Read(inByteArray, inLen, ref specialGuardians);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
