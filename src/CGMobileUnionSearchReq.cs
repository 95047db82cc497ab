/*
 * Sends command 1008 over TCP as a fixed 24-byte message whose only body field is the union ID to
 * look up. GetBytes sets the header and then writes unionID, and FromByteArray reads them back in
 * that order.
 */
using System;
using UnityEngine;


public class CGMobileUnionSearchReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1008;

	//--------------------------------
	// wCmd = 1008 ,0x03f0
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 24;}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	// 待查询的帮会ID
	//--------------------------------
	public UInt32 unionID;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileUnionSearchReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		// 24 is unionID's 4 bytes plus the 20 every length here adds.
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( unionID ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// arrOffset goes only to the header read. unionID is then read in the same position
		// GetBytes wrote it.
		msgHead.Read(inByteArray, inLen, ref unionID); 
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
