/*
 * Sends a donation as command 1016 over TCP in a fixed 36-byte message. The body is a union ID, a
 * donation type and two amounts. GetBytes writes these four 4-byte fields after the header, and
 * FromByteArray takes them back in the same order.
 */
using System;
using UnityEngine;

public class CGMobileUnionDonateReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1016;

	//--------------------------------
	// wCmd = 1016 ,0x03f8
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 36;}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 贡献目标帮会ID
	//--------------------------------
	public UInt32 unionID;
	
	// 贡献类型
	//--------------------------------
	public int unionDonateType;
	
	// 贡献金币数量
	//--------------------------------
	public UInt32 donateMoneyNum;

	// 贡献钻石数量
	//--------------------------------
	public UInt32 donateDiamondNum;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileUnionDonateReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		// 36 is four 4-byte fields plus the usual 20: 16 + 20 = 36.
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( unionID ); 
		// unionDonateType is a signed int placed between unsigned fields. Its place in this order
		// must match the read in FromByteArray, which assigns bytes to fields by position only.
		msgHead.Write( unionDonateType ); 
		msgHead.Write( donateMoneyNum ); 
		msgHead.Write( donateDiamondNum ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		// A reordering here without the same change in GetBytes would load the money amount into
		// the wrong field.
		msgHead.Read(inByteArray, inLen, ref unionID); 
		msgHead.Read(inByteArray, inLen, ref unionDonateType); 
		msgHead.Read(inByteArray, inLen, ref donateMoneyNum); 
		msgHead.Read(inByteArray, inLen, ref donateDiamondNum); 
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
