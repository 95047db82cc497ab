/*
 * Request to set trace target info for one role, carrying a ulong roleUID and a 60-byte account
 * after web_user and sn_code.
 */
using UnityEngine;
public class WA_SetTraceTgtInfoReq : MsgBase
{
	public const ushort wCmd = 32876;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public ulong roleUID;  //角色UID
	public string account;  //账号或者登录平台UID

	public MsgHead msgHead = new MsgHead();
	public WA_SetTraceTgtInfoReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 60 + 25 + 8 + 60 = 153 bytes of body, plus the 20-byte overhead shared by every message
        // here.
        return 173;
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
		// Unlike WA_AddManualOrderReq, roleUID comes before account here, so the reads below must
		// keep the UID first.
		msgHead.Write(roleUID);
		msgHead.Write(60, account);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, ref roleUID);
		msgHead.Read(inByteArray, inLen, 60, ref account);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
