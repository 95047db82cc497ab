/*
 * Request and reply for command numbers 1315 and 1316. The request sends a region and slot, two
 * one-byte counts and six UInt32 values; the reply returns a result code, region, slot and an item
 * record. Both classes follow the pattern of the other item messages: one MsgHead per instance,
 * header first, then fields in the same order for writing and reading, and FromByteArray returns
 * true once every field has been read.
 */
using UnityEngine;
using System;

public class CGItemUpReq : MsgBase
{
	public const UInt16 wCmd = 1315;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public byte										blessCost;	//神佑石消耗
	public byte										soulCost;	//铸魂石
	public UInt32									probAdd;	//增加成功率,万分比
	/// <summary>
	/// The five UInt32 values from here on are written in this order after probAdd, so GetMsgLen
	/// counts six UInt32 values in all.
	/// </summary>
	public UInt32									goldCostOfprobAdd;
	public UInt32									crystalCostOfprobAdd;
	public UInt32									goldCostOfLevelProtect;
	public UInt32									crystalCostOfLevelProtect;
	public UInt32									specialItemCostOfLevelProtect;
	public MsgHead 									msgHead = new MsgHead();

	public CGItemUpReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 51 = 20 + region 4 + slot 1 + two one-byte costs + six UInt32 of 4 each (24).
		return 51;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(blessCost);
		msgHead.Write(soulCost);
		msgHead.Write(probAdd);
		msgHead.Write(goldCostOfprobAdd);
		msgHead.Write(crystalCostOfprobAdd);
		msgHead.Write(goldCostOfLevelProtect);
		msgHead.Write(crystalCostOfLevelProtect);
		msgHead.Write(specialItemCostOfLevelProtect);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref blessCost);
		msgHead.Read(inByteArray, inLen, ref soulCost);
		msgHead.Read(inByteArray, inLen, ref probAdd);
		msgHead.Read(inByteArray, inLen, ref goldCostOfprobAdd);
		msgHead.Read(inByteArray, inLen, ref crystalCostOfprobAdd);
		msgHead.Read(inByteArray, inLen, ref goldCostOfLevelProtect);
		msgHead.Read(inByteArray, inLen, ref crystalCostOfLevelProtect);
		msgHead.Read(inByteArray, inLen, ref specialItemCostOfLevelProtect);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemUpRst : MsgBase
{
	public const UInt16 wCmd = 1316;
	public const bool isTCP = true;

	public int										itemUpRst;
	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();	//更新后装备信息

	public GCItemUpRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 9 = itemUpRst 4 + region 4 + slot 1.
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
