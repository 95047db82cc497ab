/// <summary>
/// Serialises command 1908 with a single ulong targetId over TCP, so its length is 20 plus 8, or
/// 28. The constructor calls IncKeyMsgSeq on its own head, PrepareForResend calls
/// PrepareResendSeqID on it, and FromByteArray returns true whatever it reads.
/// </summary>
public class CGDelFriendReq : MsgBase
{

    public const ushort wCmd = 1908;

    public const bool isTCP = true;

    public ulong targetId;

	public MsgHead msgHead = new MsgHead();

    public CGDelFriendReq()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 28;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(targetId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref targetId);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
