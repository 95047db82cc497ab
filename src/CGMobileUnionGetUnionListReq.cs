/*
 * Sends command 1010 over TCP as a fixed 24-byte message carrying only startIndex. GetBytes sets
 * the header and then writes the index, and FromByteArray reads the header and then the index.
 */
using System;
using UnityEngine;


public class CGMobileUnionGetUnionListReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1010;

	//--------------------------------
	// wCmd = 1010 ,0x03f2
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 24;}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 列表起始Index
	//--------------------------------
	public UInt32 startIndex;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileUnionGetUnionListReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		// 24 is the 4-byte startIndex plus the 20 every length here adds.
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( startIndex ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// arrOffset reaches only the header read. This field is read next, at the spot GetBytes
		// wrote it.
		msgHead.Read(inByteArray, inLen, ref startIndex); 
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
