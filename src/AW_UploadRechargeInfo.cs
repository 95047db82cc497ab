/*
 * Carries one recharge record as sixteen positional fields: fixed-width strings interleaved with a
 * byte level, a byte cardID, ushort money and virtualMoney, and a uint rechargeTime. GetBytes
 * writes them in declaration order under a fixed 400-byte length, and FromByteArray reads them
 * back in the same order. Inserting or resizing a field therefore means changing both lists and
 * GetMsgLen together.
 */
using UnityEngine;
public class AW_UploadRechargeInfo : MsgBase
{
	public const ushort wCmd = 32864;
	public const bool isTCP = true;
	public string msgID;  //消息ID
	public string gameVersion;  //游戏版本号
	public string os;  //操作系统
	public string account;  //账号或者登录平台UID
	public byte level;  //Level
	public string gameServer;  //充值服务器
	public string orderID;  //订单号
	public byte cardID;  //实际充值额
	public ushort money;  //充值金额
	public string moneyType;  //货币类型
	public ushort virtualMoney;  //虚拟货币数量
	public string paymentType;  //支付方式
	public string status;  //交易状态
	public string misson;  //海外运营商标记
	public uint rechargeTime;  //Epoch，根据status来判断是充值请求时间还是充值请求成功时间
	public string appID;  //AppID

	public MsgHead msgHead = new MsgHead();
	public AW_UploadRechargeInfo()
	{
		msgHead.IncKeyMsgSeq();
	}
	public override ushort GetMsgLen()
	{
        // The string slots total 370 bytes (26+20+26+60+26+64+6+26+26+26+64) and the numbers 10
        // (1+1+2+2+4). That gives a 380-byte body plus the 20-byte overhead, 400.
        return 400;
	}
	public override bool IsTcp()
	{
		return isTCP;
	}
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);
		msgHead.Write(26, msgID);
		msgHead.Write(20, gameVersion);
		msgHead.Write(26, os);
		msgHead.Write(60, account);
		msgHead.Write(level);
		msgHead.Write(26, gameServer);
		msgHead.Write(64, orderID);
		msgHead.Write(cardID);
		msgHead.Write(money);
		// moneyType gets only 6 bytes, the narrowest string slot in this message.
		msgHead.Write(6, moneyType);
		msgHead.Write(virtualMoney);
		msgHead.Write(26, paymentType);
		msgHead.Write(26, status);
		msgHead.Write(26, misson);
		// rechargeTime is a uint, so the epoch value must fit in 32 unsigned bits.
		msgHead.Write(rechargeTime);
		msgHead.Write(64, appID);

		return msgHead.innerBuf;
	}
	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{

		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		msgHead.Read(inByteArray, inLen, 26, ref msgID);
		msgHead.Read(inByteArray, inLen, 20, ref gameVersion);
		msgHead.Read(inByteArray, inLen, 26, ref os);
		msgHead.Read(inByteArray, inLen, 60, ref account);
		msgHead.Read(inByteArray, inLen, ref level);
		msgHead.Read(inByteArray, inLen, 26, ref gameServer);
		msgHead.Read(inByteArray, inLen, 64, ref orderID);
		msgHead.Read(inByteArray, inLen, ref cardID);
		msgHead.Read(inByteArray, inLen, ref money);
		msgHead.Read(inByteArray, inLen, 6, ref moneyType);
		msgHead.Read(inByteArray, inLen, ref virtualMoney);
		msgHead.Read(inByteArray, inLen, 26, ref paymentType);
		msgHead.Read(inByteArray, inLen, 26, ref status);
		msgHead.Read(inByteArray, inLen, 26, ref misson);
		msgHead.Read(inByteArray, inLen, ref rechargeTime);
		msgHead.Read(inByteArray, inLen, 64, ref appID);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
