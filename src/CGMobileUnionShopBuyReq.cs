/*
 * Sends command 1020 over TCP with a union ID followed by a MobileUnionShopItemInfo. Its length is
 * 4 + MobileUnionShopItemInfo.GetMsgLen() + 20. GetBytes sets the header and then writes the ID
 * and the item in that order, and FromByteArray reads them back the same way.
 */
using System;
using UnityEngine;


public class CGMobileUnionShopBuyReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1020;

	//--------------------------------
	// wCmd = 1020 ,0x03fc
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(4 //unionID
	                    	+ MobileUnionShopItemInfo.GetMsgLen()// buy item info
	           				+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 商店所属帮会ID
	//--------------------------------
	public UInt32 unionID;
	
	// 商店信息
	//--------------------------------
	public MobileUnionShopItemInfo unionBuyItemInfo = new MobileUnionShopItemInfo();

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public CGMobileUnionShopBuyReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// unionID's 4 bytes come before the item, matching the order of the terms in GetMsgLen.
		msgHead.Write( unionID ); 
		msgHead.Write( unionBuyItemInfo ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionID); 
		// The item is passed by ref to Read after unionID, so it starts 4 bytes into the body.
		msgHead.Read(inByteArray, inLen, ref unionBuyItemInfo); 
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
