/*
 * Reply under command 909 holding only an int response_code. The 24-byte length is its 4 bytes
 * plus the 20-byte overhead shared by every message here.
 */
using UnityEngine;
public class GCMobileVerifyActiveCodeRst : MsgBase
{
	public const ushort wCmd = 909;
	public const bool isTCP = true;
	public int response_code;

	public MsgHead msgHead = new MsgHead();
	public GCMobileVerifyActiveCodeRst()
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
		msgHead.Write(response_code);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// response_code is taken as-is, since no value is checked here and FromByteArray reports
		// true whatever it holds.
		msgHead.Read(inByteArray, inLen, ref response_code);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
