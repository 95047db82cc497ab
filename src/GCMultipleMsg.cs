/*
 * Defines fixed-layout binary messages, one MsgBase subclass per command ID, each holding its own
 * MsgHead plus a few value fields, nested records or fixed-length record arrays. GetMsgLen adds up
 * the body field sizes plus 20 for the head. GetBytes passes that total and wCmd to SetHead,
 * appends each field with Write, and returns the head's innerBuf. FromByteArray parses the head
 * with HeadFromByte and then reads the same fields with Read. The Write order in GetBytes and the
 * Read order in FromByteArray set the wire layout, so the two must match each other and the peer.
 * The constructor calls IncKeyMsgSeq once per instance, and PrepareForResend calls
 * PrepareResendSeqID on the same head.
 */
using System;
using UnityEngine;

/// <summary>
/// Message 1021: a signed int result followed by one nested item record. The record's size comes
/// from the static MobileUnionShopItemInfo.GetMsgLen, not from the instance, so every instance of
/// this class reports the same length.
/// </summary>
public class GCMobileUnionShopBuyRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1021;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头

    //变长数组大小不应该有msg定义，应该在buf里边计算定义！！！！
    public int unionBuyRst;
    public MobileUnionShopItemInfo unionBuyItemInfo = new MobileUnionShopItemInfo();

    //Function
    public GCMobileUnionShopBuyRst()
    {
        // Runs once for each new instance. To send an existing instance again, PrepareForResend
        // works on this same head instead of constructing a new message.
        this.msgHead.IncKeyMsgSeq();
    }

    /// <summary>
    /// Example: 4 for unionBuyRst, plus the item record's static size I, plus 20, gives 24 + I. If
    /// a field is added or removed here but not in GetBytes and FromByteArray, the length given to
    /// SetHead stops matching the bytes written.
    /// </summary>
    public override UInt16 GetMsgLen()
    {
        return (UInt16)(
            sizeof(int)  // int unionBuyRst;
            + MobileUnionShopItemInfo.GetMsgLen() //  MobileUnionShopItemInfo unionBuyItemInfo = new MobileUnionShopItemInfo();
            + 20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        // SetHead runs before any body Write because it receives the total length and the command.
        // The body writes then follow in exactly the order FromByteArray reads them: result first,
        // then the item record.
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.unionBuyRst);
        this.msgHead.Write(this.unionBuyItemInfo);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // Only HeadFromByte receives arrOffset. The following Read calls pass just the array and
        // inLen, so they depend on the head having recorded where the body starts.
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.unionBuyRst);
        this.msgHead.Read(inByteArray, inLen, ref this.unionBuyItemInfo);
        // Returns true unconditionally. Nothing in this method compares inLen with GetMsgLen or
        // reports a short buffer.
        return true;
    }



    public override void PrepareForResend()
    {
        // Delegates to the head and leaves the body fields untouched, so a resend carries the same
        // field values with whatever sequence handling PrepareResendSeqID applies.
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1122, whose body is a single uint.
/// </summary>
public class CGMobileUnionBossInfoReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1122;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint selfUnionID;

    //Function
    public CGMobileUnionBossInfoReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 4 for the uint plus 20 for the head gives 24 bytes.
        return (UInt16)(sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.selfUnionID);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.selfUnionID);
        // As in every class here, returns true without checking that inLen covered the uint.
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1123: a signed result, then two nested fixed-size records, written and read in
/// declaration order.
/// </summary>
public class GCMobileUnionBossInfoRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1123;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public int bossInfoRst;
    public MobileUnionMemberBossFightInfo selfBossFightInfo = new MobileUnionMemberBossFightInfo();
    public MobileUnionBossInfo unionBossInfo = new MobileUnionBossInfo();

    //Function
    public GCMobileUnionBossInfoRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with F as MobileUnionMemberBossFightInfo.GetMsgLen() and U as
        // MobileUnionBossInfo.GetMsgLen(), the total is 4 + F + U + 20 = 24 + F + U.
        return (UInt16)(
            sizeof(int)  // int bossInfoRst;
            + MobileUnionMemberBossFightInfo.GetMsgLen() //selfBossFightInfo
            + MobileUnionBossInfo.GetMsgLen() //unionBossInfo
            + 20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.bossInfoRst);
        this.msgHead.Write(this.selfBossFightInfo);
        // unionBossInfo follows selfBossFightInfo. FromByteArray reads them in that same order,
        // and swapping either side alone would make each record pick up the other's bytes.
        this.msgHead.Write(this.unionBossInfo);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.bossInfoRst);
        this.msgHead.Read(inByteArray, inLen, ref this.selfBossFightInfo);
        this.msgHead.Read(inByteArray, inLen, ref this.unionBossInfo);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1124, carrying two uints.
