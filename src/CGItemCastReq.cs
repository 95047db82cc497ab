/*
 * Request and reply for command numbers 1337 and 1338. The request carries only a region and slot;
 * the reply adds a result code, the item record, and a fixed array of four stone types after it.
 * Because the head reads without an explicit offset after HeadFromByte, detachedStoneType is only
 * parsed at the right place if the item record before it is read with the exact size it was
 * written with.
 */
using UnityEngine;
using System;

public class CGItemCastReq : MsgBase
{
	public const UInt16 wCmd = 1337;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();//消息头

	public CGItemCastReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 25 = 20 + region 4 + slot 1.
		return 25;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemCastRst : MsgBase
{
	public const UInt16 wCmd = 1338;
	public const bool isTCP = true;

	public int										itemRst;
	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();//消息头
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();	//装备信息
	/// <summary>
	/// Always four entries; GetMsgLen adds 8 for them at 2 bytes each.
	/// </summary>
	public ushort[] detachedStoneType = new ushort[4];		//可以拆卸下来的宝石的类型

	public GCItemCastRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// The three leading fields (4 + 4 + 1), the item record, four ushorts (8), then the 20
		// that every length here adds.
		return (UInt16)(9 + ItemInMsg_CSharp.GetMsgLen() + 8 + 20);
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(itemRst);
		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(item);
		msgHead.Write(detachedStoneType);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref itemRst);
		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref item);
		msgHead.Read(inByteArray, inLen, ref detachedStoneType);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
