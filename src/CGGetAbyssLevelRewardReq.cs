/*
 * Builds and parses the TCP message with command 693, which carries one uint level index after the
 * header. GetBytes writes the header before the field, and FromByteArray reads them back in the
 * same order.
 */
using System;

public class CGGetAbyssLevelRewardReq : MsgBase
{
	public const ushort wCmd = 693;
	public const bool isTCP = true;

    public uint levelIndex;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGGetAbyssLevelRewardReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        return 24;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		// The literal 693 repeats wCmd, so the two must change together.
		msgHead.SetHead(GetMsgLen(), 693);
        msgHead.Write(levelIndex);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref levelIndex);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
