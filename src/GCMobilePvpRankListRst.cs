/*
 * Request and reply for command numbers 745 and 746. The request sends one int; the reply returns
 * three ints and a fixed block of five PvpRankInfoEle entries, so every reply carries exactly five
 * entries.
 */
using UnityEngine;
using System;

public class CGMobilePvpRankListReq : MsgBase
{
	public const UInt16 wCmd = 745;
	public const bool isTCP = true;

	public int										rankSection;
	public MsgHead 									msgHead = new MsgHead();

	public CGMobilePvpRankListReq()
	{
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 24 = 20 + rankSection 4.
		return 24;
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(rankSection);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref rankSection);

		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCMobilePvpRankListRst : MsgBase
{
	public const UInt16 wCmd = 746;
	public const bool isTCP = true;

	public int										lastSeasonID;
	public int										rankSection;
	public int										rankStIndex;
	public MsgHead 									msgHead = new MsgHead();
	/// <summary>
	/// The 5 here, in the constructor loop and in GetMsgLen must stay equal, since the length is
	/// computed from the constant, not from the array.
	/// </summary>
	public PvpRankInfoEle[] rankInfos = new PvpRankInfoEle[5];	//排行列表

	public GCMobilePvpRankListRst()
	{
		// Fills every slot before any Write or Read, so a new object hands the head an array with
		// no null entries.
		for(int i=0;i<5;i++)
		{
			rankInfos[i] = new PvpRankInfoEle();		//排行列表
		}		
		msgHead.IncKeyMsgSeq();
	}

	public override UInt16 GetMsgLen()
	{
		// 12 = lastSeasonID + rankSection + rankStIndex at 4 bytes each, then five fixed-size
		// entries and 20.
		return (UInt16)(12 + 5 * PvpRankInfoEle.GetMsgLen() + 20);
	}

    public override bool IsTcp() { return isTCP; }
	public override byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), wCmd);

		msgHead.Write(lastSeasonID);
		msgHead.Write(rankSection);
		msgHead.Write(rankStIndex);
		msgHead.Write(rankInfos);

		return msgHead.innerBuf;
	}

	public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

		msgHead.Read(inByteArray, inLen, ref lastSeasonID);
		msgHead.Read(inByteArray, inLen, ref rankSection);
		msgHead.Read(inByteArray, inLen, ref rankStIndex);
		msgHead.Read(inByteArray, inLen, ref rankInfos);
		
		return true;
	}
	
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
