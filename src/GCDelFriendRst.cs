/// <summary>
/// Frames command 1909 over TCP with an int rstCode followed by a ulong targetId. The fixed length
/// 32 is 20 plus 4 plus 8, so changing either field's type means updating GetMsgLen as well as the
/// Write and Read calls.
/// </summary>
public class GCDelFriendRst : MsgBase
{

    public const ushort wCmd = 1909;

    public const bool isTCP = true;

    public int rstCode;

    public ulong targetId;

	public MsgHead msgHead = new MsgHead();

    public GCDelFriendRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 32;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(rstCode);
		msgHead.Write(targetId);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref rstCode);
		msgHead.Read(inByteArray, inLen, ref targetId);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
