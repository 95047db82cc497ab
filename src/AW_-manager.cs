/*
 * Fixed-layout TCP messages for server startup, download and deploy, broadcast creation, query,
 * listing and deletion, player kicks, and account and role lookups, each with a matching result
 * message. Every class derives from MsgBase and owns one MsgHead. GetBytes sets up the head from
 * GetMsgLen and wCmd, writes the fields in a fixed order and returns the head's innerBuf.
 * FromByteArray parses the head and reads the same fields back in the same order and widths. Each
 * GetMsgLen equals the summed field widths plus 20 bytes, so that number and the Write and Read
 * widths have to change together.
 */
using System;

/// <summary>
/// Result laid out as a 4-byte response_code followed by three fixed-width strings.
/// AW_StartupGameServerRst, AW_DownloadGameServerRst and AW_DeployGameServerRst use the identical
/// layout and length.
/// </summary>
public class AW_ShutdownGameServerRst : MsgBase
{
    /// <summary>
    /// SetHead writes this code into the head in GetBytes. It is the only value that differs
    /// between this class and the three other 173-byte server-operation results, and every class
    /// here has a distinct value.
    /// </summary>
    public const ushort wCmd = 32776;
    public const bool isTCP = true;

    /// <summary>
    /// Owned by this instance alone. GetBytes and FromByteArray both work through it, and GetBytes
    /// hands back its innerBuf.
    /// </summary>
    public MsgHead msgHead = new MsgHead();
    public Int32 response_code;              //返回结果，错误码
    public string web_user;                 //开服的Web用户
    public string sn_code;                  //校验码
    public string selfAgentIP;              //自己的代理IP
    /// <summary>
    /// Every new instance calls IncKeyMsgSeq on its own head at construction, whether it will be
    /// filled and sent or filled by FromByteArray from received bytes.
    /// </summary>
    public AW_ShutdownGameServerRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override UInt16 GetMsgLen()
    {
        // The fields take 153 bytes: 4 for the Int32, then 60, 25 and 64 for the strings. Adding
        // 20 gives 173. Changing any width passed to Write or Read below means changing this
        // number too.
        return 173;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        // The head receives the total length and command before any field is written. The writes
        // that follow set the wire order, which FromByteArray repeats exactly.
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        // Each string occupies the width given as the first argument, here 60, 25 and 64. These
        // match the widths FromByteArray passes to Read.
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(64, selfAgentIP);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // arrOffset goes to HeadFromByte alone; the Read calls that follow take just the array and
        // inLen. The method returns true in every case.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 64, ref selfAgentIP);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Startup request carrying an array of ten ServerIdentity entries, two flags and two strings. Its
/// length is computed from ServerIdentity.GetMsgLen rather than fixed.
/// </summary>
public class WA_StartupGameServerReq : MsgBase
{
    public const ushort wCmd = 32777;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_StartupGameServerReq()
    {
        // Field initializers run before the constructor body even though server_list is declared
        // below, so the array already exists here. Filling all 10 slots means each slot holds an
        // object when the instance is first written or read.
        for (int iFor = 0; iFor < 10; ++iFor)
            server_list[iFor] = new ServerIdentity();

        msgHead.IncKeyMsgSeq();
    }
    /// <summary>
    /// The array size, the loop bound in the constructor and the factor of 10 in GetMsgLen have to
    /// agree, or the written list and the declared length drift apart.
    /// </summary>
    public ServerIdentity[] server_list = new ServerIdentity[10];               //服务器标识
    public bool all_ingroup_srv;                //组内的所有服务器
    public bool all_cross_srv;                  //跨服务器
    public string web_user;                 //开服的Web用户
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // Ten identities, two 1-byte flags, 60 and 25 for the strings, then 20 more. For example,
        // if ServerIdentity.GetMsgLen returned 10, the total would be 100 + 1 + 1 + 60 + 25 + 20 =
        // 207. The ushort casts wrap silently if the sum passes 65535.
        return (ushort)((ushort)(10 * ServerIdentity.GetMsgLen()) + 1 + 1 + 60 + 25 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The whole array goes first, ahead of the two flags. FromByteArray reads it back by ref
        // into the same field.
        msgHead.Write(server_list);
        msgHead.Write(all_ingroup_srv);
        msgHead.Write(all_cross_srv);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref server_list);
        msgHead.Read(inByteArray, inLen, ref all_ingroup_srv);
        msgHead.Read(inByteArray, inLen, ref all_cross_srv);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Result with wCmd one above WA_StartupGameServerReq. Its byte layout and 173-byte length are
/// identical to AW_ShutdownGameServerRst.
/// </summary>
public class AW_StartupGameServerRst : MsgBase
{
    public const ushort wCmd = 32778;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_StartupGameServerRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //返回结果，错误码
    public string web_user;                 //开服的Web用户
    public string sn_code;                  //校验码
    public string selfAgentIP;              //自己的代理IP
    public override UInt16 GetMsgLen()
    {
        return 173;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(64, selfAgentIP);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 64, ref selfAgentIP);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Download request carrying a package name, an FTP location and credentials, an overwrite flag and
/// two scope flags. It is written in the same order as the fields are declared.
/// </summary>
public class WA_DownloadGameServerReq : MsgBase
{
    public const ushort wCmd = 32779;
    public const bool isTCP = true;

    public string pkg_name;                 //包名
    public string ftp_url;                  //FTP地址
    public bool rewrite_existed;
    public string ftp_usr;                  //FTP用户名
    public string ftp_psw;                  //FTP密码
    public string web_user;                 //开服的Web用户
    public string sn_code;                  //校验码
    public bool all_ingroup_srv;                //组内的所有服务器
    public bool all_cross_srv;                  //跨服务器
    public MsgHead msgHead = new MsgHead();
    public WA_DownloadGameServerReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override UInt16 GetMsgLen()
    {
        // The fields take 128 + 210 + 1 + 32 + 22 + 60 + 25 + 1 + 1 = 480 bytes. Adding 20 gives
        // 500.
        return 500;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(128, pkg_name);
        msgHead.Write(210, ftp_url);
        // The overwrite flag is a single byte between the URL and the user name. It has to stay at
        // this position in both GetBytes and FromByteArray, or every later field shifts by one
        // byte.
        msgHead.Write(rewrite_existed);
        msgHead.Write(32, ftp_usr);
        msgHead.Write(22, ftp_psw);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(all_ingroup_srv);
        msgHead.Write(all_cross_srv);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 128, ref pkg_name);
        msgHead.Read(inByteArray, inLen, 210, ref ftp_url);
        msgHead.Read(inByteArray, inLen, ref rewrite_existed);
        msgHead.Read(inByteArray, inLen, 32, ref ftp_usr);
        msgHead.Read(inByteArray, inLen, 22, ref ftp_psw);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref all_ingroup_srv);
        msgHead.Read(inByteArray, inLen, ref all_cross_srv);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Download result with the same four fields, order and 173 bytes as the other server-operation
/// results. It is told apart only by wCmd 32780.
/// </summary>
public class AW_DownloadGameServerRst : MsgBase
{
    public const ushort wCmd = 32780;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_DownloadGameServerRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //返回结果，错误码
    public string web_user;                 //开服的Web用户
    public string sn_code;                  //校验码
    public string selfAgentIP;              //自己的代理IP
    public override UInt16 GetMsgLen()
    {
        return 173;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(64, selfAgentIP);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 64, ref selfAgentIP);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}


/// <summary>
/// Deploy request with a package name and package password instead of FTP details. Here web_user
/// leads the layout, whereas the download request writes it after the FTP fields.
/// </summary>
public class WA_DeployGameServerReq : MsgBase
{
    public const ushort wCmd = 32781;
    public const bool isTCP = true;

    public string web_user;                 //开服的Web用户
    public string pkg_name;                 //包名
    public string pkg_psw;                  //包密码
    public string sn_code;                  //校验码
    public bool all_ingroup_srv;                //组内的所有服务器
    public bool all_cross_srv;                  //跨服务器
    public MsgHead msgHead = new MsgHead();
    public WA_DeployGameServerReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override UInt16 GetMsgLen()
    {
        // The strings take 60 + 128 + 64 + 25 and the two flags take 1 + 1, which is 279. Adding
        // 20 gives 299.
        return 299;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, web_user);
        msgHead.Write(128, pkg_name);
        msgHead.Write(64, pkg_psw);
        msgHead.Write(25, sn_code);
        msgHead.Write(all_ingroup_srv);
        msgHead.Write(all_cross_srv);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 128, ref pkg_name);
        msgHead.Read(inByteArray, inLen, 64, ref pkg_psw);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref all_ingroup_srv);
        msgHead.Read(inByteArray, inLen, ref all_cross_srv);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Deploy result with the shared 173-byte server-operation layout; only wCmd 32782 differs.
/// </summary>
public class AW_DeployGameServerRst : MsgBase
{
    public const ushort wCmd = 32782;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_DeployGameServerRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //返回结果，错误码
    public string web_user;                 //开服的Web用户
    public string sn_code;                  //校验码
    public string selfAgentIP;              //自己的代理IP
    public override UInt16 GetMsgLen()
    {
        return 173;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(64, selfAgentIP);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, 64, ref selfAgentIP);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Broadcast creation request wrapping one BroadcastInfo_CSharp. Its length uses that type's static
/// GetMsgLen, so this size follows any change to that type.
/// </summary>
public class WA_CreateBroadcastReq : MsgBase
{
    public const ushort wCmd = 32783;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_CreateBroadcastReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    /// <summary>
    /// Created with the instance so FromByteArray has an object to pass by ref. Because the
    /// parameter is ref, Read is able to replace it with another instance.
    /// </summary>
    public BroadcastInfo_CSharp broadcast = new BroadcastInfo_CSharp();                  //广播消息结构
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public uint sequence;                   //消息流水号
    public override UInt16 GetMsgLen()
    {
        // Broadcast size, plus 60 + 25 for the strings, 4 for sequence and 20. With a 200-byte
        // broadcast, that comes to 309.
        return (ushort)(BroadcastInfo_CSharp.GetMsgLen() + 60 + 25 + sizeof(UInt32) + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(broadcast);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        // sequence is written last, after both strings. AW_CreateBroadcastRst also has a uint
        // sequence field, placed last there as well.
        msgHead.Write(sequence);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref broadcast);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref sequence);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Result of broadcast creation. It adds two 4-byte values after the usual code and strings.
/// </summary>
public class AW_CreateBroadcastRst : MsgBase
{
    public const ushort wCmd = 32784;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_CreateBroadcastRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //错误码
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    /// <summary>
    /// Written after sn_code and before sequence, as an unsigned 4-byte value.
    /// </summary>
    public uint boardcast_id;               //广播ID
    public uint sequence;                   //消息流水号
    public override UInt16 GetMsgLen()
    {
        // 4 for response_code, 60 + 25 for the strings, and 4 + 4 for the two uints make 97.
        // Adding 20 gives 117.
        return 117;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(boardcast_id);
        msgHead.Write(sequence);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref boardcast_id);
        msgHead.Read(inByteArray, inLen, ref sequence);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Query request holding a time range and the two strings.
/// </summary>
public class WA_QueryBroadcastReq : MsgBase
{
    public const ushort wCmd = 32785;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_QueryBroadcastReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public uint nBeginTime;                  //起始时间，0表示无限制
    public uint nEndTime;                    //截至时间，0表示无限制
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // Two 4-byte times, then 60 + 25, make 93 bytes. Adding 20 gives 113.
        return 113;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The begin time goes before the end time. Swapping the writes without swapping the reads
        // in FromByteArray would exchange the two bounds when parsed.
        msgHead.Write(nBeginTime);
        msgHead.Write(nEndTime);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref nBeginTime);
        msgHead.Read(inByteArray, inLen, ref nEndTime);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Reply to a broadcast query holding only a code and the two strings. No broadcast entry is in
/// this layout; AW_BroadcastListRst is the class here that holds one.
/// </summary>
public class AW_QueryBroadcastRst : MsgBase
{
    public const ushort wCmd = 32786;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_QueryBroadcastRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //错误码
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // 4 + 60 + 25 = 89, plus 20 gives 109. AW_KickAllPlayerRst and AW_KickOnePlayerRst share
        // this exact layout.
        return 109;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Holds one broadcast entry per message, alongside nTotalCount and nCurrentIndex. For a total of
/// 3, the index values would be 0, 1 and 2.
/// </summary>
public class AW_BroadcastListRst : MsgBase
{
    public const ushort wCmd = 32787;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_BroadcastListRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                              //GM客户端用户名
    public uint nTotalCount;                            //消息中总共包含多少条广播
    public uint nCurrentIndex;                           //当前数据在总数据中的索引, 由0开始编号
    public BroadcastInfo_CSharp stBroadcast = new BroadcastInfo_CSharp();                     //广播消息实体
    public string sn_code;                              //校验码
    public override UInt16 GetMsgLen()
    {
        // 68 is 60 for web_user plus the two 4-byte counters. The broadcast size, 25 for sn_code
        // and 20 follow.
        return (ushort)(68 + BroadcastInfo_CSharp.GetMsgLen() + 25 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Unlike the other results, web_user leads here and there is no response_code. Both
        // counters come before the entry, and sn_code comes after it.
        msgHead.Write(60, web_user);
        msgHead.Write(nTotalCount);
        msgHead.Write(nCurrentIndex);
        msgHead.Write(stBroadcast);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref nTotalCount);
        msgHead.Read(inByteArray, inLen, ref nCurrentIndex);
        msgHead.Read(inByteArray, inLen, ref stBroadcast);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Deletion request naming one broadcast by its 4-byte id.
/// </summary>
public class WA_DeleteBroadcastReq : MsgBase
{
    public const ushort wCmd = 32788;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_DeleteBroadcastReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public uint broadcast_id;           //要删除的广播ID
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // 4 for broadcast_id plus 60 + 25 for the strings makes 89; adding 20 gives 109. Several
        // results share this total with a different field order, so the length alone does not
        // identify the message.
        return 109;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(broadcast_id);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref broadcast_id);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Deletion result repeating the id alongside the code and strings.
/// </summary>
public class AW_DeleteBroadcastRst : MsgBase
{
    public const ushort wCmd = 32789;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_DeleteBroadcastRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //错误码
    public string web_user;                 //GM客户端用户名
    public uint broadcast_id;           //要删除的广播ID
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // 4 + 60 + 4 + 25 = 93, plus 20 gives 113.
        return 113;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        // broadcast_id is written third here but first in WA_DeleteBroadcastReq. Each class keeps
        // its own order in both GetBytes and FromByteArray.
        msgHead.Write(broadcast_id);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref broadcast_id);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Request carrying only the two strings and no target. Its wCmd 32792 is above the single-player
/// pair 32790 and 32791, though this class comes first in the file.
/// </summary>
public class WA_KickAllPlayerReq : MsgBase
{
    public const ushort wCmd = 32792;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_KickAllPlayerReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // 60 + 25 = 85, plus 20 gives 105, the smallest fixed length among these messages.
        return 105;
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
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Result with the same layout and 109-byte length as AW_QueryBroadcastRst and AW_KickOnePlayerRst.
/// Only wCmd 32793 tells them apart.
/// </summary>
public class AW_KickAllPlayerRst : MsgBase
{
    public const ushort wCmd = 32793;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_KickAllPlayerRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //错误码
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        return 109;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Request that picks one player by two numeric ids and attaches a reason text.
/// </summary>
public class WA_KickOnePlayerReq : MsgBase
{
    public const ushort wCmd = 32790;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_KickOnePlayerReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                 //GM客户端用户名
    public uint gateSrvIndex;                    //玩家所属的网关服务器ID
    public uint gatePlayerId;                    //玩家的网关ID
    public string pszReason;                    //踢出原因
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        // 60 + 4 + 4 + 64 + 25 = 157, plus 20 gives 177.
        return 177;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, web_user);
        // The target is given by the pair of 4-byte ids, gateSrvIndex first and gatePlayerId
        // second. FromByteArray reads them in that same order.
        msgHead.Write(gateSrvIndex);
        msgHead.Write(gatePlayerId);
        // The reason occupies a fixed 64-byte slot between the ids and sn_code.
        msgHead.Write(64, pszReason);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref gateSrvIndex);
        msgHead.Read(inByteArray, inLen, ref gatePlayerId);
        msgHead.Read(inByteArray, inLen, 64, ref pszReason);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Result with wCmd one above WA_KickOnePlayerReq. It repeats neither id, only the code and the two
/// strings.
/// </summary>
public class AW_KickOnePlayerRst : MsgBase
{
    public const ushort wCmd = 32791;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_KickOnePlayerRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public Int32 response_code;              //错误码
    public string web_user;                 //GM客户端用户名
    public string sn_code;                  //校验码
    public override UInt16 GetMsgLen()
    {
        return 109;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(response_code);
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Account lookup request naming the target account by a string the same width as web_user.
/// </summary>
public class WA_QueryAccountInfoReq : MsgBase
{
    public const ushort wCmd = 32796;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_QueryAccountInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                 //GM客户端用户名
    public string target_account;               //目标账户名
    public string sn_code;                 //校验码
    public override UInt16 GetMsgLen()
    {
        // Two 60-byte names plus 25 make 145. Adding 20 gives 165.
        return 165;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, web_user);
        msgHead.Write(60, target_account);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 60, ref target_account);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Account lookup result whose length depends on GMQryAccountInfoRst.GetMsgLen. Here response_code
/// follows the account block instead of leading, as it does in most results here.
/// </summary>
public class AW_QueryAccountInfoRst : MsgBase
{
    public const ushort wCmd = 32797;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_QueryAccountInfoRst()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                 //GM客户端用户名
    /// <summary>
    /// Pre-created so the ref Read has an instance. GetBytes writes whatever it holds regardless of
    /// response_code.
    /// </summary>
    public GMQryAccountInfoRst account_info = new GMQryAccountInfoRst();             //账户信息
    public Int32 response_code;              //错误码
    public string sn_code;                 //校验码
    public override UInt16 GetMsgLen()
    {
        // 60, plus the account block, plus 4 for sizeof(int), plus 25 and 20. An account block of
        // 100 bytes gives 209.
        return (ushort)(60 + GMQryAccountInfoRst.GetMsgLen() + sizeof(int) + 25 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, web_user);
        msgHead.Write(account_info);
        msgHead.Write(response_code);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref account_info);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Role lookup request with both a name field and an 8-byte UID.
/// </summary>
public class WA_QueryRoleInfoReq : MsgBase
{
    public const ushort wCmd = 32798;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public WA_QueryRoleInfoReq()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                 //GM客户端用户名
    public string targetRole;                   //查询目标角色名
    public UInt64 roleUid;                       //查询目标角色UID
    public string sn_code;                 //校验码
    public override UInt16 GetMsgLen()
    {
        // 60 + 26 + 8 (roleUid) + 25 = 119, plus 20 gives 139.
        return 139;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, web_user);
        // The name and the UID are both written every time. The layout keeps a slot for each,
        // whichever one the caller fills.
        msgHead.Write(26, targetRole);
        msgHead.Write(roleUid);
        msgHead.Write(25, sn_code);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, 26, ref targetRole);
        msgHead.Read(inByteArray, inLen, ref roleUid);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Role lookup result: fixed fields followed by a GMQryRoleInfoRst_BasicInfo block sized by that
/// type's own GetMsgLen.
/// </summary>
public class AW_QueryRoleInfoRst_Begin : MsgBase
{
    public const ushort wCmd = 32799;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public AW_QueryRoleInfoRst_Begin()
    {
        msgHead.IncKeyMsgSeq();
    }
    public string web_user;                 //GM客户端用户名
    public Int32 response_code;              //错误码
    public string accountName;              //角色所属账号的名称
    public string roleName;                 //查询目标角色名
    public UInt64 roleUid;                       //查询目标角色UID
    public bool isOnline;                       //查询目标角色是否在线
    public Int32 createRoleTime;             //角色创建时间
    public string sn_code;                 //校验码
    public GMQryRoleInfoRst_BasicInfo basicInfo = new GMQryRoleInfoRst_BasicInfo();
    public override UInt16 GetMsgLen()
    {
        // 188 is 60 + 4 + 60 + 26 + 8 + 1 + 4 + 25 for the fields before basicInfo, with isOnline
        // counted as 1 byte. A 50-byte basicInfo would give 258.
        return (ushort)(188 + GMQryRoleInfoRst_BasicInfo.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(60, web_user);
        msgHead.Write(response_code);
        msgHead.Write(60, accountName);
        msgHead.Write(26, roleName);
        msgHead.Write(roleUid);
        msgHead.Write(isOnline);
        msgHead.Write(createRoleTime);
        msgHead.Write(25, sn_code);
        // basicInfo is written last, after sn_code. In the account result, by contrast, the nested
        // block comes before the code and sn_code.
        msgHead.Write(basicInfo);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref response_code);
        msgHead.Read(inByteArray, inLen, 60, ref accountName);
        msgHead.Read(inByteArray, inLen, 26, ref roleName);
        msgHead.Read(inByteArray, inLen, ref roleUid);
        msgHead.Read(inByteArray, inLen, ref isOnline);
        msgHead.Read(inByteArray, inLen, ref createRoleTime);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);
        msgHead.Read(inByteArray, inLen, ref basicInfo);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
