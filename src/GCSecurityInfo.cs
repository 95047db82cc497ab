/*
 * Message under command 59 whose whole body is one int, eventType. The 24-byte length is those 4
 * bytes plus the 20-byte overhead every message here adds.
 */
using UnityEngine;
public class GCSecurityInfo : MsgBase
{
	public const ushort wCmd = 59;
	public const bool isTCP = true;
	public int eventType;

	public MsgHead msgHead = new MsgHead();
	public GCSecurityInfo()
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
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(eventType);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// eventType is stored unchecked, so any int the sender put there is accepted.
		msgHead.Read(inByteArray, inLen, ref eventType);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
