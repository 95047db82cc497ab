/*
 * Result message with command 711 holding a response code, an autoBuyGoods flag, and a goods id
 * and count. GetBytes writes the four values in declaration order after the head, and
 * FromByteArray reads them back in that same order.
 */
using UnityEngine;
using System;

public class GCMobileBuyMallGoodsRst : MsgBase
{
    public const UInt16 wCmd = 711;
    public const bool isTCP = true;
    public Int32 responseCode;
    public bool autoBuyGoods;
    public UInt32 goodsId;
    public UInt32 goodsCount;
    public MsgHead msgHead = new MsgHead();

    public GCMobileBuyMallGoodsRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
         // 33 is 20 base bytes + 4 for responseCode + 1 for autoBuyGoods + 4 for goodsId + 4 for
         // goodsCount.
         return 33;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);

        msgHead.Write(responseCode);
        // The length counts no padding after this 1-byte bool, so the 4-byte fields on either side
        // sit at odd offsets relative to each other.
        msgHead.Write(autoBuyGoods);
        msgHead.Write(goodsId);
        msgHead.Write(goodsCount);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref responseCode);
        msgHead.Read(inByteArray, inLen, ref autoBuyGoods);
        msgHead.Read(inByteArray, inLen, ref goodsId);
        msgHead.Read(inByteArray, inLen, ref goodsCount);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
