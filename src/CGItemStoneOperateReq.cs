/*
 * Request and reply for command numbers 1333 and 1334. The request packs eight fields of mixed
 * width, and per the field notes, which of them matter depends on opreateType; GetBytes writes
 * every field whatever the type, so the length stays fixed at 40. The reply returns a result code,
 * region, slot and the item record, with its length computed from ItemInMsg_CSharp.
 */
using UnityEngine;
using System;

// 宝石操作请求
public class CGItemStoneOperateReq : MsgBase
{
	public const UInt16 wCmd = 1333;
	public const bool isTCP = true;

	public int										region;		// 装备容器
	public byte										slot;		// 装备位置
	public int										opreateType;	// 操作类型
	public byte										holeIdx;	// 宝石洞下标
										 // or 宝石卷轴位置下标
	public uint										costGold;	// 产生的费用 if 操作类型 为镶嵌或者摘除  
	public uint										costItemNum;// 消耗道具数目
	public byte										stoneId;		// 宝石id if 操作类型 = 镶嵌 || 摘除 || 开孔
	public byte										detachedStoneSlot;	//if 操作类型 = 合成  ==detachedStoneSlot
	public MsgHead 									msgHead = new MsgHead();

	public CGItemStoneOperateReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 40 = 20 + region 4 + slot 1 + opreateType 4 + holeIdx 1 + costGold 4 + costItemNum 4 +
		// stoneId 1 + detachedStoneSlot 1.
		return 40;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		// opreateType goes out as a 4-byte int while holeIdx after it is one byte; this order must
		// match the reads in FromByteArray.
		msgHead.Write(opreateType);
		msgHead.Write(holeIdx);
		msgHead.Write(costGold);
		msgHead.Write(costItemNum);
		msgHead.Write(stoneId);
		msgHead.Write(detachedStoneSlot);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref opreateType);
		msgHead.Read(inByteArray, inLen, ref holeIdx);
		msgHead.Read(inByteArray, inLen, ref costGold);
		msgHead.Read(inByteArray, inLen, ref costItemNum);
		msgHead.Read(inByteArray, inLen, ref stoneId);
		msgHead.Read(inByteArray, inLen, ref detachedStoneSlot);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

// 宝石操作答复
public class GCItemStoneOperateRst : MsgBase
{
	public const UInt16 wCmd = 1334;
	public const bool isTCP = true;

	public int										itemRst;
	public int										region;		// 装备容器
	public byte										slot;		// 装备位置
	public MsgHead 									msgHead = new MsgHead();
	public ItemInMsg_CSharp							item = new ItemInMsg_CSharp();

	public GCItemStoneOperateRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 9 = itemRst 4 + region 4 + slot 1.
		return (UInt16)(9 + ItemInMsg_CSharp.GetMsgLen() + 20);
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(itemRst);
		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(item);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref itemRst);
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
