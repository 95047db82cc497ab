/// <summary>
/// Carries command 1952 with an int errorCode then a byte recvAPNum. The length 25 is 20 plus 4
/// plus 1. FromByteArray reads the two fields in the order GetBytes writes them, and it returns
/// true whatever values arrive, so callers must check errorCode themselves.
/// </summary>
public class GCFriendBatchRecvAPRst : MsgBase
{

    public const ushort wCmd = 1952;

    public const bool isTCP = true;

    public int errorCode;

    public byte recvAPNum;

	public MsgHead msgHead = new MsgHead();

    public GCFriendBatchRecvAPRst()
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
