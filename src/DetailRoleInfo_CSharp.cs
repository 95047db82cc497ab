/*
 * Holds one role's detailed state as a plain message struct: counters, currencies, HP and MP, plus
 * the nested action point and basic info parts. GetMsgLen takes its size from MsgHead.SizeOf over
 * this type, so adding, removing or retyping a field changes the wire layout.
 */
using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class DetailRoleInfo_CSharp
{
    /// <summary>
    /// The nested parts start as new objects, so they are not null before a message fills them.
    /// </summary>
    public ActionPoint_CSharp actionPoint = new ActionPoint_CSharp();
    public uint bagNum;
    public BasicRoleInfo_CSharp basicInfo = new BasicRoleInfo_CSharp();
    public uint blueCrystal;
    public uint crystalGatherLeftTimes;
    public uint curExp;
    public uint curHp;
    public long curMoney;
    public uint curMp;
    public uint dragonPill;
    public uint dragonSoul;
    public uint dragonSoulPiece;
    public uint dragonSummonedNum;
    public uint honorVal;
    public int isFinish5Star;
    public uint knowledgeVal;
    public uint leftPvpTimes;
    public uint maxHp;
    public uint maxMp;
    public uint medalNum;
    public uint prestigeVal;
    public uint redCrystal;
    public uint reviveCoinNum;
    public uint sacredSeal;
    public uint skillPoint;
    public int unionFightMemerIndex;
    public uint vipCharged;
    public uint vipLev;

    public DetailRoleInfo_CSharp()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(DetailRoleInfo_CSharp));
    }
}
