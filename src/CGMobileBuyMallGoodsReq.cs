/*
 * Builds and parses the TCP message with command 710, which carries goods id, goods count, an
 * auto-buy flag, an item id and a total cost. The five fields are written and read in exactly that
 * order, and that order defines the wire layout.
 */
using System;

public class CGMobileBuyMallGoodsReq : MsgBase
{
	public const ushort wCmd = 710;
	public const bool isTCP = true;

	public uint goodsId;
    public uint goodsCount;    
    public bool autoBuyGoods;
    public uint itemId;
    public uint totalCost;       
	
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileBuyMallGoodsReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 37 = 20 header bytes + four uints at 4 bytes each + one bool byte, that is 20 + 16 + 1.
        return 37;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 710);
        msgHead.Write(goodsId);
        msgHead.Write(goodsCount);
        msgHead.Write(autoBuyGoods);
        msgHead.Write(itemId);
        msgHead.Write(totalCost);
		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref goodsId);
        msgHead.Read(inByteArray, inLen, ref goodsCount);
        msgHead.Read(inByteArray, inLen, ref autoBuyGoods);
        msgHead.Read(inByteArray, inLen, ref itemId);
        msgHead.Read(inByteArray, inLen, ref totalCost);	
		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
