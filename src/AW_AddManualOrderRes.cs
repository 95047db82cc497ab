/*
 * Reply to a manual-order add, holding the 60-byte web_user, the 25-byte sn_code and an int
 * result. FromByteArray reads them back in exactly the order GetBytes writes them.
 */
using UnityEngine;
public class AW_AddManualOrderRes : MsgBase
{
	public const ushort wCmd = 32870;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public int response_code;

	public MsgHead msgHead = new MsgHead();
	public AW_AddManualOrderRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 60 + 25 + 4 for the int gives an 89-byte body, and the other 20 is the overhead every
        // message here adds.
        return 109;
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
		msgHead.Write(response_code);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref response_code);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
