/*
 * Request and reply for command numbers 1331 and 1332. The request sends a region, a slot, a
 * further slot byte and four slot indexes; the reply echoes region and slot and ends with a result
 * code. Neither class carries an item record, so both lengths are fixed constants.
 */
using UnityEngine;
using System;

public class CGItemDecomposeReq : MsgBase
{
	public const UInt16 wCmd = 1331;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public byte										stiveSlot;
	public MsgHead 									msgHead = new MsgHead();//消息头
	public byte[] detachStoneSlots = new byte[4];			//可选择的拆卸的宝石的槽位index,每个装备最多4个宝石

	public CGItemDecomposeReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 30 = 20 + region 4 + slot 1 + stiveSlot 1 + four slot bytes.
		return 30;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(stiveSlot);
		msgHead.Write(detachStoneSlots);
		
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref stiveSlot);
		msgHead.Read(inByteArray, inLen, ref detachStoneSlots);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemDecomposeRst : MsgBase
{
	public const UInt16 wCmd = 1332;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public int										rst;
	public MsgHead 									msgHead = new MsgHead();//消息头

	public GCItemDecomposeRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 29 = 20 + region 4 + slot 1 + rst 4; rst comes last here, unlike the replies that lead
		// with their result.
		return 29;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(rst);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref rst);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
