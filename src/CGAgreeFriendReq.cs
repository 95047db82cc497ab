/// <summary>
/// Encodes and decodes command 1906 over TCP, writing targetId and then the isagree flag. The
/// length 29 is 20 plus 8 for the ulong and 1 for the bool. Adding a field means changing GetMsgLen
/// and keeping the Write and Read orders matched.
/// </summary>
public class CGAgreeFriendReq : MsgBase
{

    public const ushort wCmd = 1906;

    public const bool isTCP = true;

    public ulong targetId;

    public bool isagree;

	public MsgHead msgHead = new MsgHead();

    public CGAgreeFriendReq()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 29;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(targetId);
		msgHead.Write(isagree);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref targetId);
		msgHead.Read(inByteArray, inLen, ref isagree);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
