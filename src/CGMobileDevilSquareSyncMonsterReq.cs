/// <summary>
/// Frames command 1882 as a TCP message of 21 bytes whose only body field is the bool unused (20
/// plus 1). The constructor calls IncKeyMsgSeq, PrepareForResend calls PrepareResendSeqID, and
/// FromByteArray always returns true.
/// </summary>
public class CGMobileDevilSquareSyncMonsterReq : MsgBase
{

    public const ushort wCmd = 1882;

    public const bool isTCP = true;

    public bool unused;

	public MsgHead msgHead = new MsgHead();

    public CGMobileDevilSquareSyncMonsterReq()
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
