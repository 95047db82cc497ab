/*
 * Loads red envelope activity rows and splits them by envelope type. On the first Instance() call,
 * InitCSVCofig parses every row, builds one list for RED and one for GOLDEN, and then stores for
 * each type the largest GetTheTime found in its list. The lookup methods search only those two
 * lists, so rows whose RedEnvelope_ID is neither type are parsed but never returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityRedEnvelopeConfigManager
{
    #region Contants

    private const string CSV_PATH = "aactivity_RedEnvelope_mobile";//包含具体内容的csv文件名

    #endregion Contants
    #region Fields

    /// <summary>
    /// Singleton Instance of the Manager
    /// </summary>
    private static ActivityRedEnvelopeConfigManager _Instance;

    /// <summary>
    /// Filled with just the RED and GOLDEN keys, and each list keeps the CSV row order.
    /// </summary>
    private Dictionary<E_RED_ENVELOPE_TYPE, List<ActivityRedEnvelopeConfig>> m_envelopeIdDic = new Dictionary<E_RED_ENVELOPE_TYPE, List<ActivityRedEnvelopeConfig>>();
    /// <summary>
    /// Caches the largest GetTheTime per type, as computed by GetAwardRemainDays.
    /// </summary>
    private Dictionary<E_RED_ENVELOPE_TYPE, int> m_maxRemainDaysDic = new Dictionary<E_RED_ENVELOPE_TYPE, int>();

    #endregion Fields

    #region Constructs

    public static ActivityRedEnvelopeConfigManager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new ActivityRedEnvelopeConfigManager();
            _Instance.InitCSVCofig();
        }

        return _Instance;
    }

    #endregion Constructs

    #region Functions

    /// <summary>
    /// 初始化 csv 配置
    /// </summary>
    private void InitCSVCofig()
    {
        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CSV_PATH);
        E_RED_ENVELOPE_TYPE type = E_RED_ENVELOPE_TYPE.RED;
        List<ActivityRedEnvelopeConfig> configlist = new List<ActivityRedEnvelopeConfig>();
        foreach (SingleContent sc in scArray)
        {
            ActivityRedEnvelopeConfig config = AnalyzeConfig(sc);
            if (config != null)
            {
                configlist.Add(config);
            }
        }

        // The ContainsKey guards stop Dictionary.Add from throwing on a key that is already
        // present if this method runs again on the same instance.
        if (!m_envelopeIdDic.ContainsKey(E_RED_ENVELOPE_TYPE.RED))
        {
            m_envelopeIdDic.Add(E_RED_ENVELOPE_TYPE.RED,
                configlist.FindAll(x => { return x.RedEnvelope_ID == E_RED_ENVELOPE_TYPE.RED; }));
        }

        if (!m_envelopeIdDic.ContainsKey(E_RED_ENVELOPE_TYPE.GOLDEN))
        {
            m_envelopeIdDic.Add(E_RED_ENVELOPE_TYPE.GOLDEN,
                configlist.FindAll(x => { return x.RedEnvelope_ID == E_RED_ENVELOPE_TYPE.GOLDEN; }));
        }

        // Must run after both lists are stored, because GetAwardRemainDays reads m_envelopeIdDic;
        // run earlier, it would find no key and cache 0.
        if (!m_maxRemainDaysDic.ContainsKey(E_RED_ENVELOPE_TYPE.RED))
        {
            m_maxRemainDaysDic.Add(E_RED_ENVELOPE_TYPE.RED, GetAwardRemainDays(E_RED_ENVELOPE_TYPE.RED));
        }

        if (!m_maxRemainDaysDic.ContainsKey(E_RED_ENVELOPE_TYPE.GOLDEN))
        {
            m_maxRemainDaysDic.Add(E_RED_ENVELOPE_TYPE.GOLDEN, GetAwardRemainDays(E_RED_ENVELOPE_TYPE.GOLDEN));
        }
    }

    private ActivityRedEnvelopeConfig AnalyzeConfig(SingleContent sc)
    {
        ActivityRedEnvelopeConfig config = new ActivityRedEnvelopeConfig();
        if (!string.IsNullOrEmpty(sc["activityID"]))
        {
            config.activityID = int.Parse(sc["activityID"]);
        }

        if (!string.IsNullOrEmpty(sc["activityDistinguish"]))
        {
            config.activityDistinguish = int.Parse(sc["activityDistinguish"]);
        }

        if (!string.IsNullOrEmpty(sc["activityTagID"]))
        {
            config.activityTagID = int.Parse(sc["activityTagID"]);
        } 
        
        if (!string.IsNullOrEmpty(sc["Tagname"]))
        {
            config.Tagname = sc["Tagname"];
        } 
        
        if (!string.IsNullOrEmpty(sc["RedEnvelope_ID"]))
        {
            // The integer is cast to the enum without validation, so a value other than RED or
            // GOLDEN is kept on the record and then left out of both lists.
            config.RedEnvelope_ID = (E_RED_ENVELOPE_TYPE)int.Parse(sc["RedEnvelope_ID"]);
        }

        if (!string.IsNullOrEmpty(sc["RedEnvelope_Name"]))
        {
            config.RedEnvelope_Name = sc["RedEnvelope_Name"];
        } 
        
        if (!string.IsNullOrEmpty(sc["Label_the_priority"]))
        {
            config.Label_the_priority = int.Parse(sc["Label_the_priority"]);
        } 
        
        if (!string.IsNullOrEmpty(sc["Label_the_priority"]))
        {
            config.Label_the_priority = int.Parse(sc["Label_the_priority"]);
        }
        
        if (!string.IsNullOrEmpty(sc["opening_time"]))
        {
            config.opening_time = int.Parse(sc["opening_time"]);
        }

        if (!string.IsNullOrEmpty(sc["end_time"]))
        {
            config.end_time = int.Parse(sc["end_time"]);
        }

        if (!string.IsNullOrEmpty(sc["Condition_ID"]))
        {
            config.Condition_ID = int.Parse(sc["Condition_ID"]);
        } 
        
        if (!string.IsNullOrEmpty(sc["Condition_Num"]))
        {
            config.Condition_Num = int.Parse(sc["Condition_Num"]);
        } 
        
        if (!string.IsNullOrEmpty(sc["GetTheTime"]))
        {
            config.GetTheTime = int.Parse(sc["GetTheTime"]);
        } 
        
        if (!string.IsNullOrEmpty(sc["Rewards_ID"]))
        {
            config.Rewards_ID = int.Parse(sc["Rewards_ID"]);
        } 
        
        if (!string.IsNullOrEmpty(sc["Rewards_Num"]))
        {
            config.Rewards_Num = int.Parse(sc["Rewards_Num"]);
        }
        
        return config;
    }

    /// <summary>
    /// Returns the stored list itself, and null for any type other than RED or GOLDEN.
    /// </summary>
    public List<ActivityRedEnvelopeConfig> GetCfgListByType(E_RED_ENVELOPE_TYPE type)
    {
        if (m_envelopeIdDic.ContainsKey(type))
        {
            return m_envelopeIdDic[type];
        }

        return null;
    }

    /// <summary>
    /// Walks both lists and returns the first row with this activityID, or null when none matches.
    /// </summary>
    public ActivityRedEnvelopeConfig GetCfgByActivityID(int activityID)
    {
        foreach (List<ActivityRedEnvelopeConfig> list in m_envelopeIdDic.Values)
        {
            if (list == null)
            {
                continue;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].activityID == activityID)
                {
                    return list[i];
                }
            }
        }

        return null;
    }

    public ActivityRedEnvelopeConfig GetCfgByTagIDAndDays(int tagID, E_RED_ENVELOPE_TYPE type, int day)
    {
        foreach (List<ActivityRedEnvelopeConfig> list in m_envelopeIdDic.Values)
        {
            if (list == null)
            {
                continue;
            }

            for (int i = 0; i < list.Count; i++)
            {
                // All three fields must match. The type is tested on each row because the loop
                // walks every list, not just the list for that type.
                if (list[i].activityTagID == tagID && list[i].RedEnvelope_ID == type && list[i].GetTheTime == day)
                {
                    return list[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Takes the maximum GetTheTime for the type, starting from 0, so an empty list or all-negative
    /// values give 0. For example, RED rows with 1, 3 and 2 give 3.
    /// </summary>
    private int GetAwardRemainDays(E_RED_ENVELOPE_TYPE type)
    {
        int result = 0;
        if (m_envelopeIdDic.ContainsKey(type))
        {
            for (int i = 0; i < m_envelopeIdDic[type].Count; i++)
            {
                if (m_envelopeIdDic[type][i].GetTheTime > result)
                {
                    result = m_envelopeIdDic[type][i].GetTheTime;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns 0 for any type not cached during init.
    /// </summary>
    public int GetRemainDays(E_RED_ENVELOPE_TYPE type)
    {
        if (m_maxRemainDaysDic.ContainsKey(type))
        {
            return m_maxRemainDaysDic[type];
        }

        return 0;
    }
    
    #endregion Functions
}

/// <summary>
/// One red envelope row; RedEnvelope_ID decides which of the manager's two lists the row goes into.
/// </summary>
public class ActivityRedEnvelopeConfig
{
    public int activityID;//活动ID
    public int activityDistinguish;//活动区分
    public int activityTagID;//活动类型
    public string Tagname;//类型名称
    public E_RED_ENVELOPE_TYPE RedEnvelope_ID;//红包类型ID
    public string RedEnvelope_Name;//红包名称
    public int Label_the_priority;//标签优先级
    public int activity_type;//活动类型
    public int opening_time;//开启时间
    public int end_time;//结束时间
    public int Condition_ID;//红包领取条件ID
    public int Condition_Num;//红包领取条件数量
    public int GetTheTime;//第几天可领取
    public int Rewards_ID;//红包道具ID
    public int Rewards_Num;//红包道具数量
}
