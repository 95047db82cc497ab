/*
 * Reply under command 905 whose body is a single bool result, and its 21-byte length is that byte
 * plus the 20-byte overhead.
 */
using UnityEngine;
public class GCMobileSendFeedBackRst : MsgBase
{
	public const ushort wCmd = 905;
	public const bool isTCP = true;
	public bool result;  //用户反馈是否成功

	public MsgHead msgHead = new MsgHead();
	public GCMobileSendFeedBackRst()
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
		msgHead.Write(result);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// Only the bool is read, so nothing past it in inByteArray is touched by this class.
		msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
