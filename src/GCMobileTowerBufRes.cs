/*
 * Builds and parses the TCP message with command 806. It returns a uint bufID and an Int32 result,
 * in that order, after the header.
 */
using System;


public class GCMobileTowerBufRes : MsgBase
{
    public const ushort wCmd = 806;
    public const bool isTCP = true;

    public uint bufID;
    public Int32 result;

    public MsgHead msgHead = new MsgHead();

    public GCMobileTowerBufRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 28 = 20 header bytes + 4 for bufID + 4 for result. Each added field must be counted here
        // as well.
        return 28;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 806);
        msgHead.Write(bufID);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref bufID);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
