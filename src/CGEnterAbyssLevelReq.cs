/*
 * Builds and parses the TCP message with command 826: a uint level index, then a bool, after the
 * message header. GetBytes and FromByteArray must handle the fields in the same order.
 */
using System;

public class CGEnterAbyssLevelReq : MsgBase
{
	public const ushort wCmd = 826;
	public const bool isTCP = true;

    public uint levelIndex;
    public bool addBuff;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGEnterAbyssLevelReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 25 is 20 header bytes plus 4 for the uint and 1 for the bool.
        return 25;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 826);
        msgHead.Write(levelIndex);
        msgHead.Write(addBuff);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref levelIndex);
        msgHead.Read(inByteArray, inLen, ref addBuff);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
