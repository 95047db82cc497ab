/*
 * Loads per-VIP-level values from two tables: vip_mobile for numbers and VipDes_mobile for text.
 * Entries are keyed by the feature type in each row's id column. The first Instance call
 * constructs the manager and runs InitCSVCofig, which fills the int map and then the string map.
 * Each entry is a list of 13 values, one for each VIP level from 0 to 12. The getters index those
 * lists by level and fall back to 0 or null for unknown types or out-of-range levels. The search
 * helpers are built on GetIntData.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

/// <summary>
/// 豪华版
/// </summary>
public class VipPlusConfig
{
    /// <summary>
    /// Values match the id column of both tables. No member has the value 26. An id outside the
    /// listed values is still cast and stored, because an enum cast does not check the range.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// 显示等级
        /// </summary>
        VipDes = 0,
        /// <summary>
        /// 经验增益
        /// </summary>
        Experience = 1,
        /// <summary>
        /// 一次性礼包
        /// </summary>
        DisposableGift = 2,
        /// <summary>
        /// 每日礼包
        /// </summary>
        EverydayGift = 3,
        /// <summary>
        /// 税收
        /// </summary>
        TaxRevenue = 4,
        /// <summary>
        /// 竞技场鼓舞buff
        /// </summary>
        ArenaBuff = 5,
        /// <summary>
        /// 购买体力次数
        /// </summary>
        ActionPointTimes = 6,
        /// <summary>
        /// 点金手次数
        /// </summary>
        GoldenHandTimes = 7,
        /// <summary>
        /// 爬塔双倍奖励
        /// </summary>
        TowerDoubleReward = 8,
        /// <summary>
        /// 剧情副本重置次数
        /// </summary>
        StoryLevelResetTimes = 9,
        /// <summary>
        /// 血色回廊次数
        /// </summary>
        BloodBuyTimes = 10,
        /// <summary>
        /// 拍卖行拍卖数量
        /// </summary>
        AuctionNum = 11,
        /// <summary>
        /// 战魂副本购买次数
        /// </summary>
        PetSoulBuyTimes = 12,
        /// <summary>
        /// 战魂副本自动战斗
        /// </summary>
        PetSoulBattleAuto = 13,
        /// <summary>
        /// 进阶锁定属性数量
        /// </summary>
        ResetPropertyLockNum = 14,
        /// <summary>
        /// 精炼免费购买次数
        /// </summary>
        EquipLevelBuyTimes = 15,
        /// <summary>
        /// 精炼大师次数
        /// </summary>
        EquipLevelInviteMaster = 16,
        /// <summary>
        /// 许愿免费次数
        /// </summary>
        MayaFreeTimes = 17,
        /// <summary>
        /// 恶魔广场次数
        /// </summary>
        DevilSquareBuyTimes = 18,
        /// <summary>
        /// 日常可完成任务价格
        /// </summary>
        DailyCompleteTaskPrice = 19,
        /// <summary>
        /// 寻宝免费次数
        /// </summary>
        TreasureFreeTime = 20,
        /// <summary>
        /// 强化失败保护等级
        /// </summary>
        EquipStrengthFailedLevel = 21,
        /// <summary>
        /// 强化自动强化强化失败保护等级
        /// </summary>
        EquipStrengthFailedLevelPlus = 22,
        /// <summary>
        /// 精炼住魂解锁数量
        /// </summary>
        BatlleSoulLockNum = 23,
        /// <summary>
        /// 采集星星冻结
        /// </summary>
        OccupyStarLock = 24,
        /// <summary>
        /// 深渊自动战斗
        /// </summary>
        AbyssAutoBattle = 25,
        /// <summary>
        /// 技能解锁
        /// </summary>
        SkillUnlock = 27,
    }
}

public class VipPlusConfigManager
{
    /// <summary>
    /// The highest VIP level. The tables carry columns vip0 to vip12, one more than this value, so
    /// each list holds 13 entries.
    /// </summary>
    public const int Const_vipMaxLevel = 12;

	private const string CSV_PATH = "vip_mobile";
    private const string CSV_PATH_DES = "VipDes_mobile";
	private static VipPlusConfigManager _Instance;

    /// <summary>
    /// The public field and the Data property share the same dictionary, so callers can change the
    /// loaded values directly.
    /// </summary>
    public Dictionary<VipPlusConfig.Type, List<int>> _intDatas;

    public Dictionary<VipPlusConfig.Type, List<string>> _stringDatas;

    public Dictionary<VipPlusConfig.Type, List<int>> Data
    {
        get { return _intDatas; }
    }

	public static VipPlusConfigManager Instance()
	{
		if(_Instance == null)
		{
            _Instance = new VipPlusConfigManager();
			_Instance.InitCSVCofig();
		}

        return _Instance;
	}

	private void InitCSVCofig()
	{
		if(null == _intDatas)
		{
			_intDatas = new Dictionary<VipPlusConfig.Type,List<int>>();
		}

        if (null == _stringDatas)
        {
            _stringDatas = new Dictionary<VipPlusConfig.Type, List<string>>();
        }

		// Both tables are read in full on the first Instance call. A row whose id repeats replaces
		// the earlier row's list.
		SingleContent[] sContents = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);

		foreach(SingleContent sc in sContents)
		{
		    AnalyzeConfigInt(sc);
        }

        SingleContent[] sContentsDes = CSVHelper.ReadConfigFromCSV(CSV_PATH_DES, true);

        foreach (SingleContent sc in sContentsDes)
        {
            AnalyzeConfigString(sc);
        }
        
	}

	private void AnalyzeConfigInt(SingleContent sc)
	{
		VipPlusConfig config = new VipPlusConfig();
        VipPlusConfig.Type type;
        // A row with an empty id is skipped; a non-numeric id makes int.Parse throw and stops the
        // load.
        if (!string.IsNullOrEmpty(sc["id"]))
        {
            type = (VipPlusConfig.Type)(int.Parse(sc["id"]));
        }
        else
        {
            return;
        }

        List<int> _datas = new List<int>();

        // Always builds exactly 13 entries, one per column vip0 to vip12. An empty cell gives 0. A
        // non-numeric cell also gives 0, because TryParse sets value to 0 when it fails.
        for (int i = 0; i < 13;i++ )
        {
            string vipLv = "vip" + i.ToString();
            if (!string.IsNullOrEmpty(sc[vipLv]))
            {
                int value = 0;
                if (int.TryParse(sc[vipLv], out value))
                {
                    _datas.Add(value);
                }
                else
                {
                    _datas.Add(value);
                }
            }
            else
            {
                _datas.Add(0);
            }
        }
        
        if (_datas.Count > 0)
        {
             _intDatas[type] = _datas;
        }
     }


    private void AnalyzeConfigString(SingleContent sc)
    {
        VipPlusConfig config = new VipPlusConfig();
        VipPlusConfig.Type type;
        if (!string.IsNullOrEmpty(sc["id"]))
        {
            type = (VipPlusConfig.Type)(int.Parse(sc["id"]));
        }
        else
        {
            return;
        }

        List<string> _datas = new List<string>();

        for (int i = 0; i < 13; i++)
        {
            string vipLv = "vip" + i.ToString();
            if (!string.IsNullOrEmpty(sc[vipLv]))
            {
                // Empty cells become string.Empty rather than null. So GetStringData returns ""
                // for a missing text at a valid level, while null means an unknown type or level.
                _datas.Add(sc[vipLv]);
            }
            else
            {
                _datas.Add(string.Empty);
            }
        }

        if (_datas.Count > 0)
        {
            _stringDatas[type] = _datas;
        }
    }

    /// <summary>
    /// Returns 0 for an unloaded or unknown type, a negative level, or a level past the end of the
    /// list. So a result of 0 cannot tell a missing entry from a stored 0.
    /// </summary>
    public int GetIntData(VipPlusConfig.Type type, int level)
    {
        if (null == _intDatas || !_intDatas.ContainsKey(type))
        {
            return 0;
        }
        if (null == _intDatas[type] || level < 0 || level >= _intDatas[type].Count)
        {
            return 0;
        }
        return _intDatas[type][level];
    }

    /// <summary>
    /// 显示等级
    /// </summary>
    /// <returns></returns>
    public int GetVipDesLevel(VipPlusConfig.Type type, int vipValue)
    {
        // If the value at the player's level is positive, it is used. Otherwise the scan moves up
        // to Const_vipMaxLevel and returns the first positive value. For example, with a row
        // 0,0,3,... and vipValue 0, the scan finds 0 at level 0 and 0 at level 1, then returns 3
        // from level 2. With no positive entry, the original value (0 or negative) is returned.
        int lv = GetIntData(type, vipValue);
        if (lv > 0)
        { 
            return lv;
        }

        for (int i = vipValue + 1; i <= Const_vipMaxLevel; i++ )
        {
            int nextLv = GetIntData(type, i);
            if (nextLv > 0)
            {
                return nextLv;
            }
        }
        return lv;
    }

    /// <summary>
    /// Scans levels 0 to 19 and returns the first level whose int value equals vipValue. Levels
    /// past the list read as 0, so a search for 0 can match there. Returns 0 both when level 0
    /// matches and when nothing matches.
    /// </summary>
    public int GetFirstLevByVipValue(VipPlusConfig.Type type, int vipValue)
    {
        int retFirstLv = 0;
        for (int i = 0; i < 20; i++ )
        {
            if (GetIntData(type,i) == vipValue)
            {
                retFirstLv = i;
                break;
            }
        }
        return retFirstLv;
    }

    /// <summary>
    /// Same bounds rules as GetIntData, but returns null for unknown types or levels.
    /// </summary>
    public string GetStringData(VipPlusConfig.Type type, int level)
    {
        if (null == _stringDatas || !_stringDatas.ContainsKey(type))
        {
            return null;
        }
        if (null == _stringDatas[type] || level < 0 || level >= _stringDatas[type].Count)
        {
            return null;
        }
        return _stringDatas[type][level];
    }

    //得到VIP各等级数据列表
    public int[] GetVipIntDatas(VipPlusConfig.Type type)
    {
        // ToArray returns a new array, so callers may change it without touching the stored list.
        // A null result means there is no row for the type.
        if (null == _intDatas)
        {
            return null;
        }
        List<int> retList;
        if (_intDatas.TryGetValue(type,out retList))
        {
            return retList.ToArray();
        }
  
        return null;
    }
}
