/*
 * Builds and parses a fixed-length TCP message with command 685 that carries a 64-slot int array
 * and a bag type. GetBytes sets the header through msgHead before writing the array and then
 * bagType, and FromByteArray reads them back in the same order.
 */
using System;
using UnityEngine;
public class CGCleanBagNewReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 685;
	
	//--------------------------------
	// wCmd = 685 ,0x02ad
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 280;}
	
	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	/// <summary>
	/// The 64 slots are part of the fixed length in GetMsgLen: 64 four-byte ints plus bagType plus
	/// the 20 every length here adds gives 256 + 4 + 20 = 280.
	/// </summary>
	public int[] endPosition_Normal = new int[64];
	public int bagType;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();
	
	//--------------------------------
	// 构造包
	//--------------------------------
	public CGCleanBagNewReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( endPosition_Normal ); 
		msgHead.Write( bagType ); 
		return msgHead.innerBuf;
	}
	
	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// FromByteArray matches bytes to fields by position only, so these reads must keep the
		// write order used in GetBytes.
		msgHead.Read(inByteArray, inLen, ref endPosition_Normal); 
		msgHead.Read(inByteArray, inLen, ref bagType); 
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
