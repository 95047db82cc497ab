/*
 * Request with command 32775 carrying ten ServerIdentity entries, two bool flags, and web_user and
 * sn_code in fixed 60- and 25-byte slots. The constructor fills all ten slots so Write never meets
 * a null entry. GetBytes and FromByteArray then walk the fields in declaration order after the
 * head.
 */
using UnityEngine;
using System;

public class WA_ShutdownGameServerReq : MsgBase
{
    public const UInt16 wCmd = 32775;
    public const bool isTCP = true;
    /// <summary>
    /// Ten slots, which the length sum counts as 10 × 8 bytes.
    /// </summary>
    public ServerIdentity[] server_list = new ServerIdentity[10];
    public bool all_ingroup_srv;
    public bool all_cross_srv;
    public string web_user;
    public string sn_code;
    public MsgHead msgHead = new MsgHead();

    public WA_ShutdownGameServerReq()
    {
        for (int i = 0; i < 10; ++i)
        {
            server_list[i] = new ServerIdentity();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 10 × 8 = 80 for server_list, + 1 + 1 for the two bools, + 60 + 25 for the strings, + 20
         // base bytes, giving 187.
         return (UInt16) ((ushort)(10) * ServerIdentity.GetMsgLen() + 1 + 1 + 60 + 25 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(server_list);
        msgHead.Write(all_ingroup_srv);
        msgHead.Write(all_cross_srv);
        // Same widths as in WA_QueryServerStatusReq. FromByteArray must repeat 60 and 25 for both
        // strings to line up.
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
