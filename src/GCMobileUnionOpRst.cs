/*
 * Handles command 1015 over TCP. The body is four 4-byte fields (result, operation type, union ID,
 * apply condition), a MobileUnionMemberSimpleInfo, an apply request ID and a text in a fixed
 * 91-byte slot. The length is 16 + the structure's GetMsgLen + 4 + 91 + 20. GetBytes and
 * FromByteArray walk these parts in the same order, with the text last.
 */
using System;
using UnityEngine;


public class GCMobileUnionOpRst : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1015;

	//--------------------------------
	// wCmd = 1015 ,0x03f7
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(16//op rst+type+union+cond
	                                                   + MobileUnionMemberSimpleInfo.GetMsgLen()
	                                                   + 4 //applyRequestID
	                                                   + 91// desc;
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 操作结果
	//--------------------------------
	public int unionOpRst;
	
	// 操作类型
	//--------------------------------
	public int unionOpType;
	
	// 相关工会ID
	//--------------------------------
	public UInt32 unionID;
	
	// 申请条件
	//--------------------------------
	public int unionApplyCond;
	
	// 目标角色的简要信息
	//--------------------------------
	public MobileUnionMemberSimpleInfo tgtRoleInfo = new MobileUnionMemberSimpleInfo();
	
	//申请帮会的玩家的申请消息ID
	//--------------------------------
	public UInt32 applyRequestID;
	
	// 相关操作的消息内容
	//--------------------------------
	public string unionDesc;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCMobileUnionOpRst()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( unionOpRst ); 
		msgHead.Write( unionOpType ); 
		msgHead.Write( unionID ); 
		msgHead.Write( unionApplyCond ); 
		// The structure takes the place of the 8-byte target role ID that CGMobileUnionOpReq
		// sends, so the two bodies differ in layout from this point on.
		msgHead.Write( tgtRoleInfo ); 
		msgHead.Write( applyRequestID );
		// The width 91 must match the 91 in GetMsgLen and in the Read below, or the header length
		// and the body fall out of step.
		msgHead.Write( 91, unionDesc ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionOpRst); 
		msgHead.Read(inByteArray, inLen, ref unionOpType); 
		msgHead.Read(inByteArray, inLen, ref unionID); 
		msgHead.Read(inByteArray, inLen, ref unionApplyCond); 
		msgHead.Read(inByteArray, inLen, ref tgtRoleInfo); 
		msgHead.Read(inByteArray, inLen, ref applyRequestID); 
		// The text is read last from its 91-byte slot.
		msgHead.Read(inByteArray, inLen, 91, ref unionDesc); 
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
