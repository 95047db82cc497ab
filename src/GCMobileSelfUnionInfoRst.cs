/*
 * Handles command 1004 over TCP with four body parts in order: a result code, a
 * MobileUnionDetailInfo, a MobileUnionMemberDetailInfo and a 4-byte bidManorId. The length is 4 +
 * both structures' GetMsgLen + 4 + 20. GetBytes writes the parts after the header, and
 * FromByteArray reads them back in the same sequence.
 */
using System;
using UnityEngine;


public class GCMobileSelfUnionInfoRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1004;

	//--------------------------------
	// wCmd = 1004 ,0x03ec
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(4 //selfUnionQryRst
	                                                   + MobileUnionDetailInfo.GetMsgLen() 
	                                                   + MobileUnionMemberDetailInfo.GetMsgLen() 
	                                                   + 4 //bidManorId
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 回应查询结果
	//--------------------------------
	public int selfUnionQryRst;
	
	// 玩家帮会信息
	//--------------------------------
	public MobileUnionDetailInfo selfUnionInfo = new MobileUnionDetailInfo();
	
	// 玩家在帮会中的成员属性
	//--------------------------------
	public MobileUnionMemberDetailInfo selfMemberInfo = new MobileUnionMemberDetailInfo();
	
	// 玩家帮会对应的竞投上的Manor
	//--------------------------------
	public UInt32 bidManorId;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileSelfUnionInfoRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( selfUnionQryRst ); 
		// Both structures are sized by their own GetMsgLen. A change to either one's fields must
		// be reflected there, or the header length set by SetHead no longer matches.
		msgHead.Write( selfUnionInfo); 
		msgHead.Write( selfMemberInfo); 
		msgHead.Write( bidManorId); 
		
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref selfUnionQryRst); 
		// The two structures are passed by ref to Read, in the same order GetBytes wrote them.
		msgHead.Read(inByteArray, inLen, ref selfUnionInfo); 
		msgHead.Read(inByteArray, inLen, ref selfMemberInfo); 
		// bidManorId is read last, so its position in the buffer depends on the sizes of both
		// structures before it.
		msgHead.Read(inByteArray, inLen, ref bidManorId); 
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
