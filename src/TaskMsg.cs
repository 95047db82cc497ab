/*
 * Turns fixed-layout command messages into byte arrays and back, one class per command code, each
 * derived from MsgBase and each owning its own MsgHead. GetBytes first stamps the total length
 * from GetMsgLen and the command code into the head, then writes the payload fields in declaration
 * order and returns the head's innerBuf. FromByteArray parses the head from the given offset, then
 * reads the same fields in the same order, so a writer and its reader must always be edited
 * together. The constant lengths match a 20-byte head plus 1 byte per bool, 2 per UInt16, 4 per
 * Int32 or UInt32 and 8 per ulong; the two page-data classes add 20 to their page type's length.
 * Every class reports TCP, and each constructor calls IncKeyMsgSeq.
 */
using System;
using UnityEngine;

/// <summary>
/// Carries one Int32 result under command 863. Its values are interpreted through TaskOpResult,
/// which is defined elsewhere.
/// </summary>
public class GCAbandonTaskRes : MsgBase
{
    /// <summary>
    /// Command code that SetHead stamps into the head. Every class in this file uses a distinct
    /// value, and that value is the only thing separating layouts that are otherwise identical.
    /// </summary>
    public const UInt16 wCmd = 863;
        /// <summary>
        /// Returned by IsTcp. It is true for every message in this file.
        /// </summary>
        public const bool isTCP = true;

    public Int32 result;    // 请参见TaskOpResult定义

    /// <summary>
    /// Holds the head fields and the byte buffer together. GetBytes hands back this head's innerBuf
    /// field directly instead of a new array.
    /// </summary>
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// IncKeyMsgSeq runs once for every instance, including instances that are built only to parse
    /// incoming bytes.
    /// </summary>
    public GCAbandonTaskRes() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        // 20 head bytes plus 4 bytes for the Int32 result.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        // The head is set first, with the full size of 24 and the command code, and the payload
        // writes follow it.
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(result);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Only the head parse receives arrOffset. The payload Read calls take no offset, so they
        // pick up from the position the head parse left.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref result);    

