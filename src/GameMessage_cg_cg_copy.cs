/*
 * Builds and parses the fixed-layout messages of the copy team group, where each class pairs a
 * command code from MESSAGE and a TCP flag with public fields and its own MsgHead. Every instance
 * advances the key sequence in its constructor. GetBytes first calls SetHead with the length from
 * GetMsgLen and the command, then writes the fields one after another. FromByteArray parses the
 * head and reads the same fields in the same order. The wire layout depends only on that order, so
 * the write and read sequences of a class must stay identical. PrepareForResend only refreshes the
 * sequence ID on the same head.
 */
using System;
using System.Linq;
//--------------------------------副本相关----------------------------------
public class CGMobileCopyTeamReq : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_MOBILE_COPY_TEAM_REQ;
    /// <summary>
    /// Every message in this group sets this to true, and IsTcp just returns it.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public bool isReconnEnterCopy; 
    /// <summary>
    /// The layout on the wire follows the Write and Read call order below, not the order of these
    /// declarations, though here the two happen to match.
    /// </summary>
    public int reqType; 
    public uint copyTypeID; 
    public int copyDiffcult; 
    public bool isSolo; 
    public bool isInviteStrongRobot;
    public uint willingToUseStone;
    public bool isInviteMode;
    public bool isAcceptInvite;
    public uint inviteCopyTeamID;
    /// <summary>
    /// The only field of one byte that is not a bool; GetMsgLen counts it as a single byte.
    /// </summary>
    public byte crystalGatherLine;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGMobileCopyTeamReq()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // 46 is five bools at sizeof(bool) = 1 each (5), plus reqType, copyTypeID, copyDiffcult,
        // willingToUseStone and inviteCopyTeamID at 4 bytes each (20), plus crystalGatherLine (1).
        // That makes 26, plus the 20 that the other length formulas in this program also add. The
        // constant is not derived from the fields, so adding or resizing a field means updating it
        // by hand.
        const int MsgMaxLen = 46;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        // SetHead has already run above, so these writes append the payload after the head, in
        // exactly the sequence FromByteArray repeats.
        msgHead.Write(isReconnEnterCopy);
        msgHead.Write(reqType);
        msgHead.Write(copyTypeID);
        msgHead.Write(copyDiffcult);
        msgHead.Write(isSolo);
        msgHead.Write(isInviteStrongRobot);
        msgHead.Write(willingToUseStone);
        msgHead.Write(isInviteMode);
        msgHead.Write(isAcceptInvite);
        msgHead.Write(inviteCopyTeamID);
        msgHead.Write(crystalGatherLine);
        // Returns the head's own innerBuf array, not a separate array built for this call.
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Each Read consumes the next field in the same position as the matching Write; swapping
        // or dropping a line shifts every field after it.
        msgHead.Read(inByteArray, inLen, ref isReconnEnterCopy);
        msgHead.Read(inByteArray, inLen, ref reqType);
        msgHead.Read(inByteArray, inLen, ref copyTypeID);
        msgHead.Read(inByteArray, inLen, ref copyDiffcult);
        msgHead.Read(inByteArray, inLen, ref isSolo);
        msgHead.Read(inByteArray, inLen, ref isInviteStrongRobot);
        msgHead.Read(inByteArray, inLen, ref willingToUseStone);
        msgHead.Read(inByteArray, inLen, ref isInviteMode);
        msgHead.Read(inByteArray, inLen, ref isAcceptInvite);
        msgHead.Read(inByteArray, inLen, ref inviteCopyTeamID);
        msgHead.Read(inByteArray, inLen, ref crystalGatherLine);
        // Always returns true, whatever was read.
        return true;
    }

    /// <summary>
    /// Changes only the sequence ID in msgHead; the field values stay as they were for the next
    /// GetBytes.
    /// </summary>
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCMobileCopyTeamRst : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_COPY_TEAM_RST;
    public const bool isTCP = true;
    // other variable define
    public int rstType; 
    public uint copyTypeID; 
    public uint copyTeamID; 
    public bool isInviteMode; 
    public bool isAcceptInvite; 
    public uint countdownOfCopyStart;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileCopyTeamRst()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // 38 = rstType, copyTypeID and copyTeamID (12) + isInviteMode and isAcceptInvite (2) +
        // countdownOfCopyStart (4) = 18, plus 20.
        const int MsgMaxLen = 38;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(rstType);
        msgHead.Write(copyTypeID);
        msgHead.Write(copyTeamID);
        msgHead.Write(isInviteMode);
        msgHead.Write(isAcceptInvite);
        msgHead.Write(countdownOfCopyStart);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref rstType);
        msgHead.Read(inByteArray, inLen, ref copyTypeID);
        msgHead.Read(inByteArray, inLen, ref copyTeamID);
        msgHead.Read(inByteArray, inLen, ref isInviteMode);
        msgHead.Read(inByteArray, inLen, ref isAcceptInvite);
        msgHead.Read(inByteArray, inLen, ref countdownOfCopyStart);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Adds a nested CopyTeamInfoChg after the copy and team IDs; its size and byte layout come from
