/*
 * Carries the result of a carnival-task add. GetBytes packs the fields by position and
 * FromByteArray unpacks them in the same order, so the two lists must stay in step.
 */
using UnityEngine;
public class AW_AddCarnivalTaskRes : MsgBase
{
	public const ushort wCmd = 32866;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public ushort carnivalID;  //活动ID
	public int response_code;

	public MsgHead msgHead = new MsgHead();
	public AW_AddCarnivalTaskRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 111 is a 91-byte body (60 + 25, 2 for the ushort, 4 for the int) plus the 20 bytes every
        // message here adds beyond its fields.
        return 111;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		// The header is set first with the fixed length and command, and the body writes follow in
		// declaration order.
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(60, web_user);
		msgHead.Write(25, sn_code);
		msgHead.Write(carnivalID);
		msgHead.Write(response_code);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref carnivalID);
		msgHead.Read(inByteArray, inLen, ref response_code);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
