/// <summary>
/// Carries command 1947 over TCP with one ulong targetRoleUID, so its length is 28 (20 plus 8).
/// FromByteArray first parses the head from arrOffset, then reads the ulong, and returns true in
/// every case.
/// </summary>
public class CGFriendRecvAPReq : MsgBase
{

    public const ushort wCmd = 1947;

    public const bool isTCP = true;

    public ulong targetRoleUID;

	public MsgHead msgHead = new MsgHead();

    public CGFriendRecvAPReq()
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
		msgHead.Write(targetRoleUID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref targetRoleUID);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
