/*
 * Sends a single bool, other, as its whole body under command 830. The 21-byte length is that one
 * byte plus the 20 bytes every message here adds.
 */
using UnityEngine;
public class CGMobileResetBloodBottlePriceReq : MsgBase
{
	public const ushort wCmd = 830;
	public const bool isTCP = true;
	/// <summary>
	/// The only payload, and nothing else in this message is read or written.
	/// </summary>
	public bool other;

	public MsgHead msgHead = new MsgHead();
	public CGMobileResetBloodBottlePriceReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        return 21;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(other);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref other);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
