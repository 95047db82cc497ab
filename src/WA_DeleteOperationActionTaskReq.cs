/*
 * Request to delete an operation activity by its ushort activityID, packed after the 60-byte
 * web_user and 25-byte sn_code. AW_DeleteOperationActionTaskRes uses the next command number,
 * 32863.
 */
using UnityEngine;
public class WA_DeleteOperationActionTaskReq : MsgBase
{
	public const ushort wCmd = 32862;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public ushort activityID;  //活动ID

	public MsgHead msgHead = new MsgHead();
	public WA_DeleteOperationActionTaskReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // Same 107 as the carnival delete request, since both bodies are 60 + 25 + 2 bytes plus
        // the 20-byte overhead.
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
		msgHead.Write(activityID);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref activityID);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
