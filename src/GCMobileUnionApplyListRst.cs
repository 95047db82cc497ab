/*
 * Handles command 1013 over TCP. The body carries a result code, a start index, a count of valid
 * entries and exactly nine MobileUnionApplyInfo slots. The length is 12 + 9 ×
 * MobileUnionApplyInfo.GetMsgLen() + 20. The constructor fills every slot, GetBytes writes the
 * three 4-byte fields before the array, and FromByteArray reads in that same order.
 */
using System;
using UnityEngine;

public class GCMobileUnionApplyListRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1013;

	//--------------------------------
	// wCmd = 1013 ,0x03f5
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(12//list get rst
	                                                   + ( 9 * MobileUnionApplyInfo.GetMsgLen())
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 获取帮会列表成功结果
	//--------------------------------
	public int applyListGetRst;
	
	// 帮会列表
	//--------------------------------
	public  MobileUnionApplyInfo[] applyList = new MobileUnionApplyInfo[9];
	
	// 当前返回的列表开始skip的index
	//--------------------------------
	public UInt32 startIndex;
	
	// 获取确实获取回来数据的几个结构。有几个数据是有效的
	//--------------------------------
	public UInt32 validEleNum;
	
	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionApplyListRst()
	{
		// The loop bound, the array size and the factor 9 in GetMsgLen must all agree. After this
		// loop, no slot is null when the array is written or read.
		for(int i=0; i < 9; i++)
		{
			applyList[i] = new MobileUnionApplyInfo();
		}
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( applyListGetRst ); 
		msgHead.Write( startIndex ); 
		msgHead.Write( validEleNum ); 
		// The array is written last even though it is declared before startIndex and validEleNum.
		// The wire order follows these calls, not the field declarations.
		msgHead.Write( applyList ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref applyListGetRst); 
		msgHead.Read(inByteArray, inLen, ref startIndex); 
		msgHead.Read(inByteArray, inLen, ref validEleNum); 
		// The array is read after the three numeric fields, mirroring GetBytes.
		msgHead.Read(inByteArray, inLen, ref applyList); 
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
