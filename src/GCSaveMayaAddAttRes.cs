/*
 * Builds and parses the TCP message with command 802: limbGroup and holeIdx, then three
 * HoleAttInMayaSys entries, then result. The constructor fills all three array slots before
 * advancing the sequence. The count of 3 appears in the field, the loop and GetMsgLen, and all
 * three must agree.
 */
using System;

public class GCSaveMayaAddAttRes : MsgBase
{
    public const ushort wCmd = 802;
    public const bool isTCP = true;

    public Int32 limbGroup;
    public uint holeIdx;
    public Int32 result;

    public MsgHead msgHead = new MsgHead();
    public HoleAttInMayaSys[] attribute = new HoleAttInMayaSys[3];  // 洞中的属性

    public GCSaveMayaAddAttRes()
    {

        for (int i = 0; i < 3; i++)
        {
            attribute[i] = new HoleAttInMayaSys();
        }
        msgHead.IncKeyMsgSeq();
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // The total is 3 × HoleAttInMayaSys.GetMsgLen() + 32, made up of 4 + 4 for the two ids, 4
        // for result and 20 for the header.
        return (ushort)(sizeof(Int32) + sizeof(uint) + (ushort)(3 * HoleAttInMayaSys.GetMsgLen()) + sizeof(Int32) + 20);
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
        msgHead.SetHead(GetMsgLen(), 802);
        msgHead.Write(limbGroup);
        msgHead.Write(holeIdx);
        msgHead.Write(attribute);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref limbGroup);
        msgHead.Read(inByteArray, inLen, ref holeIdx);
        msgHead.Read(inByteArray, inLen, ref attribute);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
