/*
 * Builds and parses the TCP message with command 689, which carries a level index, a fight number
 * and two bool flags, sweep and isSuccess. GetBytes and FromByteArray visit these fields in
 * declared order, so reordering one side alone would misalign every later field.
 */
using System;

public class CGPassAbyssLevelReq : MsgBase
{
	public const ushort wCmd = 689;
	public const bool isTCP = true;

    public uint levelIndex;
    public uint fightNum;
    public bool sweep;
    public bool isSuccess;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGPassAbyssLevelReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 30 = 20 header bytes + 4 + 4 for the two uints + 1 + 1 for the two bools.
        return 30;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 689);
        msgHead.Write(levelIndex);
        msgHead.Write(fightNum);
        msgHead.Write(sweep);
	    msgHead.Write(isSuccess);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref levelIndex);
        msgHead.Read(inByteArray, inLen, ref fightNum);
        msgHead.Read(inByteArray, inLen, ref sweep);
        msgHead.Read(inByteArray, inLen, ref isSuccess);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
