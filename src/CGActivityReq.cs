/// <summary>
/// ! @cg TJ客户端请求活动分享图片 !
/// ! $ 1912 1 0 !
/// urlPortrait		== QQ 微信URl
/// ! end !
/// </summary>

public class CGSaveQQOrWXPortraitReq:MsgBase
{
	/// <summary>
	/// Command number handed to SetHead in GetBytes, so it is what goes into the head for this
	/// message; each class in this set carries its own value, and isTCP beside it is only ever
	/// returned by IsTcp.
	/// </summary>
	public const ushort wCmd = 1912;
	public const bool isTCP = true;

	/// <summary>
	/// Serialized into a fixed 319-byte slot rather than with a length prefix, so the message size
	/// does not depend on the text; GetMsgLen's 339 is the 20 bytes every length here adds on top
	/// of its payload plus these 319.
	/// </summary>
	public string urlPortrait=default(string);//QQ 微信URl
	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// Runs IncKeyMsgSeq once per new instance, so building a message moves the head's sequence;
	/// resending the same instance goes through PrepareForResend instead of the constructor.
	/// </summary>
	public CGSaveQQOrWXPortraitReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ客户端请求活动分享图片
	public override ushort GetMsgLen()
	{
		// Constant size: 20 plus the 319-byte url slot gives 339 whatever string is stored,
		// including null or empty.
		ushort msglen = 339;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	/// <summary>
	/// SetHead must come first because it receives the total length and command before any field is
	/// appended; the single Write then fills the 319-byte slot, and the method returns msgHead's
	/// innerBuf array reference rather than building a new array here.
	/// </summary>
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(319,urlPortrait);
		return msgHead.innerBuf;
	}

	/// <summary>
	/// Mirror of GetBytes: HeadFromByte consumes the head starting at arrOffset, then each Read
	/// takes the same field with the same width in the same order. Only HeadFromByte receives
	/// arrOffset while every Read gets inLen, and the method returns true on every path, so callers
	/// cannot learn of a short buffer from the result.
	/// </summary>
	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,319,ref urlPortrait);
		return true;
	}

	/// <summary>
	/// Delegates to PrepareResendSeqID so an already built instance can be sent again; the
	/// constructor's IncKeyMsgSeq is not repeated.
	/// </summary>
	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ客户端发送领取运营活动奖励 !
/// ! $ 1921 2 0 !
/// unable		== null
/// ! end !
/// </summary>

public class CGGetOperationActionTaskInfoReq:MsgBase
{
	public const ushort wCmd = 1921;
	public const bool isTCP = true;

	/// <summary>
	/// Sole payload, one bool; GetMsgLen's 21 is 20 plus its single byte.
	/// </summary>
	public bool unable=default(bool);//null
	public MsgHead msgHead = new MsgHead();

	public CGGetOperationActionTaskInfoReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ客户端发送领取运营活动奖励
	public override ushort GetMsgLen()
	{
		ushort msglen = 21;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// Writes the bool right after the head; FromByteArray reads it back at the same position.
		msgHead.Write(unable);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref unable);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ运营活动领取礼包列表数据返回 !
/// ! $ 1922 3 0 !
/// allActionTask		== 运营活动列表
/// ! end !
/// </summary>

public class GCGetOperationActionTaskInfoRes:MsgBase
{
	public const ushort wCmd = 1922;
	public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// Fixed at three slots, and the constructor fills each one, so Write never meets a null
	/// element; the wire size counts all three whether or not they carry data.
	/// </summary>
	public OperateActionTaskStruct[] allActionTask=new OperateActionTaskStruct[3];//运营活动列表