/// </summary>
public class CGMobileUnionBossFightingReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1124;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint bossIndex;
    public uint useUnionMoney;

    //Function
    public CGMobileUnionBossFightingReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 4 + 4 + 20 = 28 bytes.
        return (UInt16)(sizeof(uint) + sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        // bossIndex is written before useUnionMoney. FromByteArray reads them in the same order.
        this.msgHead.Write(this.bossIndex);
        this.msgHead.Write(this.useUnionMoney);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.bossIndex);
        this.msgHead.Read(inByteArray, inLen, ref this.useUnionMoney);

        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1125: a signed result followed by a uint index.
/// </summary>
public class GCMobileUnionBossFightingRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1125;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public int bossFightingRst;
    public uint bossIndex;       // 如果bossFightingRst=60, 那么bossIndex=0才是正确的，因为宣战的时候说的1-27势力boss是序号1-27，而
    //服务器实际实现采用的数组存储，只是从1开始算数，但实际还是0-26，会出现现象是打1boss，返回打23的内容

    //Function
    public GCMobileUnionBossFightingRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 4 + 4 + 20 = 28 bytes, the same size as the 1124 request.
        return (UInt16)(
            sizeof(int) +  // int bossFightingRst;
            sizeof(uint) + // uint bossindex;
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.bossFightingRst);
        this.msgHead.Write(this.bossIndex);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.bossFightingRst);
        // bossIndex is stored exactly as received. No conversion between numbering schemes happens
        // in this class.
        this.msgHead.Read(inByteArray, inLen, ref this.bossIndex);
        return true;
    }

    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1126, carrying three uints.
/// </summary>
public class CGMobileUnionBossFightingBuffBuyReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1126;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint buff1TypeID;
    public uint buff2TypeID;
    public uint useCrystal;

    //Function
    public CGMobileUnionBossFightingBuffBuyReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 3 × 4 + 20 = 32 bytes.
        return (UInt16)(sizeof(uint) + sizeof(uint) + sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        // The fields go out in the order buff1TypeID, buff2TypeID, useCrystal, which matches
        // FromByteArray.
        this.msgHead.Write(this.buff1TypeID);
        this.msgHead.Write(this.buff2TypeID);
        this.msgHead.Write(this.useCrystal);
        return this.msgHead.innerBuf;
    }
    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.buff1TypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.buff2TypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.useCrystal);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}
/// <summary>
/// Message 1127: a signed result, then two uints with the same names as the 1126 request's first
/// two fields.
/// </summary>
public class GCMobileUnionBossFightingBuffBuyRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1127;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public int buffBuyRst;
    public uint buff1TypeID;
    public uint buff2TypeID;

    //Function
    public GCMobileUnionBossFightingBuffBuyRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 4 + 4 + 4 + 20 = 32 bytes. The result takes the leading slot, so the two buff
        // IDs sit 4 bytes later than in the request.
        return (UInt16)(sizeof(int) + sizeof(uint) + sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.buffBuyRst);
        this.msgHead.Write(this.buff1TypeID);
        this.msgHead.Write(this.buff2TypeID);
        return this.msgHead.innerBuf;
    }
    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.buffBuyRst);
        this.msgHead.Read(inByteArray, inLen, ref this.buff1TypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.buff2TypeID);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1128: two uints, a position record, two more uints and a Boolean.
/// </summary>
public class GCMobileUnionBossFightingNewMonster : MsgBase
{
    //Consts
    public const ushort wCmd = 1128;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint monsterTypeID;
    public uint monsterInsID;
    public PosInMsg_CSharp monsterPos = new PosInMsg_CSharp();
    public uint monsterHp;
    public uint monsterMaxHp;
    public Boolean isNewBoss;

