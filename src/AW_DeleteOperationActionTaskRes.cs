/*
 * Reply to an operation-activity delete, packed as two fixed-width strings, the ushort activityID
 * and an int result. GetBytes and FromByteArray walk the fields in the same sequence.
 */
using UnityEngine;
public class AW_DeleteOperationActionTaskRes : MsgBase
{
	public const ushort wCmd = 32863;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public ushort activityID;  //活动ID
	public int response_code;

	public MsgHead msgHead = new MsgHead();
	public AW_DeleteOperationActionTaskRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        return 111;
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
		msgHead.Write(response_code);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		// The header is parsed before any field and each Read is given inLen. The method returns
		// true whatever the reads found, so callers get no failure signal from it.
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref activityID);
		msgHead.Read(inByteArray, inLen, ref response_code);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