        // Returns true in every case. Nothing here compares inLen with GetMsgLen.
        return true;
    }

    public override void PrepareForResend()
    {
        // Only the head's sequence ID is prepared for a resend. The result payload is left as it
        // was.
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Request under command 864 whose whole payload is the bool other, giving 20 + 1 = 21 bytes.
/// </summary>
public class CGCompleteTaskRNReq : MsgBase
{
    public const UInt16 wCmd = 864;
        public const bool isTCP = true;

    /// <summary>
    /// The sole payload field. This class gives it no meaning beyond being written and read.
    /// </summary>
    public bool other;    

    public MsgHead msgHead = new MsgHead();
    public CGCompleteTaskRNReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // A single write, so the payload is exactly the one byte counted in GetMsgLen.
        msgHead.Write(other);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // Read back at the same position the write used. A second payload field here would also
        // need a matching write in GetBytes.
        msgHead.Read(inByteArray, inLen, ref other);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Response under command 865 with the same single-Int32 layout as GCAbandonTaskRes. It differs
/// only in the command code.
/// </summary>
public class GCCompleteTaskRNRes : MsgBase
{
    public const UInt16 wCmd = 865;
        public const bool isTCP = true;

    public Int32 result;    // 请参见TaskOpResult定义

    public MsgHead msgHead = new MsgHead();
    public GCCompleteTaskRNRes() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        // 20 + 4 = 24, the same size as any other one-Int32 message in this file.
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(result);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // The field order must mirror GetBytes, which writes only result.
        msgHead.Read(inByteArray, inLen, ref result);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Same one-bool layout as CGCompleteTaskRNReq. Command code 866 is what sets it apart.
/// </summary>
public class CGGetRandGridAwardReq : MsgBase
{
    public const UInt16 wCmd = 866;
        public const bool isTCP = true;

    public bool other;    

    public MsgHead msgHead = new MsgHead();
    public CGGetRandGridAwardReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The value of other is sent as given. This class neither sets nor checks it.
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

/// <summary>
/// Response under command 867 with three 4-byte fields, giving 20 + 3 × 4 = 32 bytes.
/// </summary>
public class GCGetRandGridAwardRes : MsgBase
{
    public const UInt16 wCmd = 867;
        public const bool isTCP = true;

    public UInt32 rewardConfigID;    // 返回的奖励配置ID，0表示没获取到。

    public UInt32 curGridID;    // 当前的待领取格子ID
    /// <summary>
    /// Written and read last, so it occupies payload bytes 8 to 11.
    /// </summary>
    public Int32 result;

    public MsgHead msgHead = new MsgHead();
    public GCGetRandGridAwardRes() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 32;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // This write order defines the wire layout. All three fields are 4 bytes, so swapping two
        // lines here, or only in FromByteArray, would quietly exchange their values instead of
        // failing.
        msgHead.Write(rewardConfigID);    
        msgHead.Write(curGridID);    
        msgHead.Write(result);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // Reads in the same order as the writes above: rewardConfigID, curGridID, then result.
        msgHead.Read(inByteArray, inLen, ref rewardConfigID);    
        msgHead.Read(inByteArray, inLen, ref curGridID);    
        msgHead.Read(inByteArray, inLen, ref result);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Request under command 868 carrying a single UInt32 round, giving 20 + 4 = 24 bytes.
/// </summary>
public class CGGetValuableBoxInDailyBoxReq : MsgBase
{
    public const UInt16 wCmd = 868;
        public const bool isTCP = true;

    public UInt32 round;

    public MsgHead msgHead = new MsgHead();
    public CGGetValuableBoxInDailyBoxReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // round is written as an unsigned 4-byte value. A caller-side int must therefore be
        // non-negative before it is assigned.
        msgHead.Write(round);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref round);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Response under command 869 whose single Int32 result is interpreted through
/// GetValuableBoxResult.
/// </summary>
public class GCGetValuableBoxInDailyBoxRes : MsgBase
{
    public const UInt16 wCmd = 869;
        public const bool isTCP = true;

    public Int32 result;    // 请参见GetValuableBoxResult定义

    public MsgHead msgHead = new MsgHead();
    public GCGetValuableBoxInDailyBoxRes() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(result);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // One Read for the one written field. A longer buffer does not change what is parsed.
        msgHead.Read(inByteArray, inLen, ref result);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-bool request under command 870. The byte layout is the same as the other bool-only requests
/// here.
/// </summary>
public class CGAddDiceCountReq : MsgBase
{
    public const UInt16 wCmd = 870;
        public const bool isTCP = true;

    public bool other;    

    public MsgHead msgHead = new MsgHead();
    public CGAddDiceCountReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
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

/// <summary>
/// Response under command 871 with a single Int32 result interpreted through AddDiceResult.
/// </summary>
public class GCAddDiceCountRes : MsgBase
{
    public const UInt16 wCmd = 871;
        public const bool isTCP = true;

    public Int32 result;    // 请参见AddDiceResult定义

    public MsgHead msgHead = new MsgHead();
    public GCAddDiceCountRes() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The only payload write, matching the 24-byte length.
        msgHead.Write(result);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref result);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Request under command 1801 whose payload byte carries no data of its own.
/// </summary>
public class CGMobileAchievementListReq : MsgBase
{
    public const UInt16 wCmd = 1801;
        public const bool isTCP = true;
    /// <summary>
    /// Still written and read, so it fills the single payload byte that makes the length 21.
    /// Removing it would also require changing GetMsgLen.
    /// </summary>
    public bool unused;    

    public MsgHead msgHead = new MsgHead();
    public CGMobileAchievementListReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-byte message under command 1802. Its payload is the same placeholder bool as the list
/// request.
/// </summary>
public class GCMobileAchievementListPageBeginRst : MsgBase
{
    public const UInt16 wCmd = 1802;
        public const bool isTCP = true;
    public bool unused;    

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementListPageBeginRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        // 20 head bytes plus the one-byte unused field.
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1803 whose payload is one AchievementListPage. Its size comes from that
/// type rather than from a constant.
/// </summary>
public class GCMobileAchievementListPageDataRst : MsgBase
{
    public const UInt16 wCmd = 1803;
        public const bool isTCP = true;

    /// <summary>
    /// Created with the instance, so a fresh message already has a page object to write or to pass
    /// to Read by reference.
    /// </summary>
    public AchievementListPage page = new AchievementListPage();    

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementListPageDataRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        // GetMsgLen is called on the AchievementListPage type, not on page, so the size does not
        // depend on this instance's page. The UInt16 cast keeps only the low 16 bits, so a page
        // length above 65515 would wrap.
        return (UInt16)(AchievementListPage.GetMsgLen()+20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The whole page goes through one Write overload. The page's internal field order is
        // therefore fixed by that overload, not by this class.
        msgHead.Write(page);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // page is passed by reference, so the Read overload fills or replaces it in place.
        msgHead.Read(inByteArray, inLen, ref page);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-byte message under command 1804. It has the same layout as the begin message and is told
/// apart from it only by command code.
/// </summary>
public class GCMobileAchievementListPageEndRst : MsgBase
{
    public const UInt16 wCmd = 1804;
        public const bool isTCP = true;
    public bool unused;    

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementListPageEndRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1805 carrying an id and two 0/1 flags, all Int32, giving 20 + 12 = 32
/// bytes.
/// </summary>
public class GCMobileAchievementChangeRst : MsgBase
{
    public const UInt16 wCmd = 1805;
        public const bool isTCP = true;

    /// <summary>
    /// Written first, so it occupies payload bytes 0 to 3, ahead of the two flags.
    /// </summary>
    public Int32 id;    
    public Int32 isEstablished;    // 1达成 0未达成
    public Int32 isRewarded;    // 1领取过奖励 0未领取过奖励

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementChangeRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 32;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The flags are sent as full 4-byte integers, not bools, so a value other than 0 or 1
        // would also pass through unchanged.
        msgHead.Write(id);    
        msgHead.Write(isEstablished);    
        msgHead.Write(isRewarded);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // Read order id, isEstablished, isRewarded must stay identical to GetBytes.
        msgHead.Read(inByteArray, inLen, ref id);    
        msgHead.Read(inByteArray, inLen, ref isEstablished);    
        msgHead.Read(inByteArray, inLen, ref isRewarded);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Carries two Int32 fields under command 1813, giving 28 bytes. The code sits outside the 1801 to
/// 1812 run of the classes around it.
/// </summary>
public class GCMobileAchievementParamChangeRst : MsgBase
{
    public const UInt16 wCmd = 1813;
        public const bool isTCP = true;

    public Int32 condition;    // 新手奖励条件
    public Int32 param;    // 新手奖励参数

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementParamChangeRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(condition);    
        // Written after condition, so param occupies payload bytes 4 to 7.
        msgHead.Write(param);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref condition);    
        msgHead.Read(inByteArray, inLen, ref param);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Request under command 1806 carrying one Int32 id, giving 24 bytes.
/// </summary>
public class CGMobileAchievementGetRewardReq : MsgBase
{
    public const UInt16 wCmd = 1806;
        public const bool isTCP = true;
    /// <summary>
    /// The only payload. Nothing in this class ties the value to any list of ids.
    /// </summary>
    public Int32 id;    

    public MsgHead msgHead = new MsgHead();
    public CGMobileAchievementGetRewardReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(id);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref id);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1807 with four Int32 fields, giving 20 + 4 × 4 = 36 bytes.
/// </summary>
public class GCMobileAchievementGetRewardRst : MsgBase
{
    public const UInt16 wCmd = 1807;
        public const bool isTCP = true;

    public Int32 result;    // 1成功领取奖励 0未成功领取奖励
    /// <summary>
    /// Written second, after result. This places id at payload bytes 4 to 7, unlike the messages
    /// where id comes first.
    /// </summary>
    public Int32 id;    
    public Int32 reward;    // 奖励id
    public Int32 rewardNum;    // 奖励数量

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementGetRewardRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 36;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The write order result, id, reward, rewardNum must be kept in step with the four Reads
        // in FromByteArray.
        msgHead.Write(result);    
        msgHead.Write(id);    
        msgHead.Write(reward);    
        msgHead.Write(rewardNum);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref result);    
        msgHead.Read(inByteArray, inLen, ref id);    
        msgHead.Read(inByteArray, inLen, ref reward);    
        msgHead.Read(inByteArray, inLen, ref rewardNum);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1808 with two Int32 fields, giving 20 + 8 = 28 bytes.
/// </summary>
public class CGMobileNormalAttackCompleteRpt : MsgBase
{
    public const UInt16 wCmd = 1808;
        public const bool isTCP = true;

    public Int32 normalAttackIndex;    
    public Int32 curTimes;    

    public MsgHead msgHead = new MsgHead();
    public CGMobileNormalAttackCompleteRpt() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // normalAttackIndex goes first and curTimes second. The reader relies on this order
        // because both are 4 bytes.
        msgHead.Write(normalAttackIndex);    
        msgHead.Write(curTimes);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref normalAttackIndex);    
        msgHead.Read(inByteArray, inLen, ref curTimes);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-bool message under command 872. Its layout is the same as the other bool-only messages.
/// </summary>
public class CGAddActionPointTiming : MsgBase
{
    public const UInt16 wCmd = 872;
        public const bool isTCP = true;

    public bool other;    

    public MsgHead msgHead = new MsgHead();
    public CGAddActionPointTiming() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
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

/// <summary>
/// Request under command 1809. Like the achievement list request, its one payload byte carries no
/// data of its own.
/// </summary>
public class CGMobileAchievementParamListReq : MsgBase
{
    public const UInt16 wCmd = 1809;
        public const bool isTCP = true;
    public bool unused;    

    public MsgHead msgHead = new MsgHead();
    public CGMobileAchievementParamListReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-byte message under command 1810 with a placeholder bool payload.
/// </summary>
public class GCMobileAchievementParamListPageBeginRst : MsgBase
{
    public const UInt16 wCmd = 1810;
        public const bool isTCP = true;
    public bool unused;    

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementParamListPageBeginRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1811 carrying one AchievementParamListPage. Its length is computed the
/// same way as the achievement page-data message.
/// </summary>
public class GCMobileAchievementParamListPageDataRst : MsgBase
{
    public const UInt16 wCmd = 1811;
        public const bool isTCP = true;

    public AchievementParamListPage page = new AchievementParamListPage();    

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementParamListPageDataRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        // Same rule as the other page message: 20 is added to the page type's own length, and the
        // UInt16 cast wraps if the total exceeds 65535.
        return (UInt16)(AchievementParamListPage.GetMsgLen()+20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(page);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // The page is filled through the by-reference Read overload for AchievementParamListPage.
        msgHead.Read(inByteArray, inLen, ref page);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-byte message under command 1812 with the same layout as the param begin message.
/// </summary>
public class GCMobileAchievementParamListPageEndRst : MsgBase
{
    public const UInt16 wCmd = 1812;
        public const bool isTCP = true;
    public bool unused;    

    public MsgHead msgHead = new MsgHead();
    public GCMobileAchievementParamListPageEndRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-bool message under command 873. It shares its name stem with the 872 message above and
/// differs from it only in code and field name.
/// </summary>
public class GCAddActionPointTiming : MsgBase
{
    public const UInt16 wCmd = 873;
        public const bool isTCP = true;

    public bool isSuccess;    // 是否成功收到累加信号

    public MsgHead msgHead = new MsgHead();
    public GCAddActionPointTiming() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The flag is sent as its single payload byte, so the length stays 21.
        msgHead.Write(isSuccess);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref isSuccess);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-bool request under command 874. The bool selects between the two kinds of PVP described on
/// the field.
/// </summary>
public class CGAddPvpChallengeNum : MsgBase // 增加挑战次数接口
{
    public const UInt16 wCmd = 874;
        public const bool isTCP = true;

    /// <summary>
    /// true and false select the two modes, so the byte must be written as a bool and not as a
    /// count.
    /// </summary>
    public bool ingroupOrCross;    // true表示内PVP，false表示跨服Pvp

    public MsgHead msgHead = new MsgHead();
    public CGAddPvpChallengeNum() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(ingroupOrCross);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref ingroupOrCross);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Response under command 875 carrying an Int32 result and a bool, giving 20 + 4 + 1 = 25 bytes.
/// </summary>
public class GCAddPvpChallengeNum : MsgBase
{
    public const UInt16 wCmd = 875;
        public const bool isTCP = true;

    public Int32 result;    // -1次数用尽 0正常 
    /// <summary>
    /// Written after result, so it occupies payload byte 4, the last byte of the message.
    /// </summary>
    public bool ingroupOrCross;

    public MsgHead msgHead = new MsgHead();
    public GCAddPvpChallengeNum() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 25;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // Writing the bool before the Int32 would move every field and change the byte layout, so
        // both methods must keep result first.
        msgHead.Write(result);    
        msgHead.Write(ingroupOrCross);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref result);    
        msgHead.Read(inByteArray, inLen, ref ingroupOrCross);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// One-bool message under command 876 with no payload data beyond the byte other.
/// </summary>
public class CGReportedEnterNextTower : MsgBase  // 打通天塔时自动上报
{
    public const UInt16 wCmd = 876;
        public const bool isTCP = true;

    public bool other;    

    public MsgHead msgHead = new MsgHead();
    public CGReportedEnterNextTower() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The same single byte as every other one-bool message here. Only the command code set by
        // SetHead distinguishes it.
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

/// <summary>
/// One-bool request under command 878. It is answered by the ulong layout of the 879 class below.
/// </summary>
public class CGGetAddSixtyActionPointTime : MsgBase  // 获取/累计体力卫士时间
{
    public const UInt16 wCmd = 878;
        public const bool isTCP = true;

    public bool other;    

    public MsgHead msgHead = new MsgHead();
    public CGGetAddSixtyActionPointTime() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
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

/// <summary>
/// Message under command 879 carrying one ulong, giving 20 + 8 = 28 bytes.
/// </summary>
public class GCGetAddSixtyActionPointTime : MsgBase  // 获取/累计体力卫士时间
{
    public const UInt16 wCmd = 879;
        public const bool isTCP = true;

    /// <summary>
    /// An unsigned 8-byte value. Its unit and epoch are not fixed by this class, so consumers must
    /// agree on them elsewhere.
    /// </summary>
    public ulong nextAddSixtyPointTime;    // 下一次体力恢复时间

    public MsgHead msgHead = new MsgHead();
    public GCGetAddSixtyActionPointTime() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The only write. The payload is the eight bytes counted in GetMsgLen.
        msgHead.Write(nextAddSixtyPointTime);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref nextAddSixtyPointTime);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Request under command 1820. Its placeholder is a UInt32, so the length is 24 rather than the 21
/// used by the bool placeholders.
/// </summary>
public class CGMobileQueryOnlineRewardStateReq : MsgBase
{
    public const UInt16 wCmd = 1820;
        public const bool isTCP = true;
    /// <summary>
    /// 4 bytes wide, unlike the bool unused fields elsewhere. Changing its type would also require
    /// changing GetMsgLen.
    /// </summary>
    public UInt32 unused;    

    public MsgHead msgHead = new MsgHead();
    public CGMobileQueryOnlineRewardStateReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1821 carrying an Int32 step and a UInt32 millisecond count, giving 20 + 8
/// = 28 bytes.
/// </summary>
public class GCMobileQueryOnlineRewardStateRst : MsgBase
{
    public const UInt16 wCmd = 1821;
        public const bool isTCP = true;

    /// <summary>
    /// Written first, so step occupies payload bytes 0 to 3, ahead of leftTime.
    /// </summary>
    public Int32 step;    
    public UInt32 leftTime;    // 距离领取每日登陆奖励剩余毫秒数,0表示已经可以领取

    public MsgHead msgHead = new MsgHead();
    public GCMobileQueryOnlineRewardStateRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 28;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(step);    
        // leftTime is unsigned 32-bit, so it can express at most 4294967295 ms, which is about
        // 49.7 days.
        msgHead.Write(leftTime);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref step);    
        msgHead.Read(inByteArray, inLen, ref leftTime);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Request under command 1822 with the same 4-byte placeholder layout as the 1820 request.
/// </summary>
public class CGMobileGetOnlineRewardReq : MsgBase
{
    public const UInt16 wCmd = 1822;
        public const bool isTCP = true;
    public UInt32 unused;    

    public MsgHead msgHead = new MsgHead();
    public CGMobileGetOnlineRewardReq() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 24;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        msgHead.Write(unused);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref unused);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message under command 1823 carrying a UInt16 error code, then an Int32 and a UInt32, giving 20 +
/// 2 + 4 + 4 = 30 bytes.
/// </summary>
public class GCMobileGetOnlineRewardRst : MsgBase
{
    public const UInt16 wCmd = 1823;
        public const bool isTCP = true;

    /// <summary>
    /// The 2-byte field comes first. With a total of 30, there is no padding, so newStep starts at
    /// payload byte 2.
    /// </summary>
    public UInt16 errCode; // 0表示无错误
    public Int32 newStep;    
    public UInt32 newLeftTime;    

    public MsgHead msgHead = new MsgHead();
    public GCMobileGetOnlineRewardRst() {msgHead.IncKeyMsgSeq();}
    public override UInt16 GetMsgLen()
    {
        return 30;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead( GetMsgLen(), wCmd );
        
        // The order errCode, newStep, newLeftTime fixes the field offsets at 0, 2 and 6 within the
        // payload.
        msgHead.Write(errCode);    
        msgHead.Write(newStep);    
        msgHead.Write(newLeftTime);    

        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        // Reads must stay in this order. Reading newStep before errCode would split values across
        // the 2-byte boundary.
        msgHead.Read(inByteArray, inLen, ref errCode);    
        msgHead.Read(inByteArray, inLen, ref newStep);    
        msgHead.Read(inByteArray, inLen, ref newLeftTime);    

        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }

}
