/*
 * Notice under command 58 carrying a 64-byte kickReason string and an int errorCode, and 88 is 64
 * + 4 plus the 20-byte overhead every message here adds.
 */
using UnityEngine;
public class GCPlayerKicked : MsgBase
{
	public const ushort wCmd = 58;
	public const bool isTCP = true;
	public string kickReason;
	public int errorCode;

	public MsgHead msgHead = new MsgHead();
	public GCPlayerKicked()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        return 88;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		// The reason is written before the code and must be read in that same order, since both
		// reads are positional.
		msgHead.Write(64, kickReason);
		msgHead.Write(errorCode);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 64, ref kickReason);
		msgHead.Read(inByteArray, inLen, ref errorCode);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