/// that type.
/// </summary>
public class GCMobileCopyTeamInfoChg : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_COPY_TEAM_INFO_CHG;
    public const bool isTCP = true;
    // other variable define
    public uint copyTypeID; 
    public uint copyTeamID; 
    // msg head define
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Created together with the message, so it is never null when GetBytes hands it to Write.
    /// </summary>
    public CopyTeamInfoChg copyTeamInfoChg = new CopyTeamInfoChg();

    // 构造函数
    public GCMobileCopyTeamInfoChg()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }


    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // Computed at run time because the nested size comes from CopyTeamInfoChg.GetMsgLen(): 4 +
        // 4 + that size + 20. The cast to ushort drops any bits above 65535.
        int MsgMaxLen = (int)(sizeof(UInt32) + sizeof(UInt32) + CopyTeamInfoChg.GetMsgLen() + 20); 
        return (ushort)MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(copyTypeID);
        msgHead.Write(copyTeamID);
        // The nested object goes out after the two IDs, and FromByteArray reads it back at the
        // same point.
        msgHead.Write(copyTeamInfoChg);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        //head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref copyTypeID);
        msgHead.Read(inByteArray, inLen, ref copyTeamID);
        msgHead.Read(inByteArray, inLen, ref copyTeamInfoChg);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Carries cliMsgType, two positions and four uint arguments; GCMobileIncopyCustomMsg below has the
/// same field list and order.
/// </summary>
public class CGMobileIncopyCustomMsg : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_MOBILE_INCOPY_CUSTOM_MSG;
    public const bool isTCP = true;
    // other variable define
    public uint cliMsgType; 
    /// <summary>
    /// Both positions are allocated with the message, and their byte size comes from
    /// PosInMsg_CSharp.GetMsgLen().
    /// </summary>
    public PosInMsg_CSharp srcPos = new PosInMsg_CSharp();
    public PosInMsg_CSharp tgtPos = new PosInMsg_CSharp();
    public uint customArg1; 
    public uint customArg2; 
    public uint customArg3; 
    public uint customArg4;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGMobileIncopyCustomMsg()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // Five uints (cliMsgType and customArg1 to customArg4, 20 bytes) + two positions + 20. The
        // inner parentheses only group terms and do not change the sum. For example, a position
        // size of 12 would give 20 + 24 + 20 = 64.
        int MsgMaxLen = (int)((sizeof(UInt32) + PosInMsg_CSharp.GetMsgLen() + PosInMsg_CSharp.GetMsgLen() + sizeof(UInt32)) + sizeof(UInt32) + sizeof(UInt32) + sizeof(UInt32) + 20); 
        return (ushort)MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);

        // The peer's parser must follow this exact order: type, srcPos, tgtPos, then the four
        // arguments.
        msgHead.Write(cliMsgType);
        msgHead.Write(srcPos);
        msgHead.Write(tgtPos);
        msgHead.Write(customArg1);
        msgHead.Write(customArg2);
        msgHead.Write(customArg3);
        msgHead.Write(customArg4);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref cliMsgType);
        msgHead.Read(inByteArray, inLen, ref srcPos);
        msgHead.Read(inByteArray, inLen, ref tgtPos);
        msgHead.Read(inByteArray, inLen, ref customArg1);
        msgHead.Read(inByteArray, inLen, ref customArg2);
        msgHead.Read(inByteArray, inLen, ref customArg3);
        msgHead.Read(inByteArray, inLen, ref customArg4);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Same fields, order and length as CGMobileIncopyCustomMsg; only wCmd tells the two apart.
/// </summary>
public class GCMobileIncopyCustomMsg : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_INCOPY_CUSTOM_MSG;
    public const bool isTCP = true;
    // other variable define
    public uint cliMsgType; 
    public PosInMsg_CSharp srcPos = new PosInMsg_CSharp();
    public PosInMsg_CSharp tgtPos = new PosInMsg_CSharp();
    public uint customArg1; 
    public uint customArg2; 
    public uint customArg3; 
    public uint customArg4;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileIncopyCustomMsg()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // Must stay equal to the CGMobileIncopyCustomMsg formula for as long as the two field
        // lists match.
        int MsgMaxLen = (int)((sizeof(UInt32) + PosInMsg_CSharp.GetMsgLen() + PosInMsg_CSharp.GetMsgLen() + sizeof(UInt32)) + sizeof(UInt32) + sizeof(UInt32) + sizeof(UInt32) + 20); 
        return (ushort)MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(cliMsgType);
        msgHead.Write(srcPos);
        msgHead.Write(tgtPos);
        msgHead.Write(customArg1);
        msgHead.Write(customArg2);
        msgHead.Write(customArg3);
        msgHead.Write(customArg4);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);

        msgHead.Read(inByteArray, inLen, ref cliMsgType);
        msgHead.Read(inByteArray, inLen, ref srcPos);
        msgHead.Read(inByteArray, inLen, ref tgtPos);
        msgHead.Read(inByteArray, inLen, ref customArg1);
        msgHead.Read(inByteArray, inLen, ref customArg2);
        msgHead.Read(inByteArray, inLen, ref customArg3);
        msgHead.Read(inByteArray, inLen, ref customArg4);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// notifyType plus two uint parameters; this class gives the parameters no fixed meaning.
