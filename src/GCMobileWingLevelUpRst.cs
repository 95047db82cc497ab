/// <summary>
/// Result of a wing level-up: the code, the wing type, the soul spent, and the failure return and
/// count for the current level.
/// </summary>
public class GCMobileWingLevelUpRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1718;
    public const bool isTCP = true;
    public int rst;
    public ushort wingType;
    public uint costSoul;
    public ushort currentLevelFailReturnSoul;
    public byte currentLevelFailCount;

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileWingLevelUpRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 20 + int 4 + ushort 2 + uint 4 + ushort 2 + byte 1 = 33. Update this if any field type
        // changes.
        ushort ushBodyLen = 33;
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
        msgHead.Write(wingType);
        msgHead.Write(costSoul);
        msgHead.Write(currentLevelFailReturnSoul);
        // The single byte comes last, so no field after it depends on its alignment.
        msgHead.Write(currentLevelFailCount);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref wingType);
        msgHead.Read(inByteArray, inLen, ref costSoul);
        msgHead.Read(inByteArray, inLen, ref currentLevelFailReturnSoul);
        // Reads must keep the same sequence and types as the writes above.
        msgHead.Read(inByteArray, inLen, ref currentLevelFailCount);
		
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