    //Function
    public GCMobileUnionBossFightingNewMonster()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 4 + 4 + P + 4 + 4 + 1 + 20 = 37 + P, where P is PosInMsg_CSharp.GetMsgLen() and
        // sizeof(Boolean) is 1. The sum does not depend on order, so monsterPos being listed
        // second here does not fix its place on the wire.
        return (UInt16)(
            sizeof(uint) +  // uint monsterTypeID;
            sizeof(uint) + // uint monsterInsID;
            PosInMsg_CSharp.GetMsgLen() +
            sizeof(uint) + // uint monsterHp;
            sizeof(uint) + // uint monsterMaxHp;
            sizeof(Boolean) + // Boolean isNewBoss;
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        // The wire order comes from these calls, not from the field declarations: monsterHp,
        // monsterMaxHp and isNewBoss come before monsterPos, which is written last.
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.monsterTypeID);
        this.msgHead.Write(this.monsterInsID);
        this.msgHead.Write(this.monsterHp);
        this.msgHead.Write(this.monsterMaxHp);
        this.msgHead.Write(this.isNewBoss);
        this.msgHead.Write(this.monsterPos);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.monsterTypeID);
        this.msgHead.Read(inByteArray, inLen, ref this.monsterInsID);
        this.msgHead.Read(inByteArray, inLen, ref this.monsterHp);
        this.msgHead.Read(inByteArray, inLen, ref this.monsterMaxHp);
        this.msgHead.Read(inByteArray, inLen, ref this.isNewBoss);
        // monsterPos is read last to mirror GetBytes. Reading it second, in declaration order,
        // would shift the HP values and the Boolean.
        this.msgHead.Read(inByteArray, inLen, ref this.monsterPos);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1131: a signed int, three uints, one rank record for the receiver, and a fixed array of
/// rank records.
/// </summary>
public class GCMobileUnionBossFightingNewRank : MsgBase
{
    //Consts
    public const ushort wCmd = 1131;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    /// <summary>
    /// This one constant sets both the array allocation and the array's share of GetMsgLen, so
    /// changing it alters the wire size.
    /// </summary>
    public const int kUnionBossRankInfoMaxNum = 5;  //只会推送前5个玩家的菊花排行,之前误配置成4

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public int bossType;
    public uint bossHpMax;
    public uint bossHpLeft;
    public uint curPlayerNum;
    public MobileFightingRankInfo selfRankInfo = new MobileFightingRankInfo();
    /// <summary>
    /// Allocated at full length when the field is initialized. The constructor then fills every
    /// slot.
    /// </summary>
    public MobileFightingRankInfo[] rankInfoArr = new MobileFightingRankInfo[kUnionBossRankInfoMaxNum];

    //Function
    public GCMobileUnionBossFightingNewRank()
    {
        // Gives each slot its own record, so a freshly constructed message holds no null entry
        // when GetBytes or FromByteArray first reaches the array.
        for (int i = 0; i < kUnionBossRankInfoMaxNum; i++)
        {
            this.rankInfoArr[i] = new MobileFightingRankInfo();
        }

        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with R as MobileFightingRankInfo.GetMsgLen(), the total is 4 + 4 + 4 + 4 + R +
        // 5R + 20 = 36 + 6R. All five slots are counted whether or not they hold meaningful data.
        return (UInt16)(
            sizeof(int) +  // int bossType;
            sizeof(uint) + // uint bossHpMax;
            sizeof(uint) + // uint bossHpLeft;
            sizeof(uint) + // uint currPlayerNum;
            MobileFightingRankInfo.GetMsgLen() + //selfRankInfo
            kUnionBossRankInfoMaxNum * MobileFightingRankInfo.GetMsgLen() + //rankInfoArr
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.bossType);
        this.msgHead.Write(this.bossHpMax);
        this.msgHead.Write(this.bossHpLeft);
        this.msgHead.Write(this.curPlayerNum);
        this.msgHead.Write(this.selfRankInfo);
        // The whole array is passed in one call. Its length must stay kUnionBossRankInfoMaxNum for
        // the bytes written to match GetMsgLen.
        this.msgHead.Write(this.rankInfoArr);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.bossType);
        this.msgHead.Read(inByteArray, inLen, ref this.bossHpMax);
        this.msgHead.Read(inByteArray, inLen, ref this.bossHpLeft);
        this.msgHead.Read(inByteArray, inLen, ref this.curPlayerNum);
        this.msgHead.Read(inByteArray, inLen, ref this.selfRankInfo);
        // Reading by ref lets the head fill or replace the array. The field may therefore refer to
        // a different array object after this call.
        this.msgHead.Read(inByteArray, inLen, ref this.rankInfoArr);
        return true;
    }


    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1132, whose body is one Boolean.
