/*
 * Reports three unsigned counters, money, experience and monster count, packed after a MsgHead.
 * GetBytes writes them in that order after stamping the head with GetMsgLen and wCmd, and
 * FromByteArray reads them in the same order. Swapping two lines in one method without the other
 * would swap the values.
 */
using System;

/// <summary>
/// Money and experience the level has dropped so far (GamePlayEvent.OnCopyProcDropMoneyExp).
/// </summary>
public class GCCopyProcDropMoneyExp : MsgBase
{
    public const ushort wCmd = MsgType.GC_CopyProcDropMoneyExp;
    public const bool isTCP = true;

    public uint moneyNum;
    public uint expNum;
    public uint monsterNum;

    public MsgHead msgHead = new MsgHead();

    public GCCopyProcDropMoneyExp()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Three four-byte counters make a 12-byte payload after the head.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(uint) + sizeof(uint) + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(moneyNum);
        msgHead.Write(expNum);
        msgHead.Write(monsterNum);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref moneyNum);
        msgHead.Read(inByteArray, inLen, ref expNum);
        msgHead.Read(inByteArray, inLen, ref monsterNum);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
