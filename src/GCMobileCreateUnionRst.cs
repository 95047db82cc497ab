/*
 * Handles command 1002 over TCP. The body is a 4-byte result code followed by the same
 * MobileUnionCreateInfo that command 1001 carries, giving a length of 4 +
 * MobileUnionCreateInfo.GetMsgLen() + 20. GetBytes writes the code and then the structure after
 * the header, and FromByteArray reads them in that order.
 */
using System;
using UnityEngine;



public class GCMobileCreateUnionRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1002;

	//--------------------------------
	// wCmd = 1002 ,0x03ea
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(4 //unionCreateRst
	                                                   + MobileUnionCreateInfo.GetMsgLen() 
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 申请的结果
	//--------------------------------
	public int unionCreateRst;
	
	// 申请的公会信息
	//--------------------------------
	public MobileUnionCreateInfo unionCreateInfo = new MobileUnionCreateInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileCreateUnionRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// The result goes first, so the structure begins 4 bytes later in the body than it does in
		// CGMobileCreateUnionReq.
		msgHead.Write( unionCreateRst ); 
		msgHead.Write( unionCreateInfo ); 
		
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionCreateRst); 
		// unionCreateInfo is passed by ref to Read after the result code, matching the write
		// order.
		msgHead.Read(inByteArray, inLen, ref unionCreateInfo); 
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