/// </summary>
public class GCMobileUnionBossFightingEnd : MsgBase
{
    //Consts
    public const ushort wCmd = 1132;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public Boolean isSucceed;

    //Function
    public GCMobileUnionBossFightingEnd()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 1 + 20 = 21 bytes, because sizeof(Boolean) is 1 in C#.
        return (UInt16)(sizeof(Boolean) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.isSucceed);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.isSucceed);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1153 has the same single-uint body and 24-byte size as CGMobileUnionBossInfoReq. Only
/// wCmd tells the two apart on the wire.
/// </summary>
public class CGMobileKindomBossInfoReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1153;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint selfUnionID;

    //Function
    public CGMobileKindomBossInfoReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.selfUnionID);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.selfUnionID);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}


/// <summary>
/// Message 1154: a signed result, two nested records, then a uint, a Boolean and a uint.
/// </summary>
public class GCMobileKindomBossInfoRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1154;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public int bossInfoRst;
    public MobileUnionMemberBossFightInfo selfBossFightInfo = new MobileUnionMemberBossFightInfo();
    public MobileKindomBossInfo kindomBossInfo = new MobileKindomBossInfo();
    public uint selfUnionID;
    public Boolean isUnionOwner;
    public uint selfUnionMoney;

    //Function
    public GCMobileKindomBossInfoRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with F and K as the static sizes of the two records, the total is 4 + F + K + 4
        // + 1 + 4 + 20 = 33 + F + K.
        return (UInt16)(
            sizeof(int) +  // int bossInfoRst;
            MobileUnionMemberBossFightInfo.GetMsgLen() + //selfBossFightInfo
            MobileKindomBossInfo.GetMsgLen() + //kindomBossInfo
            sizeof(uint) + //selfUnionID
            sizeof(Boolean) + //isUnionOwner
            sizeof(uint) +  //selfUnionMoney
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        // The order is result, fight record, kingdom record, then the three trailing scalars,
        // exactly as FromByteArray reads them.
        this.msgHead.Write(this.bossInfoRst);
        this.msgHead.Write(this.selfBossFightInfo);
        this.msgHead.Write(this.kindomBossInfo);
        this.msgHead.Write(this.selfUnionID);
        this.msgHead.Write(this.isUnionOwner);
        this.msgHead.Write(this.selfUnionMoney);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.bossInfoRst);
        this.msgHead.Read(inByteArray, inLen, ref this.selfBossFightInfo);
        this.msgHead.Read(inByteArray, inLen, ref this.kindomBossInfo);
        this.msgHead.Read(inByteArray, inLen, ref this.selfUnionID);
        this.msgHead.Read(inByteArray, inLen, ref this.isUnionOwner);
        // selfUnionMoney is the final field. A change to the width of isUnionOwner or selfUnionID
        // would shift it.
        this.msgHead.Read(inByteArray, inLen, ref this.selfUnionMoney);

        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }
}


/// <summary>
/// Message 1134, whose body is a single byte.
/// </summary>
public class CGMobileUnionFightReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1134;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    /// <summary>
    /// One byte wide, so only values 0 through 255 fit. GCMobileUnionFightRst declares a field with
    /// the same name and width.
    /// </summary>
    public byte fightId;

    //Function
    public CGMobileUnionFightReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 1 + 20 = 21 bytes.
        return (UInt16)(sizeof(byte) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.fightId);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.fightId);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1135: a byte followed by a signed int.
/// </summary>
public class GCMobileUnionFightRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1135;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public byte fightId;
    public int rst;

    //Function
    public GCMobileUnionFightRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 1 + 4 + 20 = 25 bytes. No alignment padding is counted, so the int immediately
        // follows the byte.
        return (UInt16)(sizeof(byte) + sizeof(int) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        // fightId comes before rst here. GCMobileUnionBidRst uses the reverse order, identifier
        // after the result, for its own uint-plus-int body.
        this.msgHead.Write(this.fightId);
        this.msgHead.Write(this.rst);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.fightId);
        this.msgHead.Read(inByteArray, inLen, ref this.rst);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1136, whose body is one Boolean: 21 bytes in total.
