/*
 * Sends free-text feedback in one 210-byte field, and the 230 length is those 210 bytes plus the
 * 20-byte overhead shared by every message here.
 */
using UnityEngine;
public class CGMobileSendFeedBackReq : MsgBase
{
	public const ushort wCmd = 904;
	public const bool isTCP = true;
	public string content;  //反馈

	public MsgHead msgHead = new MsgHead();
	public CGMobileSendFeedBackReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        return 230;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The content goes into a fixed 210-byte slot, so the message length stays 230 whatever
		// the text length.
		msgHead.Write(210, content);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 210, ref content);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
