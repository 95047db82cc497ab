/*
 * Reply under command 831 with an int result followed by a uint curPrice. 28 is 4 + 4 + 20, and
 * both fields must be read in the order they are written.
 */
using UnityEngine;
public class GCMobileResetBloodBottlePriceRes : MsgBase
{
	public const ushort wCmd = 831;
	public const bool isTCP = true;
	public int result;  //请求结果 (Length)(Num(2)) 0：成功，1: err1
	public uint curPrice;  //血瓶价格

	public MsgHead msgHead = new MsgHead();
	public GCMobileResetBloodBottlePriceRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        return 28;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(result);
		msgHead.Write(curPrice);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref result);
		// curPrice is read after result, and since both are four bytes wide, swapping these two
		// reads would silently exchange the values.
		msgHead.Read(inByteArray, inLen, ref curPrice);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
