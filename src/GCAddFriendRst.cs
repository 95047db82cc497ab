/// <summary>
/// Carries command 1905 over TCP with a single int rstCode, so the fixed length is 24 (20 plus 4).
/// GetBytes writes rstCode after SetHead, and FromByteArray reads it back after HeadFromByte,
/// returning true in all cases.
/// </summary>
public class GCAddFriendRst : MsgBase
{

    public const ushort wCmd = 1905;

    public const bool isTCP = true;

    public int rstCode;

	public MsgHead msgHead = new MsgHead();

    public GCAddFriendRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 24;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(rstCode);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref rstCode);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
