/*
 * Request to restore a role, identified by a 60-byte account and a 26-byte roleName after web_user
 * and sn_code. GetBytes and FromByteArray share that order.
 */
using UnityEngine;
public class WA_RestoreRoleReq : MsgBase
{
	public const ushort wCmd = 32871;
	public const bool isTCP = true;
	public string web_user;
	public string sn_code;
	public string account;  //帐户(openid或email)
	public string roleName;  //角色名

	public MsgHead msgHead = new MsgHead();
	public WA_RestoreRoleReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // 60 + 25 + 60 + 26 = 171 bytes of body, plus the 20-byte overhead every message here
        // adds.
        return 191;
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
		// roleName gets a 26-byte slot, the same width as carnivalTagName and several recharge
		// fields.
		msgHead.Write(26, roleName);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 60, ref web_user);
		msgHead.Read(inByteArray, inLen, 25, ref sn_code);
		msgHead.Read(inByteArray, inLen, 60, ref account);
		msgHead.Read(inByteArray, inLen, 26, ref roleName);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
