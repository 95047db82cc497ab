/*
 * Handles command 1005 over TCP. The body is a result code, a start index, a valid-entry count and
 * exactly ten MobileUnionMemberSimpleInfo slots. The constructor fills every slot before
 * IncKeyMsgSeq, GetBytes writes the three 4-byte fields before the array, and FromByteArray reads
 * them in the same order.
 */
using System;
using UnityEngine;


public class GCMobileUnionMemberList : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1005;

	//--------------------------------
	// wCmd = 1005 ,0x03ed
	//--------------------------------

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	// 列表获取结果
	//--------------------------------
	public int memberQryRst;
	
	
	// 成员列表
	//--------------------------------
	public MobileUnionMemberSimpleInfo[]  unionMemberList = new MobileUnionMemberSimpleInfo[10];
	
	// 列表起始位置
	//--------------------------------
	public UInt32 startIndex;
	
	// 获取确实获取回来数据的几个结构。有几个数据是有效的
	//--------------------------------
	public UInt32 validEleNum;
	/// <summary>
	/// Sums 4 + 4 + 4 for the three numeric fields, 10 × MobileUnionMemberSimpleInfo.GetMsgLen()
	/// for the array, and 20. The plus sign directly before 20 is unary, so 20 is added once.
	/// </summary>
	public override UInt16 GetMsgLen()
	{
		return (UInt16)(
						4 + 
						 4 + 
						 4 +
				(10 * MobileUnionMemberSimpleInfo.GetMsgLen()) +
				+ 20);
	}
	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();
	
	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionMemberList()
	{
		// The bound 10 must match the array size and the factor in GetMsgLen. The loop leaves no
		// null slot.
		for(int i=0; i < 10; i++)
		{
			unionMemberList[i] = new MobileUnionMemberSimpleInfo();
		}
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( memberQryRst ); 
		msgHead.Write( startIndex ); 
		msgHead.Write( validEleNum ); 
		// The array is written after startIndex and validEleNum, even though it is declared before
		// them.
		msgHead.Write( unionMemberList ); 
		return msgHead.innerBuf;
	}
	
	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref memberQryRst); 
		msgHead.Read(inByteArray, inLen, ref startIndex); 
		msgHead.Read(inByteArray, inLen, ref validEleNum); 
		// The array is read last, just as GetBytes wrote it.
		msgHead.Read(inByteArray, inLen, ref unionMemberList); 
		return true;
	}
	
	//--------------------------------
	// 预发送
	//--------------------------------
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
