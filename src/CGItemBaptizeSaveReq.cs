/*
 * Request and reply for command numbers 1329 and 1330: the request names an item by region and
 * slot with a save flag, and the reply returns the same region and slot with the item record.
 * Serialization in both directions goes through each instance's own MsgHead, writing and reading
 * fields in the order of the calls, so GetBytes, FromByteArray and GetMsgLen must change together.
 */
using UnityEngine;
using System;

public class CGItemBaptizeSaveReq : MsgBase
{
	public const UInt16 wCmd = 1329;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public bool										isSave;
	public MsgHead 									msgHead = new MsgHead();

	public CGItemBaptizeSaveReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 26 = 20 + region 4 + slot 1 + isSave 1.
		return 26;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(isSave);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref isSave);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCItemBaptizeSaveRst : MsgBase
{
	public const UInt16 wCmd = 1330;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();

	public GCItemBaptizeSaveRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 5 is region plus slot; this reply has no leading result int, so the count starts at 5
		// rather than the 9 used by replies that carry one.
		return (UInt16)(5 + ItemInMsg_CSharp.GetMsgLen() + 20);
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region);
		msgHead.Write(slot);
		msgHead.Write(item);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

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
