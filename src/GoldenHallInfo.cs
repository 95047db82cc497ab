/*
 * Holds one message-borne snapshot of the golden hall: the guarding union, the current state and
 * its timing, the crystal's anger and health, the fighter counts on each side, and three ranking
 * tables. The rank arrays have lengths fixed by MsgType constants, so the message size stays the
 * same whatever the content. GetMsgLen asks MsgHead for that size from the type alone.
 */
using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class GoldenHallInfo
{
    public uint guardUnionID;
    [MsgStr(26)]
    public string guardUnionName = string.Empty;
    public int curState;
    public uint occupyStTime;
    public uint stateEndTime;
    public int crystalAngry;
    public uint crystalHP;
    public uint crystalHPMax;
    public ushort inFightingAtkerNum;
    public ushort inFightingGuardNum;
    /// <summary>
    /// The length comes from MsgType rather than from received data, so a snapshot always carries
    /// every ranking slot, including empty ones.
    /// </summary>
    public ActivityFightInfo[] guardPlayerRankInfo = new ActivityFightInfo[MsgType.GOLDENHALL_PLAYRANK_DMG_NUM];
    public ActivityFightInfo[] atkPlayerRankInfo = new ActivityFightInfo[MsgType.GOLDENHALL_PLAYRANK_KILL_NUM];
    public ActivityFightInfo[] unionRankInfo = new ActivityFightInfo[MsgType.GOLDENHALL_UNIONRANK_NUM];

    /// <summary>
    /// Every slot is filled with a fresh ActivityFightInfo, so code that fills or walks the rank
    /// arrays never meets a null entry.
    /// </summary>
    public GoldenHallInfo()
    {
        for (int i = 0; i < guardPlayerRankInfo.Length; i++)
            guardPlayerRankInfo[i] = new ActivityFightInfo();
        for (int i = 0; i < atkPlayerRankInfo.Length; i++)
            atkPlayerRankInfo[i] = new ActivityFightInfo();
        for (int i = 0; i < unionRankInfo.Length; i++)
            unionRankInfo[i] = new ActivityFightInfo();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(GoldenHallInfo));
    }
}
