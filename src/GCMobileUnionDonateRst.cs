/*
 * Handles command 1017 over TCP. The body is a result code, a union ID and a
 * MobileUnionMemberDetailInfo. The length is 8 for the two 4-byte fields plus the structure's
 * GetMsgLen plus 20. GetBytes writes them in that order after the header, and FromByteArray reads
 * them back the same way.
 */
using System;
using UnityEngine;


public class GCMobileUnionDonateRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1017;

	//--------------------------------
	// wCmd = 1017 ,0x03f9
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(8 //unionOpRst+unionId
	           			+ MobileUnionMemberDetailInfo.GetMsgLen()
	           			+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 操作结果
	//--------------------------------
	public int unionOpRst;
	
	// 相关工会ID
	//--------------------------------
	public UInt32 unionID;

	// 上方修缮玩家的详细信息（包括帮贡等属性）
	//--------------------------------
	public MobileUnionMemberDetailInfo selfMemberInfo = new MobileUnionMemberDetailInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionDonateRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// The result and the union ID make up the fixed 8 bytes in GetMsgLen. They come before the
		// structure, whose size is the only variable term.
		msgHead.Write( unionOpRst ); 
		msgHead.Write( unionID ); 
		msgHead.Write( selfMemberInfo ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionOpRst); 
		msgHead.Read(inByteArray, inLen, ref unionID); 
		// selfMemberInfo is passed by ref to Read last, 8 bytes into the body.
		msgHead.Read(inByteArray, inLen, ref selfMemberInfo); 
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
