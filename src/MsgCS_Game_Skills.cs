/*
 * Defines the skill messages: pulling all skill data (632, reply 633), a skill page state message
 * (701), and request and reply pairs for upgrading (634/635), equipping (636/637), clearing points
 * (638/639), unlocking (640/641), switching the page (781/782) and activating a page (783/784).
 * Every class follows one pattern. The constructor advances its MsgHead's key sequence. GetBytes
 * stamps a fixed length and the command, then writes the fields in wire order. FromByteArray
 * parses the header and reads the same fields back in the same order. Most requests carry a
 * one-byte skillPage, and most replies carry a 4-byte int result.
 */
using System;
using Obj = UnityEngine.Object;
using UnityEngine;

/* 632 拉取所有技能信息 */
public class CGGetPlayerAllSkillInfo : MsgBase
{
    public const ushort wCmd = 632;
    public const bool isTCP = true;

    /// <summary>
    /// The only body field; its one byte is what makes the length 21 (20 common bytes + 1).
    /// </summary>
    public byte other;

    public MsgHead msgHead = new MsgHead();

    public CGGetPlayerAllSkillInfo()
        : base()
    {
        // The key sequence advances here, once per constructed instance, not in GetBytes.
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 21;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(other);
        // Returns msgHead's buffer itself, not a copy of it.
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
        // Resending reuses this object and only has msgHead prepare the sequence ID again;
        // building a new instance would run IncKeyMsgSeq a second time.
        msgHead.PrepareResendSeqID();
    }
};


/*  633 拉取信息返回 */
public class GCGetPlayerAllSkillInfo : MsgBase
{
    public const ushort wCmd = 633;
    public const bool isTCP = true;

    public uint remainPoint;
    public int result;
    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    /// <summary>
    /// Both arrays hold exactly six entries, filled in the constructor. GetMsgLen counts six
    /// SkillForMobile per array and 12 bytes for the three curEquipSkills uints, so resizing any of
    /// them without changing the length breaks the layout.
    /// </summary>
    public SkillForMobile[] initiativeSkills = new SkillForMobile[6];
    public SkillForMobile[] passiveSkills = new SkillForMobile[6];
    public uint[] curEquipSkills = new uint[3]; 
 
