/// <summary>
/// Wing state push: a countdown value followed by the nested WingData block.
/// </summary>
public class GCMobileWingInfo : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1719;
    public const bool isTCP = true;
    public int countDown;
    public WingData wingInfo = new WingData();

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileWingInfo()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // Size depends on WingData. It is 4 for the int, plus WingData's length, plus the header
        // length, so it tracks any change to WingData.
        ushort ushBodyLen = (ushort)(4 + WingData.GetMsgLen() + /*消息头总长度：*/MsgHead.GetMsgHeadLen());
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
        msgHead.Write(countDown);
        // The nested block is written after the countdown, and the reader below must match that.
        msgHead.Write(wingInfo);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref countDown);
        msgHead.Read(inByteArray, inLen, ref wingInfo);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
