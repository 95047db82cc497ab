/// <summary>
/// Uses the same 25-byte layout as the batch variant, an int errorCode then a byte recvAPNum (20 +
/// 4 + 1), but under command 1948. Both fields are written after SetHead and read back in the same
/// order after HeadFromByte.
/// </summary>
public class GCFriendRecvAPRst : MsgBase
{

    public const ushort wCmd = 1948;

    public const bool isTCP = true;

    public int errorCode;

    public byte recvAPNum;

	public MsgHead msgHead = new MsgHead();

    public GCFriendRecvAPRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 25;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(errorCode);
		msgHead.Write(recvAPNum);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref errorCode);
		msgHead.Read(inByteArray, inLen, ref recvAPNum);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