    public GCGetPlayerAllSkillInfo()
        : base()
    {
        // Creates a separate SkillForMobile for every one of the twelve slots before anything
        // reads or writes them, so no two slots share an instance.
        SkillForMobile tmpSfmInitiativeSkill;
        for (int i = 0; i < 6; i++)
        {
            tmpSfmInitiativeSkill = new SkillForMobile();
            initiativeSkills[i] = tmpSfmInitiativeSkill;
        }

        SkillForMobile tmpSfmPassiveSkill;
        for (int i = 0; i < 6; i++)
        {
            tmpSfmPassiveSkill = new SkillForMobile();
            passiveSkills[i] = tmpSfmPassiveSkill;
        }
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Wire size in write order: 2 × 6 SkillForMobile entries, 12 for three uints, 4
        // remainPoint, 4 result, 1 skillPage and 20 common bytes. If SkillForMobile.GetMsgLen()
        // returned 10, the total would be 120 + 41 = 161.
        return (ushort)(SkillForMobile.GetMsgLen() * 6 + SkillForMobile.GetMsgLen() * 6 + (ushort)12 + (ushort)4 + (ushort)4 + (ushort)1 + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // Wire order differs from declaration order: both arrays and the equipped IDs come first,
        // then remainPoint, result and skillPage; FromByteArray follows the same sequence.
        msgHead.Write(initiativeSkills);
        msgHead.Write(passiveSkills);
        msgHead.Write(curEquipSkills);
        msgHead.Write(remainPoint);
        msgHead.Write(result);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Each Read takes the next bytes from msgHead's current position with no offset argument,
        // so the three array reads must come first and in this order, as in GetBytes.
        msgHead.Read(inByteArray, inLen, ref initiativeSkills);
        msgHead.Read(inByteArray, inLen, ref passiveSkills);
        msgHead.Read(inByteArray, inLen, ref curEquipSkills);
        msgHead.Read(inByteArray, inLen, ref remainPoint);
        msgHead.Read(inByteArray, inLen, ref result);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/// <summary>
/// Command 701, with a one-byte page number and a one-byte flag named for the second page's open
/// state.
/// </summary>
public class GCPlayerCurSkillPageInfo : MsgBase
{
    public const ushort wCmd = 701;
    public const bool isTCP = true;

    public byte curSkillPage;
    public bool isSkillPage2Open;

    public MsgHead msgHead = new MsgHead();

    public GCPlayerCurSkillPageInfo()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 22 = 20 common bytes + 1 for curSkillPage + 1 for the bool, which goes out as a single
        // byte.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(curSkillPage);
        msgHead.Write(isSkillPage2Open);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads the byte before the bool, matching GetBytes. Both are one byte, so swapping them
        // would shift nothing else but would mix the two values up.
        msgHead.Read(inByteArray, inLen, ref curSkillPage);
        msgHead.Read(inByteArray, inLen, ref isSkillPage2Open);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/* 634 技能升级请求 */
public class CGSkillUpgrade : MsgBase
{
    public const ushort wCmd = 634;
    public const bool isTCP = true;

    public int skillType;
    public uint skillID;
    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public CGSkillUpgrade()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 29 = 20 common bytes + 4 skillType + 4 skillID + 1 skillPage.
        return (ushort)(29);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // skillType and skillID are both 4 bytes with no marker between them, so if writer and
        // reader disagreed on their order, each would silently receive the other's value.
        msgHead.Write(skillType);
        msgHead.Write(skillID);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Parses the header first; the Read calls after it take no offset and rely on the position
        // msgHead set there.
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref skillType);
        msgHead.Read(inByteArray, inLen, ref skillID);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 635   服务器告诉客户端升级结果 */
public class GCSkillUpgrade : MsgBase
{
    public const ushort wCmd = 635;
    public const bool isTCP = true;

    public int result;
    public MsgHead msgHead = new MsgHead();

    public GCSkillUpgrade()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 24 = 20 common bytes + the 4-byte result. Replies 641, 782 and 784 share this exact
        // layout and are told apart only by wCmd.
        return (ushort)(24);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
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
};
/* 636 请求装备技能 */
public class CGEquipSkill : MsgBase
{
    public const ushort wCmd = 636;
    public const bool isTCP = true;

    public uint skillID;
    public uint position;
    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public CGEquipSkill()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 29 = 20 + 4 skillID + 4 position + 1 skillPage. This is the same total as
        // CGSkillUpgrade, though its first 4-byte field holds something else.
        return (ushort)(29);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // skillID goes first, then position, then skillPage; GCEquipSkill carries its ID and
        // position in that same order before result.
        msgHead.Write(skillID);
        msgHead.Write(position);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref skillID);
        msgHead.Read(inByteArray, inLen, ref position);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 637 服务器告诉客户端装备技能结果 */
public class GCEquipSkill : MsgBase
{
    public const ushort wCmd = 637;
    public const bool isTCP = true;

    public uint equipSkillID;
    public uint equipSkillPos;
    public int result;
    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public GCEquipSkill()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 33 = 20 + 4 equipSkillID + 4 equipSkillPos + 4 result + 1 skillPage.
        return (ushort)(33);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(equipSkillID);
        msgHead.Write(equipSkillPos);
        msgHead.Write(result);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref equipSkillID);
        msgHead.Read(inByteArray, inLen, ref equipSkillPos);
        msgHead.Read(inByteArray, inLen, ref result);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 638 请求清除技能点 */
public class CGClearSkillPoint : MsgBase
{
    public const ushort wCmd = 638;
    public const bool isTCP = true;

    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public CGClearSkillPoint()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 21 = 20 + the skillPage byte. Requests 781 and 783 use the identical one-byte layout, so
        // only wCmd separates these three requests.
        return (ushort)(21);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Any byte value from 0 to 255 is accepted here as the page number.
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 639 服务器告诉客户端清除技能点结果 */
public class GCClearSkillPoint : MsgBase
{
    public const ushort wCmd = 639;
    public const bool isTCP = true;

    public uint remainPoint;
    public int result;
    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public GCClearSkillPoint()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 29 = 20 + 4 remainPoint + 4 result + 1 skillPage.
        return (ushort)(29);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(remainPoint);
        msgHead.Write(result);
        // skillPage goes last, after remainPoint and result, as in the 633 reply.
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref remainPoint);
        msgHead.Read(inByteArray, inLen, ref result);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};

/* 640 请求解锁技能 */
public class CGUnlockSkill : MsgBase
{
    public const ushort wCmd = 640;
    public const bool isTCP = true;

    public int skillType;
    public uint skillID;
    public bool useRuby;
    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public CGUnlockSkill()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 30 = 20 + 4 skillType + 4 skillID + 1 useRuby + 1 skillPage, with the bool counted as
        // one byte.
        return (ushort)(30);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(skillType);
        msgHead.Write(skillID);
        // useRuby sits between skillID and skillPage. Because both are single bytes, the reader
        // must take them in this order to keep the flag and the page apart.
        msgHead.Write(useRuby);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref skillType);
        msgHead.Read(inByteArray, inLen, ref skillID);
        msgHead.Read(inByteArray, inLen, ref useRuby);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 641 服务器告诉客户端解锁技能结果 */
public class GCUnlockSkill : MsgBase
{
    public const ushort wCmd = 641;
    public const bool isTCP = true;

    public int result;
    public MsgHead msgHead = new MsgHead();

    public GCUnlockSkill()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Same 24-byte result-only layout as 635.
        return (ushort)(24);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref result);
        // Returns true whatever result holds, so the outcome has to be judged from result, not
        // from this return value.
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 781 请求切换技能页 */
public class CGSwitchSkillPageReq : MsgBase
{
    public const ushort wCmd = 781;
    public const bool isTCP = true;

    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public CGSwitchSkillPageReq()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 21 = 20 + the skillPage byte, the same body as 638 and 783.
        return (ushort)(21);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        // The page number is written as a raw byte, so values above 255 cannot be sent.
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 782 服务器返回切换技能页结果 */
public class GCSwitchSkillPageRst : MsgBase
{
    public const ushort wCmd = 782;
    public const bool isTCP = true;

    public int result;
    public MsgHead msgHead = new MsgHead();

    public GCSwitchSkillPageRst()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Same 24-byte result-only layout as 635 and 641.
        return (ushort)(24);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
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
};
/* 783 请求激活技能页 */
public class CGActiveSkillPageReq : MsgBase
{
    public const ushort wCmd = 783;
    public const bool isTCP = true;

    public byte skillPage;

    public MsgHead msgHead = new MsgHead();

    public CGActiveSkillPageReq()
        : base()
    {
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // Same one-byte body as 781; the two requests differ only in the command written into the
        // header.
        return (ushort)(21);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(skillPage);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref skillPage);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
/* 784 服务器返回激活技能页结果 */
public class GCActiveSkillPageRst : MsgBase
{
    public const ushort wCmd = 784;
    public const bool isTCP = true;

    public int result;
    public MsgHead msgHead = new MsgHead();

    public GCActiveSkillPageRst()
        : base()
    {
        // Each reply instance advances the key sequence too, just as the requests do.
        msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return (ushort)(24);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        // Reads the single 4-byte result after the header; the method reports true regardless of
        // its value.
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
};
