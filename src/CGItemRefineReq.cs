/*
 * Request and reply for command numbers 1323 and 1324. The request sends a region, a slot and
 * three cost values; the reply returns a result code, region, slot and the item record. GetBytes
 * sets the header before writing any field and returns the head's innerBuf array directly rather
 * than a copy made here.
 */
using UnityEngine;
using System;

public class CGItemRefineReq : MsgBase
{
	public const UInt16 wCmd = 1323;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public uint										stiveCost;//体力消耗
	public uint										goldCost;//金币消耗
	public uint										crystalCost;//魔晶消耗
	public MsgHead 									msgHead = new MsgHead();//消息头

	public CGItemRefineReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 37 = 20 + region 4 + slot 1 + three uint costs of 4 each.
		return 37;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(stiveCost);
		msgHead.Write(goldCost);
		msgHead.Write(crystalCost);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref stiveCost);
		msgHead.Read(inByteArray, inLen, ref goldCost);
		msgHead.Read(inByteArray, inLen, ref crystalCost);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemRefineRst : MsgBase
{
	public const UInt16 wCmd = 1324;
	public const bool isTCP = true;

	public int										itemUpRst;
	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();//消息头
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();	//装备信息

	public GCItemRefineRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 9 = itemUpRst 4 + region 4 + slot 1, then the item record and 20.
		return (UInt16)(9 + ItemInMsg_CSharp.GetMsgLen() + 20);
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(itemUpRst);
		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(item);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref itemUpRst);
		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref item);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