/// </summary>
public class CGMobileUnionGetManorInfoReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1136;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    /// <summary>
    /// Sent with whatever value it holds, which is false unless assigned, since a C# bool field
    /// defaults to false.
    /// </summary>
    public Boolean unusedArg;

    //Function
    public CGMobileUnionGetManorInfoReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(Boolean) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.unusedArg);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.unusedArg);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1137: a fixed array of four manor records, followed by a count byte and two Booleans.
/// </summary>
public class GCMobileUnionGetManorInfoRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1137;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    /// <summary>
    /// This constant sets both the allocation and the array's share of GetMsgLen.
    /// </summary>
    public  const int kMalManorInfoMaxNum = 4;       //势力地个数，安卓和服务器都只按4个势力地处理

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    /// <summary>
    /// Always four entries on the wire regardless of realCount. realCount travels as a separate
    /// byte after the array.
    /// </summary>
    public MobileUnionSingleManorInfo[] manors = new MobileUnionSingleManorInfo[kMalManorInfoMaxNum];
    public byte realCount;
    public Boolean isEnd;
    public Boolean selfCanPickReward;

    //Function
    public GCMobileUnionGetManorInfoRst()
    {
        // Fills all four slots so the array holds no null entries in a new instance.
        for (int i = 0; i < kMalManorInfoMaxNum; i++)
        {
            this.manors[i] = new MobileUnionSingleManorInfo();
        }

        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with M as MobileUnionSingleManorInfo.GetMsgLen(), the total is 4M + 1 + 1 + 1 +
        // 20 = 23 + 4M. The third, uncommented one-byte term is selfCanPickReward.
        return (UInt16)(

            kMalManorInfoMaxNum * MobileUnionSingleManorInfo.GetMsgLen() + // manors
                sizeof(byte) +  // realCount;
                sizeof(Boolean) + // isEnd;
                sizeof(Boolean) +
                20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        // The array is written first, ahead of realCount. The fields that follow therefore start
        // at the offset set by the fixed capacity, not by realCount.
        this.msgHead.Write(this.manors);
        this.msgHead.Write(this.realCount);
        this.msgHead.Write(this.isEnd);
        this.msgHead.Write(this.selfCanPickReward);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manors);
        // realCount is read only after the whole array, matching GetBytes.
        this.msgHead.Read(inByteArray, inLen, ref this.realCount);
        this.msgHead.Read(inByteArray, inLen, ref this.isEnd);
        this.msgHead.Read(inByteArray, inLen, ref this.selfCanPickReward);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1138, carrying two uints: 28 bytes.
/// </summary>
public class CGMobileUnionBidReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1138;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    /// <summary>
    /// A uint here. CGMobileUnionGetFightInfoReq and CGMobileUnionFightPickRewardReq carry their
    /// manorId as a single byte instead.
    /// </summary>
    public uint manorId;
    public uint bidUnionMoney;

    //Function
    public CGMobileUnionBidReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(uint) + sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.bidUnionMoney);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        this.msgHead.Read(inByteArray, inLen, ref this.bidUnionMoney);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1139: a uint followed by a signed int.
/// </summary>
public class GCMobileUnionBidRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1139;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头

    public uint manorId;
    public int rst;

    //Function
    public GCMobileUnionBidRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: 4 + 4 + 20 = 28 bytes.
        return (UInt16)(sizeof(uint) + sizeof(int) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.rst);

        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        // manorId is read before rst, mirroring GetBytes.
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);

        this.msgHead.Read(inByteArray, inLen, ref this.rst);

        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1140, carrying two uints: 4 + 4 + 20 = 28 bytes.
