/*
 * Sends a 16-byte active_code under command 908, and 36 is those 16 bytes plus the 20-byte
 * overhead. GCMobileVerifyActiveCodeRst uses the next command number, 909.
 */
using UnityEngine;
public class CGMobileVerifyActiveCodeReq : MsgBase
{
	public const ushort wCmd = 908;
	public const bool isTCP = true;
	public string active_code;  //服务器反馈的激活码

	public MsgHead msgHead = new MsgHead();
	public CGMobileVerifyActiveCodeReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        return 36;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(16, active_code);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// The read width must stay 16 to match the write in GetBytes, or every later offset would
		// shift.
		msgHead.Read(inByteArray, inLen, 16, ref active_code);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
