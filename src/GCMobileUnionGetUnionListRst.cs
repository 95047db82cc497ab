/*
 * Handles command 1011 over TCP. The body is a result code, two flags marking the first and last
 * message of a list, a valid-entry count and exactly three MobileUnionSimpleInfo slots. The length
 * is 10 + 3 × MobileUnionSimpleInfo.GetMsgLen() + 20. The constructor fills all three slots, and
 * GetBytes and FromByteArray handle the fields in the same order.
 */
using System;
using UnityEngine;

public class GCMobileUnionGetUnionListRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1011;

	//--------------------------------
	// wCmd = 1011 ,0x03f3
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(10//list get rst
	                                                   + ( 3 * MobileUnionSimpleInfo.GetMsgLen())
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 获取帮会列表成功结果
	//--------------------------------
	public int unionListGetRst;
	
	// 帮会列表限制
	//--------------------------------
	public  MobileUnionSimpleInfo[] unionList = new MobileUnionSimpleInfo[3];
	
	// 当前包是否为列表开始
	//--------------------------------
	public bool isListStart;
	
	// 当前包是否为列表最后一个
	//--------------------------------
	public bool isListEnd;
	
	// 获取确实获取回来数据的几个结构。有几个数据是有效的
	//--------------------------------
	public UInt32 validEleNum;
	
	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionGetUnionListRst()
	{
		// The bound 3 must match the array size and the factor in GetMsgLen. After this loop, no
		// slot is null when the array is serialized.
		for(int i=0; i < 3; i++)
		{
			unionList[i] = new MobileUnionSimpleInfo();
		}
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		// The fixed 10 in GetMsgLen matches a 4-byte result, two 1-byte flags and a 4-byte count:
		// 4 + 1 + 1 + 4.
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( unionListGetRst ); 
		msgHead.Write( isListStart ); 
		msgHead.Write( isListEnd ); 
		msgHead.Write( validEleNum ); 
		// The array goes last, after validEleNum, even though it is declared before the flags.
		msgHead.Write( unionList ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionListGetRst); 
		msgHead.Read(inByteArray, inLen, ref isListStart); 
		msgHead.Read(inByteArray, inLen, ref isListEnd); 
		msgHead.Read(inByteArray, inLen, ref validEleNum); 
		// The list is read after the flags and the count, mirroring the write order.
		msgHead.Read(inByteArray, inLen, ref unionList); 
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