/// </summary>
public class CGMobileUnionGetBidListReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1140;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint manorId;
    public uint pageIndex;

    //Function
    public CGMobileUnionGetBidListReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(uint) + sizeof(uint) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        // manorId goes first and pageIndex second. The reply class begins its body with the same
        // two fields in the same order.
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.pageIndex);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        this.msgHead.Read(inByteArray, inLen, ref this.pageIndex);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1141: two uints, a fixed array of ten bid records, a count byte and a Boolean.
/// </summary>
public class GCMobileUnionGetBidListRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1141;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    /// <summary>
    /// This constant fixes both the array allocation and the array's share of GetMsgLen, so every
    /// instance has the same size.
    /// </summary>
    public const int kUnionBidPerPageMaxNum = 10; // 每页最多10条出价记录

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public uint manorId;
    public uint pageIndex;
    /// <summary>
    /// Sized to kUnionBidPerPageMaxNum and filled in the constructor, so every instance occupies
    /// the same number of bytes.
    /// </summary>
    public MobileUnionBidInfo[] bids = new MobileUnionBidInfo[kUnionBidPerPageMaxNum];

    public byte realCount;
    public Boolean isEnd;

    //Function
    public GCMobileUnionGetBidListRst()
    {
        // Creates all ten records, so the array holds no nulls in a new instance.
        for (int i = 0; i < kUnionBidPerPageMaxNum; i++)
        {
            this.bids[i] = new MobileUnionBidInfo();
        }

        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with B as MobileUnionBidInfo.GetMsgLen(), the total is 4 + 4 + 10B + 1 + 1 + 20
        // = 30 + 10B. All ten slots are counted regardless of realCount.
        return (UInt16)(
            sizeof(uint) + // manorId
            sizeof(uint) + // pageIndex
            kUnionBidPerPageMaxNum*MobileUnionBidInfo.GetMsgLen() + // bids
            sizeof(byte) + // realCount;
            sizeof(Boolean) + // isEnd
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.pageIndex);
        // The full array is written before realCount and isEnd, so those two trailing bytes always
        // sit after all ten slots.
        this.msgHead.Write(this.bids);
        this.msgHead.Write(this.realCount);
        this.msgHead.Write(this.isEnd);

        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        this.msgHead.Read(inByteArray, inLen, ref this.pageIndex);
        // The order mirrors GetBytes: bids, then realCount, then isEnd.
        this.msgHead.Read(inByteArray, inLen, ref this.bids);

        this.msgHead.Read(inByteArray, inLen, ref this.realCount);
        this.msgHead.Read(inByteArray, inLen, ref this.isEnd);

        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1142, whose body is a single byte: 21 bytes.
/// </summary>
public class CGMobileUnionGetFightInfoReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1142;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public byte manorId;

    //Function
    public CGMobileUnionGetFightInfoReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(byte) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1143: a byte, a signed int, a nested record and a Boolean.
/// </summary>
public class GCMobileUnionGetFightInfoRst : MsgBase
{
    //Consts
    public const ushort wCmd = 1143;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public byte manorId;
    public int rst;
    public MobileUnionFightInfo fightInfo = new MobileUnionFightInfo();
    public Boolean selfCanFight;

    //Function
    public GCMobileUnionGetFightInfoRst()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(byte) + sizeof(int) + MobileUnionFightInfo.GetMsgLen() + sizeof(Boolean) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.rst);
        // selfCanFight is written before fightInfo, even though it is declared after it.
        // FromByteArray uses the same order, and that order is what the peer sees.
        this.msgHead.Write(this.selfCanFight);
        this.msgHead.Write(this.fightInfo);

        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        this.msgHead.Read(inByteArray, inLen, ref this.rst);
        // selfCanFight is read before fightInfo to mirror GetBytes. Following declaration order
        // instead would misalign the record.
        this.msgHead.Read(inByteArray, inLen, ref this.selfCanFight);
        this.msgHead.Read(inByteArray, inLen, ref this.fightInfo);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1144: two bytes, a uint, and a fixed pair of score records.
/// </summary>
public class GCMobileUnionFightEndNtf : MsgBase
{
    //Consts
    public const ushort wCmd = 1144;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    /// <summary>
    /// Sets both the array allocation and the array's share of GetMsgLen.
    /// </summary>
    public const int kMobileUnionFightMaxSideCountMax =2;

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public byte manorId;
    public byte fightId;
    public uint winUnionId;
    /// <summary>
    /// Always two entries. The constructor fills both.
    /// </summary>
    public MobileUnionFightScoreInfo[] scones = new MobileUnionFightScoreInfo[kMobileUnionFightMaxSideCountMax];

    //Function
    public GCMobileUnionFightEndNtf()
    {
        for (int i = 0; i < kMobileUnionFightMaxSideCountMax; i++)
        {
            this.scones[i] = new MobileUnionFightScoreInfo();
        }

        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with S as MobileUnionFightScoreInfo.GetMsgLen(), the total is 1 + 1 + 2S + 4 +
        // 20 = 26 + 2S. The term commented "uint unionId" is the size of winUnionId.
        return (UInt16)(
            sizeof(byte) + // manorId
            sizeof(byte) + // fightId
            kMobileUnionFightMaxSideCountMax * MobileUnionFightScoreInfo.GetMsgLen() + // scones
            sizeof(uint) + // uint unionId
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.fightId);
        // winUnionId goes out before the score array, although GetMsgLen lists it after. Only the
        // Write order matters for the layout.
        this.msgHead.Write(this.winUnionId);
        this.msgHead.Write(this.scones);

        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        this.msgHead.Read(inByteArray, inLen, ref this.fightId);
        this.msgHead.Read(inByteArray, inLen, ref this.winUnionId);
        // Reads the array last, after winUnionId, exactly as GetBytes wrote it.
        this.msgHead.Read(inByteArray, inLen, ref this.scones);

        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1145: two bytes, a uint, and two fixed joined-info records.
/// </summary>
public class GCMobileUnionFightJoinedInfo : MsgBase
{
    //Consts
    public const ushort wCmd = 1145;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    /// <summary>
    /// Sets both the array allocation and the array's share of GetMsgLen.
    /// </summary>
    public const int kMobileUnionJoinedInfoMaxSideCountMax = 2;

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public byte manorId;
    public byte fightId;
    public uint fightStartCountdown;
    public MobileUnionFightJoinedInfo[] joinedInfo = new MobileUnionFightJoinedInfo[kMobileUnionJoinedInfoMaxSideCountMax];

    //Function
    public GCMobileUnionFightJoinedInfo()
    {
        // Both records are created up front, so a new instance holds no null entries.
        for (int i = 0; i < kMobileUnionJoinedInfoMaxSideCountMax; i++)
        {
            this.joinedInfo[i] = new MobileUnionFightJoinedInfo();
        }

        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        // Example: with J as MobileUnionFightJoinedInfo.GetMsgLen(), the total is 1 + 1 + 2J + 4 +
        // 20 = 26 + 2J. The uncommented uint term is fightStartCountdown.
        return (UInt16)(
            sizeof(byte) +  // manoId
            sizeof(byte) + // fightId
            kMobileUnionJoinedInfoMaxSideCountMax * MobileUnionFightJoinedInfo.GetMsgLen() + // joinedinfo
            sizeof(uint) +
            20); // MsgHead
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        this.msgHead.Write(this.fightId);
        // The uint goes before the two-element array, which is written last. FromByteArray reads
        // in the same order.
        this.msgHead.Write(this.fightStartCountdown);
        this.msgHead.Write(this.joinedInfo);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        this.msgHead.Read(inByteArray, inLen, ref this.fightId);
        this.msgHead.Read(inByteArray, inLen, ref this.fightStartCountdown);
        this.msgHead.Read(inByteArray, inLen, ref this.joinedInfo);
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}

/// <summary>
/// Message 1146, whose body is one byte: 21 bytes. Its layout matches CGMobileUnionGetFightInfoReq,
/// and only wCmd differs.
/// </summary>
public class CGMobileUnionFightPickRewardReq : MsgBase
{
    //Consts
    public const ushort wCmd = 1146;     //功能ID
    public const Boolean isTCP = true;     //使用TCP发送

    //Vars
    public MsgHead msgHead = new MsgHead();			//消息头
    public byte manorId;

    //Function
    public CGMobileUnionFightPickRewardReq()
    {
        this.msgHead.IncKeyMsgSeq();
    }

    public override UInt16 GetMsgLen()
    {
        return (UInt16)(sizeof(byte) + 20);
    }

    public override Boolean IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        this.msgHead.SetHead(GetMsgLen(), wCmd);
        this.msgHead.Write(this.manorId);
        return this.msgHead.innerBuf;
    }

    public override Boolean FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        this.msgHead.HeadFromByte(inByteArray, arrOffset, inLen);   //消息头序列化
        this.msgHead.Read(inByteArray, inLen, ref this.manorId);
        // Returns true unconditionally, as in every FromByteArray above, without checking inLen
        // against the 21 bytes GetMsgLen reports.
        return true;
    }



    public override void PrepareForResend()
    {
        this.msgHead.PrepareResendSeqID();
    }

}
