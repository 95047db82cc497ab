/// <summary>
/// Basic ranked-challenge info: the result code, the QualifyingData block and the role creation
/// time.
/// </summary>
public class GCMobileQualifyingBaseInfoRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1741;
    public const bool isTCP = true;
    public int rst;
    public uint createRoleTime;
    public QualifyingData QualifyingInfo = new QualifyingData();

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingBaseInfoRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // int 4 + QualifyingData + uint 4 + header.
        ushort ushBodyLen = (ushort)(4+QualifyingData.GetMsgLen()+4+ MsgHead.GetMsgHeadLen() );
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
        // The nested block comes before createRoleTime on the wire, which is not the declaration
        // order. Reads must follow this order.
        msgHead.Write(QualifyingInfo);
        msgHead.Write(createRoleTime);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref QualifyingInfo);
        msgHead.Read(inByteArray, inLen, ref createRoleTime);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
