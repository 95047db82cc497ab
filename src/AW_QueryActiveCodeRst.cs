/*
 * Packs web_user, response_code, an ActiveCodeData record and sn_code into a TCP message of
 * command 32823 and parses them back in that order. The record is sized by
 * ActiveCodeData.GetMsgLen, so this message's length and the offset of sn_code both follow that
 * type.
 */
using System;

public class AW_QueryActiveCodeRst : MsgBase
{
    public const UInt16 wCmd = 32823;

    public const bool isTCP = true;

    public string web_user;
    public Int32 response_code;
    public ActiveCodeData record = new ActiveCodeData();
    public string sn_code;


    public MsgHead msgHead = new MsgHead();

    public AW_QueryActiveCodeRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // 64 is web_user's 60 plus the four-byte response_code; then come the record, 25 for
        // sn_code and 20.
        return (UInt16)(64 + ActiveCodeData.GetMsgLen() + 25 +20);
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
        msgHead.Write(record);
        msgHead.Write(25, sn_code);


        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, 60, ref web_user);
        msgHead.Read(inByteArray, inLen, ref response_code);
        // record goes by ref, so after parsing the field holds whatever instance the reader leaves
        // there.
        msgHead.Read(inByteArray, inLen,  ref record);
        msgHead.Read(inByteArray, inLen, 25, ref sn_code);

        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
