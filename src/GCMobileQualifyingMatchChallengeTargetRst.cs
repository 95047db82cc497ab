/// <summary>
/// Match result with a fixed 3 opponent slots.
/// </summary>
public class GCMobileQualifyingMatchChallengeTargetRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1733;
    public const bool isTCP = true;
    public int rst;
	public QualifyingChallengeTarget[] items = new QualifyingChallengeTarget[3];

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingMatchChallengeTargetRst()
    {
	// The 3 here must equal the array size and the multiplier in GetMsgLen.
	for(int __i=0; __i< 3 ; __i++)
{
items[__i] = new QualifyingChallengeTarget();
}
 
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // int result code + 3 targets + header.
        ushort ushBodyLen = (ushort)( 
					sizeof(int) +(ushort)(3 *QualifyingChallengeTarget.GetMsgLen())+ 
					/*消息头总长度：*/MsgHead.GetMsgHeadLen() );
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
        msgHead.Write(items);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref items);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