/// </summary>
public class GCMobileSrvNotify : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_SRV_NOTIFY;
    public const bool isTCP = true;
    // other variable define
    public int notifyType; 
    public uint notiParam1;
    public uint notiParam2;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileSrvNotify()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // 32 = notifyType (4) + notiParam1 (4) + notiParam2 (4) = 12, plus 20.
        const int MsgMaxLen = 32;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        // notifyType is signed and comes first; the two unsigned params follow in order.
        msgHead.Write(notifyType);
        msgHead.Write(notiParam1);
        msgHead.Write(notiParam2);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref notifyType);
        msgHead.Read(inByteArray, inLen, ref notiParam1);
        msgHead.Read(inByteArray, inLen, ref notiParam2);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Sends two uints and a string that is written and read with a fixed width argument of 26.
/// </summary>
public class CGMobileCliNotifyEventReq : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_MOBILE_CLI_NOTIFY_EVENT_REQ;
    public const bool isTCP = true;
    // other variable define
    public uint eventMark; 
    public uint eventType; 
    /// <summary>
    /// Has no initializer, so it is null until the caller assigns it before GetBytes.
    /// </summary>
    public string eventParam; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGMobileCliNotifyEventReq()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // 54 = eventMark (4) + eventType (4) + 26 for eventParam = 34, plus 20. Changing the 26 in
        // GetBytes or FromByteArray means changing this too.
        const int MsgMaxLen = 54;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(eventMark);
        msgHead.Write(eventType);
        // This 26 must match the width passed in FromByteArray and the one counted in GetMsgLen,
        // or the sizes on the two sides disagree.
        msgHead.Write(26, eventParam);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref eventMark);
        msgHead.Read(inByteArray, inLen, ref eventType);
        // Reads the string with the same width of 26 that GetBytes used.
        msgHead.Read(inByteArray, inLen, 26, ref eventParam);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Puts playerInsID in front of the three fields the request carries, so each later field sits four
/// bytes further in than in CGMobileCliNotifyEventReq.
/// </summary>
public class GCMobileCliNotifyEventRst : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_CLI_NOTIFY_EVENT_RST;
    public const bool isTCP = true;
    // other variable define
    public uint playerInsID; 
    public uint eventMark; 
    public uint eventType; 
    public string eventParam; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileCliNotifyEventRst()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // 58 = playerInsID, eventMark and eventType (12) + 26 for eventParam = 38, plus 20. That
        // is exactly four more than the request's 54.
        const int MsgMaxLen = 58; 
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(playerInsID);
        msgHead.Write(eventMark);
        msgHead.Write(eventType);
        // Same width of 26 as the request, so eventParam takes the same space in both messages.
        msgHead.Write(26, eventParam);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref playerInsID);
        msgHead.Read(inByteArray, inLen, ref eventMark);
        msgHead.Read(inByteArray, inLen, ref eventType);
        msgHead.Read(inByteArray, inLen, 26, ref eventParam);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

/// <summary>
/// Names ctrlerPlayerID for a given copy type and team; it carries three uints and nothing else.
/// </summary>
public class GCMobileAICtrler : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_MOBILE_AI_CTRLER;
    public const bool isTCP = true;
    // other variable define
    public uint copyTypeID; 
    public uint copyTeamID; 
    public uint ctrlerPlayerID;
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public GCMobileAICtrler()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // 32 = three uints (12) plus 20, the same size as GCMobileSrvNotify even though the fields
        // differ.
        const int MsgMaxLen = 32;
        return MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(copyTypeID);
        msgHead.Write(copyTeamID);
        msgHead.Write(ctrlerPlayerID);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads copyTypeID, copyTeamID and ctrlerPlayerID in the order GetBytes wrote them.
        msgHead.Read(inByteArray, inLen, ref copyTypeID);
        msgHead.Read(inByteArray, inLen, ref copyTeamID);
        msgHead.Read(inByteArray, inLen, ref ctrlerPlayerID);
        return true;
    }

    /// <summary>
    /// As in every message here, a resend only refreshes the head's sequence ID and leaves the
    /// fields untouched.
    /// </summary>
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
