/*
 * Sends a MobileUnionSimpleInfo over TCP as command 1006. GetBytes sets the header from GetMsgLen
 * and then writes that one structure, and FromByteArray reads the header and passes unionToApply
 * by ref to Read.
 */
using System;
using UnityEngine;


public class CGMobileUnionApplyReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1006;

	//--------------------------------
	// wCmd = 1006 ,0x03ee
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(MobileUnionSimpleInfo.GetMsgLen()
	                                                    + 20);}// 增加已读跳过字节

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	/// <summary>
	/// Its wire size comes from MobileUnionSimpleInfo.GetMsgLen(), the only term in this message's
	/// length besides the added 20. If the structure grows, that method must grow with it or the
	/// header length falls out of step.
	/// </summary>
	public MobileUnionSimpleInfo unionToApply = new MobileUnionSimpleInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileUnionApplyReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}


	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( unionToApply ); 
		
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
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
