/*
 * Request to add a carnival task: a fixed block of scalar and string fields followed by an array
 * of exactly three CarnivalReward entries. GetMsgLen sizes the message from
 * CarnivalReward.GetMsgLen, and GetBytes writes the scalars, then the whole array. FromByteArray
 * reads them back in the same sequence into the preallocated entries.
 */
using UnityEngine;
public class WA_AddCarnivalTaskReq : MsgBase
{
	public const ushort wCmd = 32865;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public ushort carnivalID;  //活动ID
	public byte carnivalTagID;  //标签ID
	public string carnivalTagName;  //标签名字
	public int carnivalType;  //活动与标签的关系,Table_Read/Carnival.txt
	public uint carnivalValue;  //额外参数
	public uint openStartTime;  //活动开始时间
	public uint openEndTime;  //活动结束时间
	public byte carnivalRewardSize;  //奖励物品列表 长度
	/// <summary>
	/// Always three slots, separate from carnivalRewardSize, and the length formula and the
	/// constructor both assume three.
	/// </summary>
	public CarnivalReward[] carnivalReward = new CarnivalReward[3];

	public MsgHead msgHead = new MsgHead();
	public WA_AddCarnivalTaskReq()
	{
		// Filling every slot here means no entry is null when GetBytes or FromByteArray hands the
		// array to msgHead.
		for(int inti=0; inti<3; inti++)
		{
			carnivalReward[inti] = new CarnivalReward();
		}
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 131 is the scalar body, 60 + 25 + 2 + 1 + 26 + 4 + 4 + 4 + 4 + 1. Each of the three
        // rewards adds CarnivalReward.GetMsgLen(), and the final 20 is the overhead every message
        // here adds.
        return (ushort)(131 + 3 * CarnivalReward.GetMsgLen() + 20);
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(60, web_user);
		msgHead.Write(25, sn_code);
		msgHead.Write(carnivalID);
		msgHead.Write(carnivalTagID);
		msgHead.Write(26, carnivalTagName);
		msgHead.Write(carnivalType);
		msgHead.Write(carnivalValue);
		msgHead.Write(openStartTime);
		msgHead.Write(openEndTime);
		msgHead.Write(carnivalRewardSize);
		msgHead.Write(carnivalReward);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref carnivalID);
		msgHead.Read(inByteArray, inLen, ref carnivalTagID);
		msgHead.Read(inByteArray, inLen, 26, ref carnivalTagName);
		msgHead.Read(inByteArray, inLen, ref carnivalType);
		msgHead.Read(inByteArray, inLen, ref carnivalValue);
		msgHead.Read(inByteArray, inLen, ref openStartTime);
		msgHead.Read(inByteArray, inLen, ref openEndTime);
		msgHead.Read(inByteArray, inLen, ref carnivalRewardSize);
		msgHead.Read(inByteArray, inLen, ref carnivalReward);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
