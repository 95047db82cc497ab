/// <summary>
/// One ranking page, always holding exactly 5 entries plus a flag marking the last page.
/// </summary>
public class GCMobileQualifyingRankListRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1729;
    public const bool isTCP = true;
    public byte pageIndex;
    public bool isEnd;
	public QualifyingRankListItem[] items = new QualifyingRankListItem[5];

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingRankListRst()
    {
	// Every slot is filled so that serializing never hits a null entry. The count 5 must match the
	// length formula and the array size.
	for(int __i=0; __i< 5 ; __i++)
{
items[__i] = new QualifyingRankListItem();
}
 
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // byte + 5 entries + bool + header. For example, with 30-byte entries: 1 + 150 + 1 + 20 =
        // 172.
        ushort ushBodyLen = (ushort)( 
					sizeof(byte ) +(ushort)(5 *QualifyingRankListItem.GetMsgLen())+ 
					sizeof(byte ) +/*消息头总长度：*/MsgHead.GetMsgHeadLen() );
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
        // The items sit between pageIndex and isEnd, so isEnd is at the tail of the body.
        msgHead.Write(items);
        msgHead.Write(isEnd);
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
        msgHead.Read(inByteArray, inLen, ref isEnd);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
