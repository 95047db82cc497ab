/// <summary>
/// Request to level up the wing, sending a first-step flag and the wing soul amount to spend.
/// </summary>
public class CGMobileWingLevelUpReq : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1717;
    public const bool isTCP = true;
    public bool isFirstStep;
    public uint costWingSoulNum;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public CGMobileWingLevelUpReq()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20-byte header, plus 1 for the bool, plus 4 for the uint, gives 25.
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
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The field order here is the wire layout that the server expects. The bool goes first,
        // then the uint.
        msgHead.Write(isFirstStep);
        msgHead.Write(costWingSoulNum);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref isFirstStep);
        // Must mirror the write order in GetBytes.
        msgHead.Read(inByteArray, inLen, ref costWingSoulNum);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
