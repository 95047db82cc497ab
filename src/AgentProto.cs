/*
 * Builds fixed-size binary messages, one class per command code from 0x8047 to 0x805D. To send, a
 * caller fills the public fields and calls GetBytes. That call stamps the length and command
 * through SetHead, then writes every field in declared order into the message's own MsgHead
 * buffer. On receipt, FromByteArray parses the head and reads the same fields in the same order.
 * GetMsgLen must equal the sum of the field widths plus 20: a string takes the width passed to
 * Write, int or UInt32 takes 4, UInt64 8, Int16 or UInt16 2, bool 1, and an item array takes cap
 * times the item's GetMsgLen. Four groups form a request, page-result and end-result set; the rest
 * pair a request with one reply.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Layout after the head is web_user (60 bytes), sn_code (25 bytes), then response_code (4 bytes).
/// That gives 60 + 25 + 4 + 20 = 109. Every EndRst class below and the two reply classes carrying
/// only response_code share this exact layout.
/// </summary>
public class AW_SetLoginNoticeRst : MsgBase
{
    /// <summary>
    /// Every class in this file has its own wCmd, and the values run consecutively. GetBytes passes
    /// wCmd to SetHead, so a duplicated value would make two layouts share one command code on the
    /// wire.
    /// </summary>
    public const ushort wCmd = 0x8047;
    /// <summary>
    /// Every class in this file sets this to true, and IsTcp returns it unchanged.
    /// </summary>
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    /// <summary>
    /// Each instance owns its MsgHead. GetBytes hands back the array stored in its innerBuf rather
    /// than a copy made here, so holding one instance across sends reuses that same buffer object.
    /// </summary>
    public MsgHead msgHead = new MsgHead();

    /// <summary>
    /// The constructor calls IncKeyMsgSeq once per construction. It runs even if the instance is
    /// only used for parsing or is never sent.
    /// </summary>
    public AW_SetLoginNoticeRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	// SetHead has to run before any field write, since it receives the length and command for the
	// head. The order of the Write calls below must match the Read order in FromByteArray and the
	// widths summed in GetMsgLen.
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    // Strings are written at a fixed width: 60 for web_user and 25 for sn_code. These same widths
    // appear in every length formula in this file.
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Only HeadFromByte receives arrOffset, and the later Read calls get no offset of their
        // own. HeadFromByte must therefore come first, and the field reads must follow in exactly
        // the order GetBytes wrote them.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	// Returns true regardless of inLen. Nothing here compares inLen with GetMsgLen.
	return true;
    }

    public override void PrepareForResend()
    {
        // Only the sequence ID is touched, through PrepareResendSeqID. Field values stay as they
        // were, so the next GetBytes writes the same body.
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Paging request layout is web_user (60), sn_code (25), offSet (4), num (4). That gives 85 + 4 + 4
/// + 20 = 113, the same as the other three paging requests below.
/// </summary>
public class WA_GetLockChatRoleListPageReq : MsgBase
{
    public const ushort wCmd = 0x8048;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int offSet;
    public int num;
    public MsgHead msgHead = new MsgHead();

    public WA_GetLockChatRoleListPageReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 113;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    // offSet is written before num, and FromByteArray reads them in that order. Swapping one side
    // alone would silently exchange the two values.
    msgHead.Write(offSet);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref offSet);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/// <summary>
/// Each element takes 60 (account) + 8 (uid) + 26 (name) + 4 (lockChatEndTime) = 98 bytes. The
/// MsgStr widths must stay in step with this total, because the page lengths of the result classes
/// multiply it by cap.
/// </summary>
public class RoleAgentInfoItem
{
      [MsgStr(60)]
      public string account;
      public System.UInt64 uid;
      [MsgStr(26)]
      public string name;
      public int lockChatEndTime;
    public static System.UInt16 GetMsgLen()
		{
			return 98;
		}
}
/// <summary>
/// A page result carries the shared prefix, a fixed array of cap RoleAgentInfoItem entries, then
/// num.
/// </summary>
public class AW_GetLockChatRoleListPageRst : MsgBase
{
    public const ushort wCmd = 0x8049;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    /// <summary>
    /// With cap at 1, exactly one item slot is serialized per message.
    /// </summary>
    public const int cap = 1;
    /// <summary>
    /// The array is sized to cap, and the constructor fills every slot, so Write(page) never meets
    /// a null entry in a fresh instance.
    /// </summary>
    public RoleAgentInfoItem[] page = new RoleAgentInfoItem[cap];
    public int num;
    public MsgHead msgHead = new MsgHead();

    public AW_GetLockChatRoleListPageRst()
    {for (int it = 0 ; it < cap ; it++)
{ page[it] = new RoleAgentInfoItem();}msgHead.IncKeyMsgSeq();}

    public override ushort GetMsgLen()
    {
        // With cap 1 this is 85 + 1 * 98 + 4 + 20 = 207. The inner ushort cast wraps in an
        // unchecked context, so cap times the item length must stay below 65536.
        return (ushort)(85 + (ushort)(cap * RoleAgentInfoItem.GetMsgLen()) + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    // The whole page array is written after the prefix. The length formula counts all cap items,
    // so every slot takes space whether or not it is filled.
    msgHead.Write(page);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        // page is passed by ref, so the read may assign a different array to the field than the
        // one the constructor filled.
        msgHead.Read(inByteArray, inLen, ref page);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Same 109-byte layout as AW_SetLoginNoticeRst. It differs only in its command code.
/// </summary>
public class AW_GetLockChatRoleListPageEndRst : MsgBase
{
    public const ushort wCmd = 0x804A;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_GetLockChatRoleListPageEndRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Same 113-byte layout as the chat-role paging request: prefix, offSet, num.
/// </summary>
public class WA_GetLockLoginListPageReq : MsgBase
{
    public const ushort wCmd = 0x804B;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int offSet;
    public int num;
    public MsgHead msgHead = new MsgHead();

    public WA_GetLockLoginListPageReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 113;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(offSet);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref offSet);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/// <summary>
/// Each element takes 4 (id) + 60 (account) + 4 (lockLoginEndTime) + 5 * 8 (role1 to role5) = 108
/// bytes. Adding or removing a role field means updating GetMsgLen here.
/// </summary>
public class AccountAgentInfoItem
{
      public System.UInt32 id;
      [MsgStr(60)]
      public string account;
      public int lockLoginEndTime;
      public System.UInt64 role1;
      public System.UInt64 role2;
      public System.UInt64 role3;
      public System.UInt64 role4;
      public System.UInt64 role5;
    public static System.UInt16 GetMsgLen()
		{
			return 108;
		}
}
/// <summary>
/// Same structure as the chat-role page result, but with AccountAgentInfoItem entries.
/// </summary>
public class AW_GetLockLoginListPageRst : MsgBase
{
    public const ushort wCmd = 0x804C;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public const int cap = 1;
    public AccountAgentInfoItem[] page = new AccountAgentInfoItem[cap];
    public int num;
    public MsgHead msgHead = new MsgHead();

    public AW_GetLockLoginListPageRst()
    {for (int it = 0 ; it < cap ; it++)
{ page[it] = new AccountAgentInfoItem();}msgHead.IncKeyMsgSeq();}

    public override ushort GetMsgLen()
    {
        // 85 + 1 * 108 + 4 + 20 = 217.
        return (ushort)(85 + (ushort)(cap * AccountAgentInfoItem.GetMsgLen()) + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(page);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref page);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// 109-byte end result with prefix and response_code.
/// </summary>
public class AW_GetLockLoginListPageEndRst : MsgBase
{
    public const ushort wCmd = 0x804D;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_GetLockLoginListPageEndRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Paging request with the 113-byte prefix, offSet and num layout.
/// </summary>
public class WA_GetRoleListPageReq : MsgBase
{
    public const ushort wCmd = 0x804E;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int offSet;
    public int num;
    public MsgHead msgHead = new MsgHead();

    public WA_GetRoleListPageReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 113;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(offSet);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref offSet);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Reuses RoleAgentInfoItem, so its length matches the chat-role page result: 85 + 98 + 4 + 20 =
/// 207.
/// </summary>
public class AW_GetRoleListPageRst : MsgBase
{
    public const ushort wCmd = 0x804F;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public const int cap = 1;
    public RoleAgentInfoItem[] page = new RoleAgentInfoItem[cap];
    public int num;
    public MsgHead msgHead = new MsgHead();

    public AW_GetRoleListPageRst()
    {for (int it = 0 ; it < cap ; it++)
{ page[it] = new RoleAgentInfoItem();}msgHead.IncKeyMsgSeq();}

    public override ushort GetMsgLen()
    {
        return (ushort)(85 + (ushort)(cap * RoleAgentInfoItem.GetMsgLen()) + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(page);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref page);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// 109-byte end result for the role list.
/// </summary>
public class AW_GetRoleListPageEndRst : MsgBase
{
    public const ushort wCmd = 0x8050;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_GetRoleListPageEndRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Paging request with the 113-byte layout.
/// </summary>
public class WA_GetAccountListPageReq : MsgBase
{
    public const ushort wCmd = 0x8051;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int offSet;
    public int num;
    public MsgHead msgHead = new MsgHead();

    public WA_GetAccountListPageReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 113;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(offSet);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref offSet);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Carries AccountAgentInfoItem entries, giving the same 217-byte length as the login page result.
/// </summary>
public class AW_GetAccountListPageRst : MsgBase
{
    public const ushort wCmd = 0x8052;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public const int cap = 1;
    public AccountAgentInfoItem[] page = new AccountAgentInfoItem[cap];
    public int num;
    public MsgHead msgHead = new MsgHead();

    public AW_GetAccountListPageRst()
    {for (int it = 0 ; it < cap ; it++)
{ page[it] = new AccountAgentInfoItem();}msgHead.IncKeyMsgSeq();}

    public override ushort GetMsgLen()
    {
        return (ushort)(85 + (ushort)(cap * AccountAgentInfoItem.GetMsgLen()) + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(page);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref page);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// 109-byte end result for the account list.
/// </summary>
public class AW_GetAccountListPageEndRst : MsgBase
{
    public const ushort wCmd = 0x8053;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_GetAccountListPageEndRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Sends the prefix followed by a fixed list of cap UInt64 IDs, with no count field. That gives 85
/// + 45 * 8 + 20 = 465. All 45 slots are always written, and slots the caller leaves unset go out
/// as 0, the default for a new UInt64 array.
/// </summary>
public class WA_GetRoleNameListPageReq : MsgBase
{
    public const ushort wCmd = 0x8054;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    /// <summary>
    /// The request holds 45 IDs, while each AW_GetRoleNameListPageRst page holds only 10
    /// RoleNameInfo entries.
    /// </summary>
    public const int cap = 45;
    public System.UInt64[] roleUIDList = new System.UInt64[cap];
    public MsgHead msgHead = new MsgHead();

    public WA_GetRoleNameListPageReq(){msgHead.IncKeyMsgSeq(); }

    /// <summary>
    /// Hard-coded rather than computed from cap. Changing cap without updating 465 desynchronizes
    /// the length from what GetBytes writes.
    /// </summary>
    public override ushort GetMsgLen()
    {
        return 465;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(roleUIDList);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref roleUIDList);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/// <summary>
/// Each entry takes 8 (roleUid) + 26 (roleName) = 34 bytes.
/// </summary>
public class RoleNameInfo
{
      public System.UInt64 roleUid;
      [MsgStr(26)]
      public string roleName;
    public static System.UInt16 GetMsgLen()
		{
			return 34;
		}
}
/// <summary>
/// Result page holding up to cap RoleNameInfo entries, followed by num.
/// </summary>
public class AW_GetRoleNameListPageRst : MsgBase
{
    public const ushort wCmd = 0x8055;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public const int cap = 10;
    public RoleNameInfo[] page = new RoleNameInfo[cap];
    public int num;
    public MsgHead msgHead = new MsgHead();

    /// <summary>
    /// Allocates all 10 RoleNameInfo slots, so serialization finds no null items.
    /// </summary>
    public AW_GetRoleNameListPageRst()
    {for (int it = 0 ; it < cap ; it++)
{ page[it] = new RoleNameInfo();}msgHead.IncKeyMsgSeq();}

    public override ushort GetMsgLen()
    {
        // 85 + 10 * 34 + 4 + 20 = 449.
        return (ushort)(85 + (ushort)(cap * RoleNameInfo.GetMsgLen()) + 4 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(page);
    msgHead.Write(num);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref page);
        msgHead.Read(inByteArray, inLen, ref num);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

public class AW_GetRoleNameListPageEndRst : MsgBase
{
    public const ushort wCmd = 0x8056;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_GetRoleNameListPageEndRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// The only class here without the web_user and sn_code prefix. Its body is three UInt32 values, 12
/// bytes, so 12 + 20 = 32.
/// </summary>
public class AW_ServerPushReq : MsgBase
{
    public const ushort wCmd = 0x8057;
    public const bool isTCP = true;
    public System.UInt32 pushType;
    public System.UInt32 pushArg0;
    public System.UInt32 pushArg1;
    public MsgHead msgHead = new MsgHead();

    public AW_ServerPushReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 32;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    // Written as pushType, pushArg0, pushArg1, and read back in the same order.
    msgHead.Write(pushType);
    msgHead.Write(pushArg0);
    msgHead.Write(pushArg1);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref pushType);
        msgHead.Read(inByteArray, inLen, ref pushArg0);
        msgHead.Read(inByteArray, inLen, ref pushArg1);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Layout is web_user (60), sn_code (25), account (60), roleUID (8), resType (4), change (4),
/// replace (1). That gives 162 + 20 = 182.
/// </summary>
public class WA_ChangePlayerResourceReq : MsgBase
{
    public const ushort wCmd = 0x8058;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public string account;
    public System.UInt64 roleUID;
    public int resType;
    public int change;
    public bool replace;
    public MsgHead msgHead = new MsgHead();

    public WA_ChangePlayerResourceReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 182;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(60, account);
    msgHead.Write(roleUID);
    msgHead.Write(resType);
    msgHead.Write(change);
    // The bool takes a single byte on the wire, which is why the length ends in an odd number.
    msgHead.Write(replace);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 60, ref account);
        msgHead.Read(inByteArray, inLen, ref roleUID);
        msgHead.Read(inByteArray, inLen, ref resType);
        msgHead.Read(inByteArray, inLen, ref change);
        msgHead.Read(inByteArray, inLen, ref replace);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

public class AW_ChangePlayerResourceRst : MsgBase
{
    public const ushort wCmd = 0x8059;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_ChangePlayerResourceRst(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Layout is web_user (60), sn_code (25), account (60), roleUID (8), sysID (4). That gives 157 + 20
/// = 177.
/// </summary>
public class WA_ResetSysForIDIPReq : MsgBase
{
    public const ushort wCmd = 0x805A;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public string account;
    public System.UInt64 roleUID;
    public System.UInt32 sysID;
    public MsgHead msgHead = new MsgHead();

    public WA_ResetSysForIDIPReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 177;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(60, account);
    msgHead.Write(roleUID);
    msgHead.Write(sysID);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 60, ref account);
        msgHead.Read(inByteArray, inLen, ref roleUID);
        msgHead.Read(inByteArray, inLen, ref sysID);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Reply with the 109-byte prefix plus response_code layout.
/// </summary>
public class AW_ResetSysForIDIPRes : MsgBase
{
    public const ushort wCmd = 0x805B;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_ResetSysForIDIPRes(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 109;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Its length is not a fixed constant. It depends on OperateActionTaskStruct.GetMsgLen, plus 2
/// bytes for job and 1 for isAdd.
/// </summary>
public class WA_AddOperationActionTaskReq : MsgBase
{
    public const ushort wCmd = 0x805C;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    /// <summary>
    /// Initialized at construction, so GetBytes always has an object to write even when the caller
    /// never assigns allTask.
    /// </summary>
    public OperateActionTaskStruct allTask = new OperateActionTaskStruct();
    public System.Int16 job;
    public bool isAdd;
    public MsgHead msgHead = new MsgHead();

    public WA_AddOperationActionTaskReq(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        // The sum is cast to ushort once at the end, so an embedded struct longer than 65535 - 108
        // bytes would wrap the reported length.
        return (ushort)(85 + OperateActionTaskStruct.GetMsgLen() + 2 + 1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    // The embedded struct is written between sn_code and job. FromByteArray reads it at the same
    // point, so its serialized size must equal its GetMsgLen.
    msgHead.Write(allTask);
    msgHead.Write(job);
    msgHead.Write(isAdd);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref allTask);
        msgHead.Read(inByteArray, inLen, ref job);
        msgHead.Read(inByteArray, inLen, ref isAdd);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Reply layout is prefix, activityID (2), response_code (4). That gives 85 + 2 + 4 + 20 = 111.
/// </summary>
public class AW_AddOperationActionTaskRes : MsgBase
{
    public const ushort wCmd = 0x805D;
    public const bool isTCP = true;
    public string web_user;
    public string sn_code;
    public System.UInt16 activityID;
    public int response_code;
    public MsgHead msgHead = new MsgHead();

    public AW_AddOperationActionTaskRes(){msgHead.IncKeyMsgSeq(); }

    public override ushort GetMsgLen()
    {
        return 111;
    }

    public override bool IsTcp()
    {
        return isTCP; 
    }

    public override byte[] GetBytes()
    {
	msgHead.SetHead((ushort)GetMsgLen(), wCmd);
    msgHead.Write(60, web_user);
    msgHead.Write(25, sn_code);
    // activityID comes before response_code on both the write and read side. Reordering only one
    // side would split the 6 bytes wrongly.
    msgHead.Write(activityID);
    msgHead.Write(response_code);
    return msgHead.innerBuf;
    }
    // Invoked After Receive
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref activityID);
        msgHead.Read(inByteArray, inLen, ref response_code);
	return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
