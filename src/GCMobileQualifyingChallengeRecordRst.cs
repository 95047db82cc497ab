/// <summary>
/// One page of challenge records with a fixed 5 slots.
/// </summary>
public class GCMobileQualifyingChallengeRecordRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1731;
    public const bool isTCP = true;
    public ushort pageIndex;
	public QualifyingChallengeRecord[] items = new QualifyingChallengeRecord[5];

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingChallengeRecordRst()
    {
	// Slots are created up front so that reads and writes always find an object. Keep this count
	// equal to the array size and the length formula.
	for(int __i=0; __i< 5 ; __i++)
{
items[__i] = new QualifyingChallengeRecord();
}
 
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // ushort page index + 5 records + header, with no trailing flag, unlike the ranking page.
        ushort ushBodyLen = (ushort)( 
					sizeof(ushort) +(ushort)(5 *QualifyingChallengeRecord.GetMsgLen())+ 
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
        msgHead.Write(pageIndex);
        msgHead.Write(items);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref pageIndex);
        msgHead.Read(inByteArray, inLen, ref items);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
