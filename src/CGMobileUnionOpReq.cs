/*
 * Sends a union operation request as command 1014 over TCP. The body holds an operation type, a
 * union ID, an apply condition, an 8-byte target role ID, an apply request ID and a text in a
 * fixed 91-byte slot. The length adds up to 91 + 4 + 4 + 4 + 8 + 4 + 20 = 135. GetBytes writes the
 * numeric fields first and the text last, and FromByteArray reads them in that same order.
 */
using System;
using UnityEngine;


public class CGMobileUnionOpReq : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 1014;

	//--------------------------------
	// wCmd = 1014 ,0x03f6
	//--------------------------------
	public override UInt16 GetMsgLen(){ return (UInt16)(91 // desc
	                                                    + 4 + 4 + 4 + 8 + 4// unionOpType+unionID+unionApplyCond+tgtRoleUID+applyRequestID
	           											+ 20);}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }
	
	
	// 操作类型
	//--------------------------------
	public int unionOpType;
	
	// 相关工会ID
	//--------------------------------
	public UInt32 unionID;
	
	// 申请条件
	//--------------------------------
	public int unionApplyCond;
	
	// 目标角色ID
	//--------------------------------
	public UInt64 tgtRoleUID;
	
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
	public CGMobileUnionOpReq()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		msgHead.Write( unionOpType ); 
		msgHead.Write( unionID ); 
		msgHead.Write( unionApplyCond ); 
		// tgtRoleUID is the only 8-byte field, which is why GetMsgLen counts 8 among the 4-byte
		// terms.
		msgHead.Write( tgtRoleUID ); 
		msgHead.Write( applyRequestID );
		// The 91 here must equal the 91 in GetMsgLen and in the matching Read. Changing one
		// without the others puts the header length and the body out of step.
		msgHead.Write( 91, unionDesc ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, ref unionOpType); 
		msgHead.Read(inByteArray, inLen, ref unionID); 
		msgHead.Read(inByteArray, inLen, ref unionApplyCond); 
		msgHead.Read(inByteArray, inLen, ref tgtRoleUID); 
		msgHead.Read(inByteArray, inLen, ref applyRequestID); 
		// The text is read last from its 91-byte slot, after the five numeric fields, just as
		// GetBytes placed it.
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
