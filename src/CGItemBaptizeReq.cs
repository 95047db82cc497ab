/*
 * Request and reply for command numbers 1327 and 1328. The request sends a region, a slot, two
 * cost values and five lock flags; the reply returns a result code, the region and slot, and a
 * full item record. Each class owns a MsgHead that both builds the outgoing buffer and walks the
 * incoming one, so field order in GetBytes and FromByteArray must match.
 */
using UnityEngine;
using System;

public class CGItemBaptizeReq : MsgBase
{
	public const UInt16 wCmd = 1327;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public uint										stiveCost;//体力消耗
	public uint										crystalCost;//魔晶消耗
	public MsgHead 									msgHead = new MsgHead();//消息头
	/// <summary>
	/// Fixed at five entries; GetMsgLen counts one byte per flag, so resizing the array changes the
	/// wire length.
	/// </summary>
	public bool[] lockInfo = new bool[5];				// 属性锁定标志

	public CGItemBaptizeReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 38 = 20 + region 4 + slot 1 + two uint costs of 4 each + 5 lock flags.
		return 38;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(stiveCost);
		msgHead.Write(crystalCost);
		msgHead.Write(lockInfo);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref stiveCost);
		msgHead.Read(inByteArray, inLen, ref crystalCost);
		msgHead.Read(inByteArray, inLen, ref lockInfo);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemBaptizeRst : MsgBase
{
	public const UInt16 wCmd = 1328;
	public const bool isTCP = true;

	public int										itemRst;
	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();//消息头
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();	//装备信息

	public GCItemBaptizeRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 9 covers itemRst, region and slot (4 + 4 + 1); the item size comes from ItemInMsg_CSharp
		// on each call, and 20 is added as in the fixed lengths.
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
