/*
 * Two fixed-size messages with consecutive command numbers, 630 and 631: the first carries a
 * single byte, the second an energy value, a next-update time and a result code. Both follow one
 * pattern: GetBytes has the head write its header from GetMsgLen and wCmd and then each field in
 * order, and FromByteArray parses the header and reads the fields back in that same order, so the
 * two lists must stay in step.
 */
using UnityEngine;
using System;

public class CGAddEnergyToFull : MsgBase
{
	public const UInt16 wCmd = 630;
	public const bool isTCP = true;

	public byte										other;
	public MsgHead 									msgHead = new MsgHead();

	public CGAddEnergyToFull()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 21 is 20 plus the one byte of other; it has to change whenever a field is added or
		// resized.
		return 21;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(other);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref other);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCAddEnergyToFull : MsgBase
{
	public const UInt16 wCmd = 631;
	public const bool isTCP = true;

	public UInt16									energy;
	public UInt32									nextUpdateEnergyTime;
	public int										result;
	public MsgHead 									msgHead = new MsgHead();

	public GCAddEnergyToFull()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 30 is 20 plus energy (2), nextUpdateEnergyTime (4) and result (4).
		return 30;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(energy);
		msgHead.Write(nextUpdateEnergyTime);
		msgHead.Write(result);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref energy);
		msgHead.Read(inByteArray, inLen, ref nextUpdateEnergyTime);
		msgHead.Read(inByteArray, inLen, ref result);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
