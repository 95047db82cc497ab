/*
 * Carries one uint, lockLoginLeftTime, as its whole body under command 906. The 24-byte length is
 * 4 bytes of field plus the 20-byte overhead every message here adds.
 */
using UnityEngine;
public class GCMobileNoticeLockLogin : MsgBase
{
	public const ushort wCmd = 906;
	public const bool isTCP = true;
	public uint lockLoginLeftTime;  //封禁结束时间

	public MsgHead msgHead = new MsgHead();
	public GCMobileNoticeLockLogin()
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
		msgHead.Write(lockLoginLeftTime);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// Stored as a raw uint, with no conversion to a time value here.
		msgHead.Read(inByteArray, inLen, ref lockLoginLeftTime);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
