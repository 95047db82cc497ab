/// <summary>
/// Challenge request naming the target's role id and role type.
/// </summary>
public class CGMobileQualifyingChallengeReq : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1734;
    public const bool isTCP = true;
    public ulong targetRoleId;
    public int targtRoleType;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public CGMobileQualifyingChallengeReq()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + ulong 8 + int 4 = 32.
        ushort ushBodyLen = 32;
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
        // The 8-byte id goes first. Swapping the order would shift the int that follows it.
        msgHead.Write(targetRoleId);
        msgHead.Write(targtRoleType);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref targetRoleId);
        msgHead.Read(inByteArray, inLen, ref targtRoleType);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
