/// <summary>
/// Blessing result: the buff id, the buff's remaining time and the pray count.
/// </summary>
public class GCMobileQualifyingPrayRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1727;
    public const bool isTCP = true;
    public int rst;
    public uint buffId;
    public uint buffLeftTime;
    public ushort prayCount;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingPrayRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + int 4 + uint 4 + uint 4 + ushort 2 = 34.
        ushort ushBodyLen = 34;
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
        msgHead.Write(buffId);
        msgHead.Write(buffLeftTime);
        msgHead.Write(prayCount);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref buffId);
        msgHead.Read(inByteArray, inLen, ref buffLeftTime);
        // The ushort is read last, matching the write order.
        msgHead.Read(inByteArray, inLen, ref prayCount);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
