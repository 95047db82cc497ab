/*
 * Message whose whole body is one uint, reserved_data, under command 907, and 24 is its 4 bytes
 * plus the 20-byte overhead shared by every message here.
 */
using UnityEngine;
public class GCMobileAcquireActiveCode : MsgBase
{
	public const ushort wCmd = 907;
	public const bool isTCP = true;
	/// <summary>
	/// Carried in both directions unchanged, since nothing in this class gives it a meaning or
	/// checks its value.
	/// </summary>
	public uint reserved_data;

	public MsgHead msgHead = new MsgHead();
	public GCMobileAcquireActiveCode()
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
		msgHead.Write(reserved_data);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref reserved_data);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
