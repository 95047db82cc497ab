/// <summary>
/// Encodes command 1880 over TCP with a body of one bool named unused, giving a fixed length of 21
/// (20 plus 1 byte). SetHead runs before the Write, and FromByteArray reads that field back after
/// HeadFromByte in the same order.
/// </summary>
public class CGMobileDevilSquareForceGetRewardReq : MsgBase
{

    public const ushort wCmd = 1880;

    public const bool isTCP = true;

    public bool unused;

	public MsgHead msgHead = new MsgHead();

    public CGMobileDevilSquareForceGetRewardReq()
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
