/*
 * Handles the TCP message with command 1744, whose only body is a QualifyingChallengeRecord. Its
 * length is that record's GetMsgLen plus the 20-byte head, so any change to the record's size
 * carries straight into this message.
 */
using System;
public class GCMobileQualifyingNewChallengeRecordNtf: MsgBase
{
    public const  ushort  wCmd = 1744;
    public const bool isTCP = true;
    public GCMobileQualifyingNewChallengeRecordNtf()
    {
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public QualifyingChallengeRecord newRecord = new QualifyingChallengeRecord();
    public override ushort GetMsgLen()
    {
        return (ushort)(QualifyingChallengeRecord.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.newRecord);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.newRecord);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
