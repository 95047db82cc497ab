/*
 * Builds and parses a fixed 24-byte TCP message with command 686 whose only body field is a result
 * int. GetBytes sets the header and then writes result, and FromByteArray reads them in the same
 * order.
 */
using System;
using UnityEngine;
public class GCCleanBagNewRes : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 686;
	
	//--------------------------------
	// wCmd = 686 ,0x02ae
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 24;}
	
	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	/// <summary>
	/// Its 4 bytes plus the 20 every length here adds give the 24 from GetMsgLen.
	/// </summary>
	public int result;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();
	
	//--------------------------------
	// 构造包
	//--------------------------------
	public GCCleanBagNewRes()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( result ); 
		return msgHead.innerBuf;
	}
	
	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// FromByteArray always returns true after this read.
		msgHead.Read(inByteArray, inLen, ref result); 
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
