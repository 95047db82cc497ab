/*
 * One message, command number 747, holding a single int count of ticks; its 24-byte length is 20
 * plus that int, written and read through its own MsgHead like the other messages.
 */
using UnityEngine;
using System;

//双倍奖励时间同步消息，由服务器定时同步，可选择在客户端进组队界面的时候强制刷新
public class GCMobilePvpDoublePrizeTimeInfo : MsgBase
{
	public const UInt16 wCmd = 747;
	public const bool isTCP = true;

	public int										leftDoublePrizeTicks;
	public MsgHead 									msgHead = new MsgHead();

	public GCMobilePvpDoublePrizeTimeInfo()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		return 24;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(leftDoublePrizeTicks);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref leftDoublePrizeTicks);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
