/*
 * Request to delete a carnival task by its ushort ID, written after the 60-byte web_user and
 * 25-byte sn_code. AW_DeleteCarnivalTaskRes uses the next command number, 32868.
 */
using UnityEngine;
public class WA_DeleteCarnivalTaskReq : MsgBase
{
	public const ushort wCmd = 32867;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public ushort carnivalID;  //活动ID

	public MsgHead msgHead = new MsgHead();
	public WA_DeleteCarnivalTaskReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 60 + 25 + 2 = 87 bytes of body, plus the 20-byte overhead every message here adds.
        return 107;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(60, web_user);
		msgHead.Write(25, sn_code);
		msgHead.Write(carnivalID);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref carnivalID);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
