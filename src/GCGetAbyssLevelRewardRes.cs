/*
 * Builds and parses the TCP message with command 694. Its only payload is the signed Int32 result
 * after the header.
 */
using System;

public class GCGetAbyssLevelRewardRes : MsgBase
{
	public const ushort wCmd = 694;
	public const bool isTCP = true;

	public Int32 result;
	
	public MsgHead msgHead = new MsgHead();
	
	public GCGetAbyssLevelRewardRes()
	{
		// The constructor advances the key message sequence once for each new instance.
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 24 = 20 header bytes + 4 for result.
        return 24;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 694);
		msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray, inLen, ref result);
		
		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
