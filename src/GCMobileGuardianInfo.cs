/// <summary>
/// Guardian state push: the nested GuardianData block and a specialGuardians value.
/// </summary>
public class GCMobileGuardianInfo : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1725;
    public const bool isTCP = true;
    public uint specialGuardians;
    public GuardianData guardianInfo = new GuardianData();

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileGuardianInfo()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // GuardianData's length plus the 4-byte uint plus the header length. The sum does not
        // depend on the order the fields are written in.
        ushort ushBodyLen = (ushort)(GuardianData.GetMsgLen()+4+ MsgHead.GetMsgHeadLen() );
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
        // The nested block is written before specialGuardians, which is the reverse of the field
        // declaration order. Reads must use this wire order.
        msgHead.Write(guardianInfo);
        msgHead.Write(specialGuardians);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref guardianInfo);
        msgHead.Read(inByteArray, inLen, ref specialGuardians);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
