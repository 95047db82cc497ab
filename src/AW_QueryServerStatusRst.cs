/*
 * Server status reply with command 32772. It holds twelve ServerStatusData records, a response
 * code and three fixed-width strings. The constructor fills every array slot so serialising never
 * meets a null entry. GetBytes and FromByteArray walk the fields in one shared order, which the
 * size sum in GetMsgLen mirrors.
 */
using UnityEngine;
using System;

public class AW_QueryServerStatusRst : MsgBase
{
    public const UInt16 wCmd = 32772;
    public const bool isTCP = true;
    public ServerStatusData[] server_data = new ServerStatusData[10 + 2];
    public Int32 response_code;
    public string web_user;
    public string sn_code;
    public string selfAgentIP;
    public MsgHead msgHead = new MsgHead();

    public AW_QueryServerStatusRst()
    {
        for(int i = 0; i < (10 + 2); ++i)
        {
            server_data[i] = new ServerStatusData();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // ServerStatusData reports 24 bytes, so 12 × 24 = 288, plus 4 for response_code, plus 60
         // + 25 + 64 for the strings, plus 20 base bytes, which gives 461.
         return (UInt16) ((ushort)(10 + 2) * ServerStatusData.GetMsgLen() + 4 + 60 + 25 + 64 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(server_data);
        msgHead.Write(response_code);
        // The widths 60, 25 and 64 are fixed slots, and the Read calls below must repeat them
        // exactly.
        msgHead.Write(60, web_user);
        msgHead.Write(25, sn_code);
        msgHead.Write(64, selfAgentIP);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref server_data);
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
