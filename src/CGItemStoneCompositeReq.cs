/*
 * A single request, command number 1339, carrying a region, a slot, a further slot byte and a
 * batch flag; no reply class is declared alongside it. Its layout follows the other requests:
 * header from GetMsgLen and wCmd, then the four fields in order.
 */
using UnityEngine;
using System;

// 合成, 执行类型  1:  单次(1种宝石合成)   2： 批量（1种宝石合成，直到最大数）
public class CGItemStoneCompositeReq : MsgBase
{
	public const UInt16 wCmd = 1339;
	public const bool isTCP = true;

	public int										region;		// 装备容器
	public byte										slot;		// 装备位置
	public byte										newHighLevelStoneslot;		// 新的更高级的宝石id
	public bool										batchFlag;		// 是否采用批量制造方式
	public MsgHead 									msgHead = new MsgHead();

	public CGItemStoneCompositeReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 27 = 20 + region 4 + two slot bytes + batchFlag 1.
		return 27;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(region); 
		msgHead.Write(slot); 
		msgHead.Write(newHighLevelStoneslot); 
		msgHead.Write(batchFlag);  

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref region);
		msgHead.Read(inByteArray, inLen, ref slot);
		msgHead.Read(inByteArray, inLen, ref newHighLevelStoneslot);
		msgHead.Read(inByteArray, inLen, ref batchFlag);
		
		return true;
	}

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
