/*
 * Builds and parses the TCP message with command 1152. Its body is a fixed array of ten
 * MobileUnionBossFastestKillInfo entries and nothing else, and the constructor creates all ten
 * before advancing the sequence.
 */
using System;

public class GCMobileUnionBossFastestKillInfoRst : MsgBase
{
    public const ushort wCmd = 1152;
    public const bool isTCP = true;

    public MsgHead msgHead = new MsgHead();
    public MobileUnionBossFastestKillInfo[] killInfo = new MobileUnionBossFastestKillInfo[10];

    public GCMobileUnionBossFastestKillInfoRst()
    {

        for (int i = 0; i < 10; i++)
        {
            killInfo[i] = new MobileUnionBossFastestKillInfo();
        }
        msgHead.IncKeyMsgSeq();
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // The length is ten entries times the entry size, plus 20 header bytes. The product is
        // cast to ushort, so it must stay within 65535 - 20 or the value wraps.
        return (ushort)((ushort)(10 * MobileUnionBossFastestKillInfo.GetMsgLen()) + 20);
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
        msgHead.SetHead(GetMsgLen(), 1152);
        msgHead.Write(killInfo);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref killInfo);

		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
