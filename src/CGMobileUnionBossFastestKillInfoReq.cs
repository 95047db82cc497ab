/*
 * Builds and parses the TCP message with command 1151. It carries only the bool unusedArg after
 * the header, so each packet is 21 bytes.
 */
using System;

public class CGMobileUnionBossFastestKillInfoReq : MsgBase
{
	public const ushort wCmd = 1151;
	public const bool isTCP = true;

	public bool unusedArg;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileUnionBossFastestKillInfoReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        return 21;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		// The command literal must match wCmd, 1151, or the header would carry a different command
		// number.
		msgHead.SetHead(GetMsgLen(), 1151);
		msgHead.Write(unusedArg);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray, inLen, ref unusedArg);
		
		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
