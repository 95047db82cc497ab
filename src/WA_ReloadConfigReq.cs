/*
 * Request to reload a configuration table, naming it by the int reloadType and passing one uint
 * extra_Param after web_user and sn_code. The fields are positional, so the reads mirror the
 * writes.
 */
using UnityEngine;
public class WA_ReloadConfigReq : MsgBase
{
	public const ushort wCmd = 32873;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public int reloadType;  //配置表名(Define.ReloadConfigType)
	public uint extra_Param;  //reloadType是(ReloadGameConfig_SkillEffect)额外参数为skillid

	public MsgHead msgHead = new MsgHead();
	public WA_ReloadConfigReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 60 + 25 + 4 + 4 = 93 bytes of body, plus the 20-byte overhead shared by every message
        // here.
        return 113;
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
		msgHead.Write(reloadType);
		// extra_Param is written for every reloadType, so the message length never varies.
		msgHead.Write(extra_Param);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref reloadType);
		msgHead.Read(inByteArray, inLen, ref extra_Param);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
