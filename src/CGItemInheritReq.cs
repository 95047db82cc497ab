/*
 * Request and reply for command numbers 1335 and 1336, involving two item positions: the request
 * names a source and a destination by region and slot, plus four slot indexes and a flag, and the
 * reply reports a result with the destination position and an item record. Fields are written and
 * read in the same order through the per-instance MsgHead, and IncKeyMsgSeq runs on that head once
 * when each object is built.
 */
using UnityEngine;
using System;

public class CGItemInheritReq : MsgBase
{
	public const UInt16 wCmd = 1335;
	public const bool isTCP = true;

	public int										sourceRegion;
	public byte										sourceSlot;
	public int										destRegion;
	public byte										destSlot;
	public MsgHead 									msgHead = new MsgHead();//消息头
	public byte[] detachStoneSlots = new byte[4];			//可选择的拆卸的宝石的槽位index,每个装备最多4个宝石
	public bool										onlyAttrValue;	//继承装备属性的数值（true）或是等级属性（false）

	public CGItemInheritReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 35 = 20 + sourceRegion 4 + sourceSlot 1 + destRegion 4 + destSlot 1 + 4 slot bytes +
		// onlyAttrValue 1.
		return 35;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(sourceRegion);
		msgHead.Write(sourceSlot);
		msgHead.Write(destRegion);
		msgHead.Write(destSlot);
		// The array is written whole between destSlot and the flag, and its length of four is part
		// of the 35-byte count.
		msgHead.Write(detachStoneSlots);
		msgHead.Write(onlyAttrValue);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref sourceRegion);
		msgHead.Read(inByteArray, inLen, ref sourceSlot);
		msgHead.Read(inByteArray, inLen, ref destRegion);
		msgHead.Read(inByteArray, inLen, ref destSlot);
		msgHead.Read(inByteArray, inLen, ref detachStoneSlots);
		msgHead.Read(inByteArray, inLen, ref onlyAttrValue);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemInheritRst : MsgBase
{
	public const UInt16 wCmd = 1336;
	public const bool isTCP = true;

	public int										itemRst;
	public int										destRegion;
	public byte										destSlot;
	public MsgHead 									msgHead = new MsgHead();//消息头
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();	//装备信息

	public GCItemInheritRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 9 = itemRst 4 + destRegion 4 + destSlot 1, followed by the item record and 20.
		return (UInt16)(9 + ItemInMsg_CSharp.GetMsgLen() + 20);
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(itemRst);
		msgHead.Write(destRegion);
		msgHead.Write(destSlot);
		msgHead.Write(item);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref itemRst);
		msgHead.Read(inByteArray, inLen, ref destRegion);
		msgHead.Read(inByteArray, inLen, ref destSlot);
		msgHead.Read(inByteArray, inLen, ref item);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
