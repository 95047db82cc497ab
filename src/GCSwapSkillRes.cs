/*
 * Handles command 684 over TCP as a fixed 41-byte message describing a skill swap. It carries
 * source and target skill IDs and positions, a result and a one-byte skill page. GetBytes writes
 * these six fields after the header, and FromByteArray reads them in the same order.
 */
using System;
using UnityEngine;
public class GCSwapSkillRes : MsgBase
{
	//--------------------------------
	// 封包ID
	//--------------------------------
	public const UInt16 wCmd = 684;

	//--------------------------------
	// wCmd = 684 ,0x02ac
	//--------------------------------
	public override UInt16 GetMsgLen(){ return 41;}

	// 是否TCP消息
	//--------------------------------
	public const bool isTCP = true;
	public override bool IsTcp(){ return isTCP; }

    // 开始技能ID
	//--------------------------------
    public UInt32 skillID_from;
    public UInt32 position_from;
	public UInt32 skillID_to;
	public UInt32 position_to;

	// 操作结果
	//--------------------------------
	public Int32 result;
	/// <summary>
	/// skillPage is the only single-byte field. Four UInt32 fields plus the Int32 result plus this
	/// byte plus 20 give 16 + 4 + 1 + 20 = 41 in GetMsgLen.
	/// </summary>
	public byte skillPage;

	// 消息头字段
	//--------------------------------
	public MsgHead msgHead = new MsgHead();

	//--------------------------------
	// 构造包
	//--------------------------------
	public GCSwapSkillRes()
	{
		msgHead.IncKeyMsgSeq(); 
	}
	
	//--------------------------------
	// 序列化入buf
	//--------------------------------
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd );
		// The order from, then to, then result, then page must match FromByteArray, which assigns
		// bytes to fields by position only.
		msgHead.Write( skillID_from ); 
		msgHead.Write( position_from ); 
		msgHead.Write( skillID_to ); 
		msgHead.Write( position_to ); 
		msgHead.Write( result ); 
		msgHead.Write( skillPage ); 
		return msgHead.innerBuf;
	}

	//--------------------------------
	// 从buf反序列化
	//--------------------------------
	public override bool FromByteArray(byte []inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref skillID_from);
        msgHead.Read(inByteArray, inLen, ref position_from);
        msgHead.Read(inByteArray, inLen, ref skillID_to);
        msgHead.Read(inByteArray, inLen, ref position_to);
		msgHead.Read(inByteArray, inLen, ref result);
        // skillPage is read last as one byte, just as GetBytes wrote it.
        msgHead.Read(inByteArray, inLen, ref skillPage);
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
