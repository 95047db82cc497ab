/// <summary>
/// Frames command 1949 over TCP with a one-byte bool body named unused, giving a fixed length of 21
/// (20 plus 1). SetHead must run before Write, because GetBytes returns the head's innerBuf once
/// the body is written.
/// </summary>
public class CGFriendBatchSendAPReq : MsgBase
{

    public const ushort wCmd = 1949;

    public const bool isTCP = true;

    public bool unused;

	public MsgHead msgHead = new MsgHead();

    public CGFriendBatchSendAPReq()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 21;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(unused);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
