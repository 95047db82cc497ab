/*
 * Request and reply for command numbers 1325 and 1326, laid out like the 1329 and 1330 pair: a
 * region, slot and save flag go out, and the region, slot and item record come back. FromByteArray
 * hands arrOffset only to HeadFromByte; the Read calls after it take no offset, so the head
 * carries the read position from field to field.
 */
using UnityEngine;
using System;

public class CGItemRefineSaveReq : MsgBase
{
	public const UInt16 wCmd = 1325;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public bool										isSave;
	public MsgHead 									msgHead = new MsgHead();

	public CGItemRefineSaveReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 26 = 20 + region 4 + slot 1 + isSave 1, the same layout as the 1329 request.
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

public class GCItemRefineSaveRst : MsgBase
{
	public const UInt16 wCmd = 1326;
	public const bool isTCP = true;

	public int										region;
	public byte										slot;
	public MsgHead 									msgHead = new MsgHead();
	public ItemInMsg_CSharp								item = new ItemInMsg_CSharp();

	public GCItemRefineSaveRst()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 5 is region plus slot, with no result field before them.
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
