/// <summary>
/// Wraps command 1944 over TCP with a single FriendRecvAPInfo body. The length is
/// FriendRecvAPInfo.GetMsgLen plus 20, so it tracks that type's size. FromByteArray reads into the
/// existing recvInfo by ref after HeadFromByte and returns true whatever it finds.
/// </summary>
public class GCGetFriendRecvAPInfoRst : MsgBase
{

    public const ushort wCmd = 1944;

    public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();
    public FriendRecvAPInfo recvInfo = new FriendRecvAPInfo();

    public GCGetFriendRecvAPInfoRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return (ushort)(FriendRecvAPInfo.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(recvInfo);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref recvInfo);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
