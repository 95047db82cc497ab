/*
 * Builds and parses the TCP message with command 1148, which carries exactly two
 * MobileUnionFightDieData entries after the header.
 */
using System;

public class GCMobileUnionFightDieDataNtf : MsgBase
{
    public const ushort wCmd = 1148;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public MobileUnionFightDieData[] dieInfos = new MobileUnionFightDieData[2];

    public GCMobileUnionFightDieDataNtf()
    {

        // Both slots are filled here. The count of 2 must equal the one in the field and the one
        // in GetMsgLen.
        for (int i = 0; i < 2; i++)
        {
            dieInfos[i] = new MobileUnionFightDieData();
        }
        msgHead.IncKeyMsgSeq();
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // The length is 2 × MobileUnionFightDieData.GetMsgLen() + 20, so any change to that type's
        // size changes this message's size.
        return (ushort)((ushort)(2 * MobileUnionFightDieData.GetMsgLen()) + 20);
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
        msgHead.SetHead(GetMsgLen(), 1148);
        msgHead.Write(dieInfos);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref dieInfos);

		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
