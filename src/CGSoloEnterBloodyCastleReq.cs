/// <summary>
/// Sends command 1884 over TCP with the single bool unused as its body, so its length is 21 (20
/// plus 1). GetBytes writes into the head's buffer after SetHead and returns that innerBuf.
/// </summary>
public class CGSoloEnterBloodyCastleReq : MsgBase
{

    public const ushort wCmd = 1884;

    public const bool isTCP = true;

    public bool unused;

	public MsgHead msgHead = new MsgHead();

    public CGSoloEnterBloodyCastleReq()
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