	public GCGetOperationActionTaskInfoRes()
	{
		for(int i0=0;i0<3;++i0){
			allActionTask[i0]=new OperateActionTaskStruct();
		}
		msgHead.IncKeyMsgSeq();
	}
	//TJ运营活动领取礼包列表数据返回
	public override ushort GetMsgLen()
	{
		// Size follows the element type: 3 times OperateActionTaskStruct.GetMsgLen() plus 20. If
		// that returned 40, the result would be 3*40+20 = 140. Both ushort casts wrap silently
		// once a total passes 65535.
		ushort msglen = ((ushort)((ushort)(3 * OperateActionTaskStruct.GetMsgLen()) + 20));
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// Whole array written in index order, slot 0 first.
		msgHead.Write(allActionTask);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		// Read takes the array by ref, so the three slots created in the constructor are the ones
		// available to be filled.
		msgHead.Read(inByteArray,inLen,ref allActionTask);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 运营活动领取活动礼包列表完成 !
/// ! $ 1928 7 0 !
/// end		== 是否能领取
/// depositFundType		== -1:还未购买 0：已经购买未领取 1：已经购买
/// ! end !
/// </summary>

public class GCGetOperationActionTaskInfoEndRes:MsgBase
{
	public const ushort wCmd = 1928;
	public const bool isTCP = true;

	/// <summary>
	/// Written before depositFundType; GetBytes and FromByteArray both keep the order end, then
	/// depositFundType.
	/// </summary>
	public bool end=default(bool);//是否能领取
	public int depositFundType=default(int);//-1:还未购买 0：已经购买未领取 1：已经购买
	public MsgHead msgHead = new MsgHead();

	public GCGetOperationActionTaskInfoEndRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	//运营活动领取活动礼包列表完成
	public override ushort GetMsgLen()
	{
		// 25 is 20 plus 1 byte for end plus 4 bytes for the int depositFundType.
		ushort msglen = 25;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(end);
		msgHead.Write(depositFundType);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref end);
		msgHead.Read(inByteArray,inLen,ref depositFundType);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ客户端发送领取活动礼包条目奖励 !
/// ! $ 1923 4 0 !
/// activityID		== 领取的礼包ID
/// ! end !
/// </summary>

public class CGGetOperationActionTaskAwardReq:MsgBase
{
	public const ushort wCmd = 1923;
	public const bool isTCP = true;

	/// <summary>
	/// A ushort, so two bytes on the wire; ids above 65535 cannot be sent through this field.
	/// </summary>
	public ushort activityID=default(ushort);//领取的礼包ID
	public MsgHead msgHead = new MsgHead();

	public CGGetOperationActionTaskAwardReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ客户端发送领取活动礼包条目奖励
	public override ushort GetMsgLen()
	{
		// 22 is 20 plus the 2-byte activityID.
		ushort msglen = 22;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(activityID);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref activityID);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ活动礼包领取奖励返回 !
/// ! $ 1924 5 0 !
/// resCode		== -1 条件不满足 -2年龄不满足 -3充值货币不满足 -4已经领取 -5发送邮件出错 -6礼包不存在 -7不是这个的礼包类型 -8改为扣除点券（stThreeWayRecharge)
/// ! end !
/// </summary>

public class GCGetOperationActionTaskAwardRes:MsgBase
{
	public const ushort wCmd = 1924;
	public const bool isTCP = true;

	/// <summary>
	/// Signed int result, so the negative codes in its comment survive the round trip; 0 is the
	/// default after construction.
	/// </summary>
	public int resCode=default(int);//-1 条件不满足 -2年龄不满足 -3充值货币不满足 -4已经领取 -5发送邮件出错 -6礼包不存在 -7不是这个的礼包类型 -8改为扣除点券（stThreeWayRecharge)
	public MsgHead msgHead = new MsgHead();

	public GCGetOperationActionTaskAwardRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ活动礼包领取奖励返回
	public override ushort GetMsgLen()
	{
		// 24 is 20 plus the 4-byte resCode.
		ushort msglen = 24;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(resCode);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref resCode);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ充值松鼠请求充值配置 !
/// ! $ 1913 7 0 !
/// isios		== iOS为true，android为false
/// ! end !
/// </summary>

public class CGGetRechargeListReq:MsgBase
{
	public const ushort wCmd = 1913;
	public const bool isTCP = true;

	/// <summary>
	/// One bool, the only payload of this request.
	/// </summary>
	public bool isios=default(bool);//iOS为true，android为false
	public MsgHead msgHead = new MsgHead();

	public CGGetRechargeListReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ充值松鼠请求充值配置
	public override ushort GetMsgLen()
	{
		// 21 is 20 plus the 1-byte isios flag.
		ushort msglen = 21;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(isios);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref isios);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ充值松鼠返回充值配置 !
/// ! $ 1914 8 0 !
/// rate		== 比例
/// validEleNum		== 有效元素个数
/// rechargeList		== 松鼠配置
/// ! end !
/// </summary>

public class GCGetRechargeListRst:MsgBase
{
	public const ushort wCmd = 1914;
	public const bool isTCP = true;

	/// <summary>
	/// Written first, then validEleNum, then the array; FromByteArray reads them back in that same
	/// order.
	/// </summary>
	public uint rate=default(uint);//比例
	/// <summary>
	/// Sent as a separate count next to the array; neither GetBytes nor FromByteArray looks at it,
	/// so all 13 slots travel regardless of its value.
	/// </summary>
	public uint validEleNum=default(uint);//有效元素个数
	/// <summary>
	/// Thirteen slots, each created in the constructor so Write never sees null.
	/// </summary>
	public RechargeListItem[] rechargeList=new RechargeListItem[13];//松鼠配置
	public MsgHead msgHead = new MsgHead();

	public GCGetRechargeListRst()
	{
		for(int i0=0;i0<13;++i0){
			rechargeList[i0]=new RechargeListItem();
		}
		msgHead.IncKeyMsgSeq();
	}
	//TJ充值松鼠返回充值配置
	public override ushort GetMsgLen()
	{
		// Two uints (rate and validEleNum) give the 8, then 13 items and the 20. With a 10-byte
		// RechargeListItem this is 8+130+20 = 158.
		ushort msglen = ((ushort)(8 + (ushort)(13 * RechargeListItem.GetMsgLen()) + 20));
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(rate);
		msgHead.Write(validEleNum);
		// Writes all 13 elements, including slots beyond validEleNum.
		msgHead.Write(rechargeList);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref rate);
		msgHead.Read(inByteArray,inLen,ref validEleNum);
		msgHead.Read(inByteArray,inLen,ref rechargeList);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ充值系统数据请求 !
/// ! $ 1915 9 0 !
/// unused		== unused
/// ! end !
/// </summary>

public class CGGetRechargeSysInfoReq:MsgBase
{
	public const ushort wCmd = 1915;
	public const bool isTCP = true;

	/// <summary>
	/// Placeholder bool that keeps a one-byte payload; its value is written and read but not
	/// otherwise used here.
	/// </summary>
	public bool unused=default(bool);//unused

	public MsgHead msgHead = new MsgHead();

	public CGGetRechargeSysInfoReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ充值系统数据请求
	public override ushort GetMsgLen()
	{
		// 21 is 20 plus the single bool byte.
		ushort msglen = 21;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(unused);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref unused);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ客户端充值系统返回 !
/// ! $ 1916 :1916_TJ充值系统返回 !
/// rechargeInfo		== 充值系统数据
/// firstRechargePickFlags		== 领取标记 转换为buf索引为第二天到第四天
/// monthCardPickFlag		== 月卡领取标记
/// ! end !
/// </summary>

public class GCGetRechargeSysInfoRst:MsgBase
{
	public const ushort wCmd = 1916;
	public const bool isTCP = true;

	/// <summary>
	/// Declared before the other fields but written last; the wire order comes from GetBytes and
	/// FromByteArray, not from declaration order.
	/// </summary>
	public bool monthCardPickFlag=default(bool);//月卡领取标记
	public MsgHead msgHead = new MsgHead();

	public RechargeSys rechargeInfo=new RechargeSys();//充值系统数据
	/// <summary>
	/// Three bools written as one array; GetMsgLen counts them as 3 bytes.
	/// </summary>
	public bool[] firstRechargePickFlags=new bool[3];//领取标记 转换为buf索引为第二天到第四天

	public GCGetRechargeSysInfoRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ充值系统返回
	public override ushort GetMsgLen()
	{
		// RechargeSys size plus 3 for firstRechargePickFlags, 1 for monthCardPickFlag and the 20;
		// with a 50-byte RechargeSys it is 50+3+1+20 = 74.
		ushort msglen = ((ushort)(RechargeSys.GetMsgLen() + 3 + 1 + 20));
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// Order on the wire is rechargeInfo, then the three pick flags, then monthCardPickFlag;
		// FromByteArray must keep the same order.
		msgHead.Write(rechargeInfo);
		msgHead.Write(firstRechargePickFlags);
		msgHead.Write(monthCardPickFlag);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref rechargeInfo);
		msgHead.Read(inByteArray,inLen,ref firstRechargePickFlags);
		msgHead.Read(inByteArray,inLen,ref monthCardPickFlag);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ客户端发送领取首充奖励 !
/// ! $ 1917 :1917_TJ领取首充奖励 !
/// day		== 领取第几天奖励 0：领取第二天 1：第三天 2：第四天
/// ! end !
/// </summary>

public class CGPickFristRechargeRewardReq:MsgBase
{
	public const ushort wCmd = 1917;
	public const bool isTCP = true;

	/// <summary>
	/// Two-byte ushort; the field comment gives 0 to 2 as meaningful values, a range this class
	/// does not check.
	/// </summary>
	public ushort day=default(ushort);//领取第几天奖励 0：领取第二天 1：第三天 2：第四天
	public MsgHead msgHead = new MsgHead();

	public CGPickFristRechargeRewardReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ客户端发送领取首充奖励 
	public override ushort GetMsgLen()
	{
		// 22 is 20 plus the 2-byte day.
		ushort msglen = 22;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(day);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref day);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ首充奖励领取结果返回 !
/// ! $ 1918 :1918_Tj领取首充奖励返回 !
/// errorCode		== -1 已经领取， -2已经充值， -3已经超过3天（stGetFirstRechargeReward）
/// ! end !
/// </summary>

public class GCPickFristRechargeRewardRst:MsgBase
{
	public const ushort wCmd = 1918;
	public const bool isTCP = true;

	/// <summary>
	/// Signed int so the negative codes listed in the field comment can be carried; 0 is the value
	/// after construction.
	/// </summary>
	public int errorCode=default(int);//-1 已经领取， -2已经充值， -3已经超过3天
	public MsgHead msgHead = new MsgHead();

	public GCPickFristRechargeRewardRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ首充奖励领取结果返回
	public override ushort GetMsgLen()
	{
		// 24 is 20 plus the 4-byte errorCode.
		ushort msglen = 24;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(errorCode);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref errorCode);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ客户端领月卡奖励 !
/// ! $ 1919 :1919_TJ月卡领取 !
/// unused		== unused
/// ! end !
/// </summary>

public class CGPickMonthCardRewardReq:MsgBase
{
	public const ushort wCmd = 1919;
	public const bool isTCP = true;

	/// <summary>
	/// Placeholder bool that gives the request a one-byte payload.
	/// </summary>
	public bool unused=default(bool);//unused
	public MsgHead msgHead = new MsgHead();

	public CGPickMonthCardRewardReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ客户端领月卡奖励
	public override ushort GetMsgLen()
	{
		// 21 is 20 plus one bool byte.
		ushort msglen = 21;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(unused);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref unused);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ领月卡奖励结果返回 !
/// ! $ 1920 :1920_TJ月卡领取返回 !
/// errorCode		== -1 已经领取 -3钻石不足（stGetMonthCardReward）
/// ! end !
/// </summary>

public class GCPickMonthCardRewardRst:MsgBase
{
	public const ushort wCmd = 1920;
	public const bool isTCP = true;

	public int errorCode=default(int);//-1 已经领取 -3钻石不足
	public MsgHead msgHead = new MsgHead();

	public GCPickMonthCardRewardRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//TJ领月卡奖励结果返回
	public override ushort GetMsgLen()
	{
		ushort msglen = 24;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(errorCode);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref errorCode);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}
/// <summary>
/// ! @cg 客户端刷新点卷余额！
/// ! $ 1929 :1929_stRefreshCertificateBalance !
/// orderID		== 第三方平台的订单号
/// cardID		== 会员卡号
/// cardType		== 会员卡类型
/// paymentType		== stThreeWayRecharge
/// nonce		== stThreeWayRecharge
/// paymentSeq		== stThreeWayRecharge
/// signData		== stThreeWayRecharge
/// signature		== stThreeWayRecharge
/// paymentPlatform		== 0:玩加 1:Bite
/// ! end !
/// </summary>

public class CGRefreshBalanceReq:MsgBase
{
	public const ushort wCmd = 1929;
	public const bool isTCP = true;

	/// <summary>
	/// First field on the wire, in a fixed 64-byte slot.
	/// </summary>
	public string orderID=default(string);//第三方平台的订单号
	public uint cardID=default(uint);//会员卡号
	public uint cardType=default(uint);//会员卡类型
	/// <summary>
	/// This and the next four strings each get their own fixed width in GetBytes: 26, 36, 36, 200
	/// and 36 bytes.
	/// </summary>
	public string paymentType=default(string);//stThreeWayRecharge
	public string nonce=default(string);//stThreeWayRecharge
	public string paymentSeq=default(string);//stThreeWayRecharge
	public string signData=default(string);//stThreeWayRecharge
	public string signature=default(string);//stThreeWayRecharge
	/// <summary>
	/// Last on the wire, after all the string slots.
	/// </summary>
	public int paymentPlatform=default(int);//0:玩加 1:Bite
	public MsgHead msgHead = new MsgHead();

	public CGRefreshBalanceReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//stRefreshCertificateBalance
	public override ushort GetMsgLen()
	{
		// Payload sums to 410: 64 orderID, 4+4 for the two uints, 26, 36, 36, 200 and 36 for the
		// strings, 4 for paymentPlatform; plus 20 gives 430.
		ushort msglen = 430;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// Each width argument here must match the one in FromByteArray and the sum in GetMsgLen;
		// changing one slot without the other two shifts every later field.
		msgHead.Write(64,orderID);
		msgHead.Write(cardID);
		msgHead.Write(cardType);
		msgHead.Write(26,paymentType);
		msgHead.Write(36,nonce);
		msgHead.Write(36,paymentSeq);
		msgHead.Write(200,signData);
		msgHead.Write(36,signature);
		msgHead.Write(paymentPlatform);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		// Reads in the same order and widths as GetBytes: 64, uint, uint, 26, 36, 36, 200, 36,
		// int.
		msgHead.Read(inByteArray,inLen,64,ref orderID);
		msgHead.Read(inByteArray,inLen,ref cardID);
		msgHead.Read(inByteArray,inLen,ref cardType);
		msgHead.Read(inByteArray,inLen,26,ref paymentType);
		msgHead.Read(inByteArray,inLen,36,ref nonce);
		msgHead.Read(inByteArray,inLen,36,ref paymentSeq);
		msgHead.Read(inByteArray,inLen,200,ref signData);
		msgHead.Read(inByteArray,inLen,36,ref signature);
		msgHead.Read(inByteArray,inLen,ref paymentPlatform);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 刷新点卷余额！
/// ! $ 1930 :1930_stRefreshCertificateBalanceRst !
/// errorCode		== 结果：0:成功 1：系统不允许刷新 2:不存在的cardID 3:不存在的cardType 4:服务器不允许 5: 已发过奖励
/// productCode		== 计费点
/// orderID		== 第三方平台的订单号
/// ! end !
/// </summary>

public class GCRefreshBalanceRst:MsgBase
{
	public const ushort wCmd = 1930;
	public const bool isTCP = true;

	/// <summary>
	/// Unsigned, unlike the int result codes elsewhere in this set; 0 is the default after
	/// construction.
	/// </summary>
	public uint errorCode=default(uint);//结果：0:成功 1：系统不允许刷新 2:不存在的cardID 3:不存在的cardType 4:服务器不允许 5: 已发过奖励
	public string productCode=default(string);//计费点
	public string orderID=default(string);//第三方平台的订单号
	public MsgHead msgHead = new MsgHead();

	public GCRefreshBalanceRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//结果
	public override ushort GetMsgLen()
	{
		// 124 is 20 plus 4 for errorCode, 36 for productCode and 64 for orderID.
		ushort msglen = 124;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// Order errorCode, productCode, orderID, matched by FromByteArray.
		msgHead.Write(errorCode);
		msgHead.Write(36,productCode);
		msgHead.Write(64,orderID);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref errorCode);
		msgHead.Read(inByteArray,inLen,36,ref productCode);
		msgHead.Read(inByteArray,inLen,64,ref orderID);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 购买商品信息 !
/// ! $ 1996 :1996_stRechargeProductInfoResponse !
/// productInfoList		== 商品信息
/// ! end !
/// </summary>

public class GCRechargeProductInfoRst:MsgBase
{
	public const ushort wCmd = 1996;
	public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// Thirteen slots, each created in the constructor; the message always carries all of them.
	/// </summary>
	public RechargeProductInfo[] productInfoList=new RechargeProductInfo[13];//商品信息

	public GCRechargeProductInfoRst()
	{
		for(int i0=0;i0<13;++i0){
			productInfoList[i0]=new RechargeProductInfo();
		}
		msgHead.IncKeyMsgSeq();
	}
	//stRechargeProductInfoResponse
	public override ushort GetMsgLen()
	{
		// 13 times RechargeProductInfo.GetMsgLen() plus 20; with a 30-byte item this is 410. Both
		// ushort casts wrap if the product passes 65535.
		ushort msglen = ((ushort)((ushort)(13 * RechargeProductInfo.GetMsgLen()) + 20));
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(productInfoList);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref productInfoList);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ充值成功！
/// ! $ 1997 :1997_stRechargeSuccessInformation !
/// productID		== 商品条目ID
/// getCrystal		== 获取的水晶
/// costMoney		== 话费的金钱
/// ! end !
/// </summary>

public class GCRechargeSuccessInfoNoti:MsgBase
{
	public const ushort wCmd = 1997;
	public const bool isTCP = true;

	/// <summary>
	/// Fixed 36-byte slot, written before the two uints.
	/// </summary>
	public string productID=default(string);//商品条目ID
	public uint getCrystal=default(uint);//获取的水晶
	public uint costMoney=default(uint);//话费的金钱
	public MsgHead msgHead = new MsgHead();

	public GCRechargeSuccessInfoNoti()
	{
		msgHead.IncKeyMsgSeq();
	}
	//stRechargeSuccessInformation
	public override ushort GetMsgLen()
	{
		// 64 is 20 plus 36 for productID and 4 each for getCrystal and costMoney.
		ushort msglen = 64;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// String slot first, then getCrystal, then costMoney; FromByteArray keeps the same order.
		msgHead.Write(36,productID);
		msgHead.Write(getCrystal);
		msgHead.Write(costMoney);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,36,ref productID);
		msgHead.Read(inByteArray,inLen,ref getCrystal);
		msgHead.Read(inByteArray,inLen,ref costMoney);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 请求订单号！
/// ! $ 1998 :1998_stRechargeOrderRequest !
/// productID		== 商品条目ID
/// ! end !
/// </summary>

public class CGRechargeOrderReq:MsgBase
{
	public const ushort wCmd = 1998;
	public const bool isTCP = true;

	/// <summary>
	/// The only payload, a fixed 36-byte slot.
	/// </summary>
	public string productID=default(string);//商品条目ID
	public MsgHead msgHead = new MsgHead();

	public CGRechargeOrderReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//stRechargeOrderRequest
	public override ushort GetMsgLen()
	{
		// 56 is 20 plus the 36-byte productID slot.
		ushort msglen = 56;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(36,productID);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,36,ref productID);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 请求订单号返回！
/// ! $ 1999 :1999_stRechargeOrderResponse !
/// errorCode		== UINT32  结果：0:成功 1：productID不存 2:发送给了错误服务器 3:充值系统未开放 4:IOS不支持支付 5:不存在的用户 
/// orderID		== 第三方平台订单号
/// notifyUri		== 第三方平台通知URI
/// productID		== 商品条目ID
/// price		== 售价
/// orderSign		== 订单签名
/// ! end !
/// </summary>

public class GCRechargeOrderRst:MsgBase
{
	public const ushort wCmd = 1999;
	public const bool isTCP = true;

	/// <summary>
	/// Unsigned result, written first, before the string slots.
	/// </summary>
	public uint errorCode=default(uint);//UINT32  结果：0:成功 1：productID不存 2:发送给了错误服务器 3:充值系统未开放 4:IOS不支持支付 5:不存在的用户 
	public string orderID=default(string);//第三方平台订单号
	public string notifyUri=default(string);//第三方平台通知URI
	public string productID=default(string);//商品条目ID
	public uint price=default(uint);//售价
	public string orderSign=default(string);//订单签名
	public MsgHead msgHead = new MsgHead();

	public GCRechargeOrderRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//stRechargeOrderResponse
	public override ushort GetMsgLen()
	{
		// Payload is 4 errorCode, 64 orderID, 128 notifyUri, 36 productID, 4 price and 200
		// orderSign, which is 436; plus 20 gives 456.
		ushort msglen = 456;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(errorCode);
		// The widths 64, 128, 36 and 200 here must stay equal to those in FromByteArray and to the
		// sum in GetMsgLen.
		msgHead.Write(64,orderID);
		msgHead.Write(128,notifyUri);
		msgHead.Write(36,productID);
		msgHead.Write(price);
		msgHead.Write(200,orderSign);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref errorCode);
		msgHead.Read(inByteArray,inLen,64,ref orderID);
		msgHead.Read(inByteArray,inLen,128,ref notifyUri);
		msgHead.Read(inByteArray,inLen,36,ref productID);
		msgHead.Read(inByteArray,inLen,ref price);
		msgHead.Read(inByteArray,inLen,200,ref orderSign);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 充值点卡！
/// ! $ 3091 1 0 !
/// money		== 充值点卡金额
/// molCardType		== 充值卡类型
/// molCardNo		== 充值卡卡号
/// molCardPassword		== 充值卡卡密
/// ! end !
/// </summary>

public class CGMolRechargeReq:MsgBase
{
	public const ushort wCmd = 3091;
	public const bool isTCP = true;

	/// <summary>
	/// money and molCardType, 4 bytes each, come before the two 36-byte string slots.
	/// </summary>
	public uint money=default(uint);//充值点卡金额
	public int molCardType=default(int);//充值卡类型
	public string molCardNo=default(string);//充值卡卡号
	public string molCardPassword=default(string);//充值卡卡密
	public MsgHead msgHead = new MsgHead();

	public CGMolRechargeReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//充值点卡
	public override ushort GetMsgLen()
	{
		// 100 is 20 plus 4+4 for the numbers and 36+36 for the card number and password slots.
		ushort msglen = 100;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(money);
		msgHead.Write(molCardType);
		// Both card strings use 36-byte slots in GetBytes and FromByteArray alike.
		msgHead.Write(36,molCardNo);
		msgHead.Write(36,molCardPassword);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref money);
		msgHead.Read(inByteArray,inLen,ref molCardType);
		msgHead.Read(inByteArray,inLen,36,ref molCardNo);
		msgHead.Read(inByteArray,inLen,36,ref molCardPassword);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 充值点卡结果！
/// ! $ 3092 2 0 !
/// errorCode		== == 0成功 1充值余额失败 2参数错误 3订单号重复 4点卡类型错误 50重复执行
/// errorMsg		== 错误信息
/// ! end !
/// </summary>

public class GCMolRechargeRst:MsgBase
{
	public const ushort wCmd = 3092;
	public const bool isTCP = true;

	/// <summary>
	/// Signed int result followed by a 256-byte text slot.
	/// </summary>
	public int errorCode=default(int);//== 0成功 1充值余额失败 2参数错误 3订单号重复 4点卡类型错误 50重复执行
	public string errorMsg=default(string);//错误信息
	public MsgHead msgHead = new MsgHead();

	public GCMolRechargeRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//充值点卡结果
	public override ushort GetMsgLen()
	{
		// 280 is 20 plus 4 for errorCode and 256 for errorMsg.
		ushort msglen = 280;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(errorCode);
		// errorMsg is stored in a 256-byte slot, the widest single field in this set.
		msgHead.Write(256,errorMsg);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref errorCode);
		msgHead.Read(inByteArray,inLen,256,ref errorMsg);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 请求点卡充值信息!
/// ! $ 3093 3 0 !
/// unuse		== null
/// ! end !
/// </summary>

public class CGMolRechargeInfoReq:MsgBase
{
	public const ushort wCmd = 3093;
	public const bool isTCP = true;

	/// <summary>
	/// A single byte, the only payload.
	/// </summary>
	public byte unuse=default(byte);//null
	public MsgHead msgHead = new MsgHead();

	public CGMolRechargeInfoReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//请求点卡充值信息
	public override ushort GetMsgLen()
	{
		// 21 is 20 plus the one byte of unuse.
		ushort msglen = 21;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(unuse);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref unuse);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 返回点卡充值信息!
/// ! $ 3094 4 0 !
/// molFlag		== 返回点卡支持的有效性
/// ! end !
/// </summary>

public class GCMolRechargeInfoRst:MsgBase
{
	public const ushort wCmd = 3094;
	public const bool isTCP = true;

	/// <summary>
	/// A ulong, so 8 bytes on the wire.
	/// </summary>
	public ulong molFlag=default(ulong);//返回点卡支持的有效性
	public MsgHead msgHead = new MsgHead();

	public GCMolRechargeInfoRst()
	{
		msgHead.IncKeyMsgSeq();
	}
	//返回点卡充值信息
	public override ushort GetMsgLen()
	{
		// 28 is 20 plus the 8-byte molFlag.
		ushort msglen = 28;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(molFlag);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref molFlag);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ运营活动领取礼包列表数据返回配置信息 !
/// ! $ 1931 3 0 !
/// allActionTask		== 运营活动列表
/// ! end !
/// </summary>

public class GCGetOperationActionTaskInfoInConfigRes:MsgBase
{
	public const ushort wCmd = 1931;
	public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// Twenty slots here, against three in the 1922 message's array of a different element type;
	/// each slot is created in the constructor.
	/// </summary>
	public OperateActionTaskStructInConfig[] allActionTask=new OperateActionTaskStructInConfig[20];//运营活动列表

	public GCGetOperationActionTaskInfoInConfigRes()
	{
		// Fills every slot so Write and Read work on live objects.
		for(int i0=0;i0<20;++i0){
			allActionTask[i0]=new OperateActionTaskStructInConfig();
		}
		msgHead.IncKeyMsgSeq();
	}
	//TJ运营活动领取礼包列表数据返回配置信息
	public override ushort GetMsgLen()
	{
		// 20 times OperateActionTaskStructInConfig.GetMsgLen() plus 20; a 100-byte element gives
		// 2020. Both ushort casts wrap past 65535.
		ushort msglen = ((ushort)((ushort)(20 * OperateActionTaskStructInConfig.GetMsgLen()) + 20));
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(allActionTask);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref allActionTask);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg TJ运营活动领取礼包列表数据返回 玩家的活动信息!
/// ! $ 1932 4 0 !
/// allActionTask		== 活动数据
/// ! end !
/// </summary>

public class GCGetOperationActionTaskInfoInThePlayerRes:MsgBase
{
	public const ushort wCmd = 1932;
	public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// Twenty slots of OperateActionTaskExeInfo, each created in the constructor.
	/// </summary>
	public OperateActionTaskExeInfo[] allActionTask=new OperateActionTaskExeInfo[20];//活动数据

	public GCGetOperationActionTaskInfoInThePlayerRes()
	{
		for(int i0=0;i0<20;++i0){
			allActionTask[i0]=new OperateActionTaskExeInfo();
		}
		msgHead.IncKeyMsgSeq();
	}
	//TJ运营活动领取礼包列表数据返回 玩家的活动信息
	public override ushort GetMsgLen()
	{
		// Same form as the 1931 message: 20 elements times the element length plus 20; a 16-byte
		// element gives 340.
		ushort msglen = ((ushort)((ushort)(20 * OperateActionTaskExeInfo.GetMsgLen()) + 20));
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(allActionTask);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref allActionTask);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 玩家购买成长基金!
/// ! $ 1933 5 0 !
/// fundType		== 成长基金类型
/// ! end !
/// </summary>

public class CGDepositFundReq:MsgBase
{
	public const ushort wCmd = 1933;
	public const bool isTCP = true;

	/// <summary>
	/// Signed int, the only payload, 4 bytes.
	/// </summary>
	public int fundType=default(int);//成长基金类型
	public MsgHead msgHead = new MsgHead();

	public CGDepositFundReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//玩家购买成长基金
	public override ushort GetMsgLen()
	{
		// 24 is 20 plus the 4-byte fundType.
		ushort msglen = 24;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(fundType);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref fundType);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 成长基金购买结果!
/// ! $ 1934 6 0 !
/// resCode		== 0 购买成功 1 钻石不足 2 购买的类型出错 3 已经购买
/// ! end !
/// </summary>

public class GCDepositFundRes:MsgBase
{
	public const ushort wCmd = 1934;
	public const bool isTCP = true;

	/// <summary>
	/// Signed int result; 0 is both the default and the first code in its comment.
	/// </summary>
	public int resCode=default(int);//0 购买成功 1 钻石不足 2 购买的类型出错 3 已经购买
	public MsgHead msgHead = new MsgHead();

	public GCDepositFundRes()
	{
		msgHead.IncKeyMsgSeq();
	}
	//成长基金购买结果
	public override ushort GetMsgLen()
	{
		// 24 is 20 plus the 4-byte resCode.
		ushort msglen = 24;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		msgHead.Write(resCode);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref resCode);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// ! @cg 查询vip等级!
/// ! $ 1935 7 0 !
/// roleUIDs		== 角色ID
/// ! end !
/// </summary>

public class CGQueryRoleVipLvReq:MsgBase
{
	public const ushort wCmd = 1935;
	public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();

	/// <summary>
	/// Ten ulongs, zero by default; being value types they need no filling loop in the constructor,
	/// and unused slots are sent as zero.
	/// </summary>
	public ulong[] roleUIDs=new ulong[10];//角色ID

	public CGQueryRoleVipLvReq()
	{
		msgHead.IncKeyMsgSeq();
	}
	//查询vip等级
	public override ushort GetMsgLen()
	{
		// 100 is 20 plus 10 times 8 bytes for the role ids.
		ushort msglen = 100;
		return msglen;
	}

	public override bool IsTcp(){
		return isTCP;
	}

	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(),wCmd);
		// Writes all ten entries, including the zero ones.
		msgHead.Write(roleUIDs);
		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray,int arrOffset,int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray,inLen,ref roleUIDs);
		return true;
	}

	public override void PrepareForResend(){
		msgHead.PrepareResendSeqID();
	}
}
