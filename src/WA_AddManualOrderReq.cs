/*
 * Request to add a manual order. It carries web_user, sn_code, a 60-byte account, a ulong roleUID,
 * a uint cardID and an int platform, sent in that order under a fixed 181-byte length.
 */
using UnityEngine;
public class WA_AddManualOrderReq : MsgBase
{
	public const ushort wCmd = 32869;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public string account;  //账号，支持openID
	public ulong roleUID;  //角色UID
	public uint cardID;  //充值面额ID
	public int platform;  //平台类型

	public MsgHead msgHead = new MsgHead();
	public WA_AddManualOrderReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 60 + 25 + 60 + 8 + 4 + 4 = 161 bytes of body, plus the 20-byte overhead shared by every
        // message here, gives 181.
        return 181;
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
		msgHead.Write(60, account);
		msgHead.Write(roleUID);
		msgHead.Write(cardID);
		// platform is the last field written and must stay the last one read, because every read
		// is positional.
		msgHead.Write(platform);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, 60, ref account);
		msgHead.Read(inByteArray, inLen, ref roleUID);
		msgHead.Read(inByteArray, inLen, ref cardID);
		msgHead.Read(inByteArray, inLen, ref platform);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
