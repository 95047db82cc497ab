/*
 * Handles command 1019 over TCP. The body is a result code, a union ID and a MobileUnionShopInfo,
 * giving a length of 8 + MobileUnionShopInfo.GetMsgLen() + 20. GetBytes writes the two 4-byte
 * fields before the structure, and FromByteArray reads them in the same order.
 */
using System;
using UnityEngine;


public class GCMobileUnionShopInfoRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1019;

	//--------------------------------
	// wCmd = 1019 ,0x03fb
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(8 //shopQryRst+unionID
	                    + MobileUnionShopInfo.GetMsgLen()
	           			+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 操作结果
	//--------------------------------
	public int shopQryRst;
	
	// 相关工会ID
	//--------------------------------
	public UInt32 unionID;

	// 商店信息
	//--------------------------------
	public MobileUnionShopInfo unionShopInfo = new MobileUnionShopInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionShopInfoRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// shopQryRst and unionID are the fixed 8 bytes in GetMsgLen. The shop structure, whose
		// size is the only variable term, follows them.
		msgHead.Write( shopQryRst ); 
		msgHead.Write( unionID ); 
		msgHead.Write( unionShopInfo ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref shopQryRst); 
		msgHead.Read(inByteArray, inLen, ref unionID); 
		// unionShopInfo is passed by ref to Read last, 8 bytes into the body.
		msgHead.Read(inByteArray, inLen, ref unionShopInfo); 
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
