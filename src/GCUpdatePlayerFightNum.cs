/*
 * Builds and parses the TCP message with command 803, which carries three Int32 values in this
 * order: curFightNum, curDisplayFightNum and curFightNumWithoutPet.
 */
using System;

public class GCUpdatePlayerFightNum : MsgBase
{
	public const ushort wCmd = 803;
	public const bool isTCP = true;

	public Int32 curFightNum;
    public Int32 curDisplayFightNum;
    public Int32 curFightNumWithoutPet;
    
	public MsgHead msgHead = new MsgHead();
	
	public GCUpdatePlayerFightNum()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 32 = 20 header bytes + 3 × 4. All three values are signed 32-bit, so no byte-sized field
        // alters the sum.
        return 32;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 803);
        msgHead.Write(curFightNum);
        msgHead.Write(curDisplayFightNum);
        msgHead.Write(curFightNumWithoutPet);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref curFightNum);
        msgHead.Read(inByteArray, inLen, ref curDisplayFightNum);
        msgHead.Read(inByteArray, inLen, ref curFightNumWithoutPet);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
