/*
 * Carries a MobileUnionCreateInfo over TCP as command 1001. Its length is that structure's own
 * GetMsgLen plus 20. GetBytes sets the header from that length before writing the structure, and
 * FromByteArray reads the header and then passes unionCreateInfo by ref to Read.
 */
using System;
using UnityEngine;



public class CGMobileCreateUnionReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1001;

	//--------------------------------
	// wCmd = 1001 ,0x03e9
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(MobileUnionCreateInfo.GetMsgLen() 
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	// 申请的公会信息
	//--------------------------------
	public MobileUnionCreateInfo unionCreateInfo = new MobileUnionCreateInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileCreateUnionReq()
	{
		// Each new instance calls IncKeyMsgSeq once. A resend of the same instance goes through
		// PrepareForResend instead.
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// The structure is the whole body, so its size enters the header length only through
		// MobileUnionCreateInfo.GetMsgLen(); that method must change whenever the structure's
		// fields change.
		msgHead.Write( unionCreateInfo ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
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
