/*
 * Handles command 1009 over TCP. The body is a result code, a member count, a
 * MobileUnionSimpleInfo and an owner name in a fixed 26-byte slot. The length is 8 + the
 * structure's GetMsgLen + 26 + 20. GetBytes writes the parts in that order, and FromByteArray
 * reads them back the same way.
 */
using System;
using UnityEngine;


public class GCMobileUnionSearchRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1009;

	//--------------------------------
	// wCmd = 1009 ,0x03f1
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(8 //unionSearchRst+memberNum
	                                                   + MobileUnionSimpleInfo.GetMsgLen()
	                                                   + 26 // owner name
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 回应的结果
	//--------------------------------
	public int unionSearchRst;
	
	
	// 帮会成员数
	//--------------------------------
	public UInt32 memberNum;
	
	// 帮会简单信息
	//--------------------------------
	public MobileUnionSimpleInfo unionSearched = new MobileUnionSimpleInfo();
	
	// 帮会主的名字
	//--------------------------------
	public string unionOwnerName;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionSearchRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// The result and memberNum make up the fixed 8 in GetMsgLen, and both precede the
		// variable-size structure.
		msgHead.Write( unionSearchRst ); 
		msgHead.Write( memberNum ); 
		msgHead.Write( unionSearched ); 
		// 26 must match the 26 in GetMsgLen and in the Read below.
		msgHead.Write( 26, unionOwnerName ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionSearchRst); 
		msgHead.Read(inByteArray, inLen, ref memberNum); 
		msgHead.Read(inByteArray, inLen, ref unionSearched); 
		// The name is read last, so its position depends on MobileUnionSimpleInfo's size.
		msgHead.Read(inByteArray, inLen, 26, ref unionOwnerName); 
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
