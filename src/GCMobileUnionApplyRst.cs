/*
 * Handles command 1007 over TCP. The body is a 4-byte result code followed by a
 * MobileUnionSimpleInfo, giving a length of 4 + MobileUnionSimpleInfo.GetMsgLen() + 20. GetBytes
 * writes the code and then the structure, and FromByteArray reads them in that order.
 */
using System;
using UnityEngine;

public class GCMobileUnionApplyRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1007;

	//--------------------------------
	// wCmd = 1007 ,0x03ef
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(4 //unionApplyRst						
	                                                   + MobileUnionSimpleInfo.GetMsgLen() 
	           											+ 20);}
	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 回应的结果
	//--------------------------------
	public int unionApplyRst;
	
	// 回应的公会信息
	//--------------------------------
	public MobileUnionSimpleInfo unionToApply = new MobileUnionSimpleInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionApplyRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// The result precedes the structure, so unionToApply starts 4 bytes into the body, unlike
		// in CGMobileUnionApplyReq where it is the whole body.
		msgHead.Write( unionApplyRst ); 
		msgHead.Write( unionToApply ); 
		
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionApplyRst); 
		// unionToApply is passed by ref to Read after the result code.
		msgHead.Read(inByteArray, inLen, ref unionToApply); 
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
