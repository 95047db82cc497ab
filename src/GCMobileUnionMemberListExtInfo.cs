/*
 * Handles command 1155 over TCP. The body is a start index, a valid-entry count and exactly ten
 * MobileUnionMemberSimpleInfoExt slots, with no result code ahead of them. The constructor fills
 * all ten slots, and GetBytes and FromByteArray handle the two 4-byte fields before the array.
 */
using System;
using UnityEngine;


public class GCMobileUnionMemberListExtInfo : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1155;

	//--------------------------------
	// wCmd = 1155 ,0x0483
	//--------------------------------

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	// 成员列表
	//--------------------------------
	public MobileUnionMemberSimpleInfoExt[]  unionMemberListExt = new MobileUnionMemberSimpleInfoExt[10];
	
	// 列表起始位置
	//--------------------------------
	public UInt32 startIndex;
	
	// 获取确实获取回来数据的几个结构。有几个数据是有效的
	//--------------------------------
	public UInt32 validEleNum;
	/// <summary>
	/// Sums 4 + 4 for startIndex and validEleNum, 10 × MobileUnionMemberSimpleInfoExt.GetMsgLen()
	/// for the array, and 20. The plus sign directly before 20 is unary, so 20 is added once.
	/// </summary>
	public override UInt16 GetMsgLen()
	{
		return (UInt16)(
						4 + 
						 4 + 
				(10 * MobileUnionMemberSimpleInfoExt.GetMsgLen()) +
				+ 20);
	}
	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();
	
	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionMemberListExtInfo()
	{
		// The bound 10 must equal the array size and the factor in GetMsgLen. The loop leaves no
		// null slot.
		for(int i=0; i < 10; i++)
		{
			unionMemberListExt[i] = new MobileUnionMemberSimpleInfoExt();
		}
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( startIndex ); 
		msgHead.Write( validEleNum ); 
		msgHead.Write( unionMemberListExt ); 
		return msgHead.innerBuf;
	}
	
	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// Unlike GCMobileUnionMemberList, this body begins directly with startIndex, so the two
		// layouts cannot share a reader.
		msgHead.Read(inByteArray, inLen, ref startIndex); 
		msgHead.Read(inByteArray, inLen, ref validEleNum); 
		msgHead.Read(inByteArray, inLen, ref unionMemberListExt); 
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
