// Stands in for the game's own classes of the login and role replies, which src has no class for
// yet (CMD: "no message class yet"). Their fields are what the GlobalEvent handlers take (RoleListRst,
// RoleSelectEquips, CreateRoleRst, ...), in that order, in the pattern of the present messages, so
// that each can move to src unchanged; the server then uses the game's class instead (CS0436).
using System;

public class GCOnlineRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_ONLINE_RST;
    public int onlineRst;
    public int timeZone;
    public MsgHead msgHead = new MsgHead();
    public GCOnlineRst() { msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(int)); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(onlineRst); msgHead.Write(timeZone); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref onlineRst); msgHead.Read(b, len, ref timeZone); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCRoleList : MsgBase
{
    public const ushort wCmd = MsgType.GC_ROLE_LIST;
    public const int MAX_ROLE_NUM = 5; // RoleUI.ConstMaxRoleNum
    public int roleNum;
    public BasicRoleInfo_CSharp[] roleList = new BasicRoleInfo_CSharp[MAX_ROLE_NUM];
    public MsgHead msgHead = new MsgHead();
    public GCRoleList() { for (int i = 0; i < roleList.Length; i++) roleList[i] = new BasicRoleInfo_CSharp(); msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + MAX_ROLE_NUM * BasicRoleInfo_CSharp.GetMsgLen()); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(roleNum); msgHead.Write(roleList); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref roleNum); msgHead.Read(b, len, ref roleList); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCRoleSelectEquips : MsgBase
{
    public const ushort wCmd = MsgType.GC_ROLESELECT_EQUIPS;
    public const int EQUIP_NUM = 12;
    public ulong roleUID;
    public ItemInMsg_CSharp[] playerEquips = new ItemInMsg_CSharp[EQUIP_NUM];
    public ushort wingType;
    public MsgHead msgHead = new MsgHead();
    public GCRoleSelectEquips() { for (int i = 0; i < playerEquips.Length; i++) playerEquips[i] = new ItemInMsg_CSharp(); msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ulong) + EQUIP_NUM * ItemInMsg_CSharp.GetMsgLen() + sizeof(ushort)); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(roleUID); msgHead.Write(playerEquips); msgHead.Write(wingType); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref roleUID); msgHead.Read(b, len, ref playerEquips); msgHead.Read(b, len, ref wingType); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCCreateRoleRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_CREATE_ROLE_RST;
    public int createJob;
    [MsgStr(26)]
    public string createRoleName = string.Empty;
    public ulong roleID;
    public int createRst;
    public MsgHead msgHead = new MsgHead();
    public GCCreateRoleRst() { msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + 26 + sizeof(ulong) + sizeof(int)); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(createJob); msgHead.Write(26, createRoleName); msgHead.Write(roleID); msgHead.Write(createRst); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref createJob); msgHead.Read(b, len, 26, ref createRoleName); msgHead.Read(b, len, ref roleID); msgHead.Read(b, len, ref createRst); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCDelRoleRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_DEL_ROLE_RST;
    public int delRst;
    public ulong roleID;
    public MsgHead msgHead = new MsgHead();
    public GCDelRoleRst() { msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(ulong)); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(delRst); msgHead.Write(roleID); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref delRst); msgHead.Read(b, len, ref roleID); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCSelectRoleRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_SELECT_ROLE_RST;
    public bool selectRst;
    public ulong roleID;
    public MsgHead msgHead = new MsgHead();
    public GCSelectRoleRst() { msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(bool) + sizeof(ulong)); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(selectRst); msgHead.Write(roleID); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref selectRst); msgHead.Read(b, len, ref roleID); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCRoleDetailInfo : MsgBase
{
    public const ushort wCmd = MsgType.GC_ROLEDETAIL_INFO;
    public ulong roleID;
    public DetailRoleInfo_CSharp detailRoleInfo = new DetailRoleInfo_CSharp();
    public MsgHead msgHead = new MsgHead();
    public GCRoleDetailInfo() { msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ulong) + DetailRoleInfo_CSharp.GetMsgLen()); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(roleID); msgHead.Write(detailRoleInfo); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref roleID); msgHead.Read(b, len, ref detailRoleInfo); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}

public class GCEnterMap : MsgBase
{
    public const ushort wCmd = MsgType.GC_ENTER_MAP;
    public uint mapID;
    public PosInMsg_CSharp playerPos = new PosInMsg_CSharp();
    public MsgHead msgHead = new MsgHead();
    public GCEnterMap() { msgHead.IncKeyMsgSeq(); }
    public override ushort GetMsgLen() { return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + PosInMsg_CSharp.GetMsgLen()); }
    public override bool IsTcp() { return true; }
    public override byte[] GetBytes() { msgHead.SetHead(GetMsgLen(), wCmd); msgHead.Write(mapID); msgHead.Write(playerPos); return msgHead.innerBuf; }
    public override bool FromByteArray(byte[] b, int off, int len) { msgHead.HeadFromByte(b, off, len); msgHead.Read(b, len, ref mapID); msgHead.Read(b, len, ref playerPos); return true; }
    public override void PrepareForResend() { msgHead.PrepareResendSeqID(); }
}
