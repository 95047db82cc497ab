/*
 * Sends command 1003 over TCP as a fixed 24-byte message whose only body field is the 4-byte
 * testField. GetBytes sets the header and then writes the field, and FromByteArray reads the
 * header and the field in the same order.
 */
using System;
using UnityEngine;

public class CGMobileSelfUnionInfoReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1003;

	//--------------------------------
	// wCmd = 1003 ,0x03eb
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 24;}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	/// <summary>
	/// Its four bytes plus the 20 added in every length here give the 24 returned by GetMsgLen.
	/// </summary>
	public UInt32 testField;
	
	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();
	
	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileSelfUnionInfoReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( testField ); 
		return msgHead.innerBuf;
	}
	
	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		// arrOffset goes only to the header read. The field read takes no offset argument.
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref testField); 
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
