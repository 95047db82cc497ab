/*
 * Holds a role's currencies, dragon items, VIP data and action points, copied from a
 * DetailRoleInfo_CSharp in the constructor. Action-point timers are stored as absolute seconds
 * since GameInfo.TIME_START, and getAPFullTime compares them with the current time to estimate how
 * long until action points are full.
 */
using System;

public class AssetProperty
{
	public long gold;
	public uint blue_crystal;
	public uint red_crystal;
	public uint prestige;
	public uint honor;
	public uint knowledge;
    public uint vip_lvl;
    public uint vip_charged;

	public uint _skill_point;
	public uint dragon_summonned_num;
	public uint dragon_pill;
	public uint dragon_soul;
	public uint dragon_soul_piece;
	public uint bag_num;

	public const int ADDONE_AP_SPAN = 300;
	public static int ORIGIN_AP = 150;
	public uint ap;

	public ActionPoint_CSharp ap_ref;

	public int m_nextAddOneApTime;
    public int nextAddOneApTime{
        get{ return m_nextAddOneApTime; }
        set{ m_nextAddOneApTime = value; }
    }
	public int nextAddSixtyApTime;
	public int nextAddFullApTime;

	/// <summary>
	/// Initialised from ORIGIN_AP, which is declared above it, so it starts at 150.
	/// </summary>
	public static int MAX_AP = ORIGIN_AP;

	public uint reviveCoinNum = 0;
	public uint pvpMedalNum = 0;
	public uint badgeNum = 0;
	public uint sacredSeal = 0;

    public uint skill_point{
        get{ return _skill_point; }
        set{ _skill_point = value; }
    }

    public AssetProperty(DetailRoleInfo_CSharp info)
    {
		
        gold = info.curMoney;
        blue_crystal = info.blueCrystal;
        red_crystal = info.redCrystal;
        prestige = info.prestigeVal;
        honor = info.honorVal;
		sacredSeal = info.sacredSeal;
        knowledge = info.knowledgeVal;

        vip_lvl = info.vipLev;
        vip_charged = info.vipCharged;

        skill_point = info.skillPoint;
        dragon_summonned_num = info.dragonSummonedNum;
        dragon_pill = info.dragonPill;
        dragon_soul = info.dragonSoul;
        dragon_soul_piece = info.dragonSoulPiece;
        bag_num = info.bagNum;

        ap_ref = info.actionPoint;
        ap = info.actionPoint.curActionPoint;

		reviveCoinNum = info.reviveCoinNum;

		DateTime now = DateTime.Now;
		int nowSec = (int)(now - GameInfo.TIME_START).TotalSeconds;

		// The server value is subtracted from the 300-second span: 120 gives a next point 180
		// seconds after nowSec.
		m_nextAddOneApTime = nowSec + (ADDONE_AP_SPAN - (int)info.actionPoint.nextAddOnePointTime);
		nextAddSixtyApTime = nowSec + (int)info.actionPoint.nextAddSixtyPointTime;
    }

    public uint totalCrystal
    {
        get{ return blue_crystal + red_crystal; }
    }

    public void subTotalCrytal(uint val)
    {
        // Red crystal is spent first and the rest comes from blue: with red 5, blue 20 and val 8,
        // red becomes 0 and blue 17.
        if(val > red_crystal){
            blue_crystal -= val - red_crystal;
            red_crystal = 0;
        }
        else{
            red_crystal -= val;
        }
    }

    public int getAPFullTime()
    {
        // Each point after the next one takes 300 seconds, and the wait for the next point is
        // added: ap 140 of 150 with 180 seconds left gives 9*300+180 = 2880. At MAX_AP the sum is
        // normally negative and is clamped to 0.
        int resultSecs = (MAX_AP - (int)ap - 1) * AssetProperty.ADDONE_AP_SPAN;
        
        DateTime now = DateTime.Now;
        int nowSec = (int)(now - GameInfo.TIME_START).TotalSeconds;

        int nextAddOneSecs = nextAddOneApTime - nowSec;
        resultSecs += nextAddOneSecs;
        
        if(resultSecs < 0)
        {
            resultSecs = 0;
        }

        return resultSecs;
    }

}
