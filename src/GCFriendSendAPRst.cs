/// <summary>
/// Frames command 1946 as a 24-byte TCP message whose only body field is the int errorCode (20 plus
/// 4). FromByteArray hands arrOffset only to HeadFromByte and always reports success.
/// </summary>
public class GCFriendSendAPRst : MsgBase
{

    public const ushort wCmd = 1946;

    public const bool isTCP = true;

    public int errorCode;

	public MsgHead msgHead = new MsgHead();

    public GCFriendSendAPRst()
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
		msgHead.Write(errorCode);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref errorCode);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
