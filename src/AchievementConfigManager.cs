/*
 * Loads achievement rows from one CSV and links them into chains. InitCSVConfig, run by the first
 * Instance() call, walks the rows in file order. A row whose prevId is 0 starts a group and is
 * stored as that group's head, and every other row inherits the previous row's headId. A row whose
 * prevId equals the id of the row just before it becomes that row's nextId. Rows with type 10 and
 * param3 1 also add their param2 to a skill-ID set, and lookups then go by id, by head id to group
 * index, or by membership in that set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Record for one achievement row; headId and nextId are filled by the linking pass in
/// InitCSVConfig, not read from the CSV.
/// </summary>
public class AchievementConfig
{
    // 基础信息
    public int id;
    public string name;
    public string icon;

    // condition
    public int type;
    public int condition;
    public int param1;
    public int param2;
    public int param3;

    // reward
    public int reward;
    public int rewardNum;

    public bool isShow;
    public int level;
    public int prevId;
    public int nextId;

    public int headId;

    public bool isEstablished;
    public bool isRewarded;
}

/// <summary>
/// 开门-成就
/// </summary>
public class AchievementConfigManager
{
    public const string CONFIG_NAME = "achievement_mobile";
    private Dictionary<int, AchievementConfig> m_dict;
    // group head id ==> group head index in grouped array
    private Dictionary<int, int> m_headIdIndexDict;
    //技能的额外表
    private System.Collections.Generic.HashSet<int> m_ExtraSkillTable;
    /// <summary>
    /// Holds only the group heads, in file order; the other members of a group are reached by
    /// following nextId.
    /// </summary>
    private AchievementConfig[] m_groupedArr;

    private static AchievementConfigManager m_instance;

    private AchievementConfigManager()
    {
    }

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static AchievementConfigManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new AchievementConfigManager();
            m_instance.InitCSVConfig();
        }

        return m_instance;
    }

    /// <summary>
    /// 通过id获取成就数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public AchievementConfig getConfig(int id)
    {
        AchievementConfig conf = null;
        if (m_dict.TryGetValue(id, out conf))
        {
            return conf;
        }

        return null;
    }

    /// <summary>
    /// 获取成就，分组后的列表形式
    /// </summary>
    /// <returns></returns>
    public AchievementConfig[] getGroupedList()
    {
        return m_groupedArr;
    }

    /// <summary>
    /// 通过headId获取成就分组（的数组的索引）
    /// </summary>
    /// <param name="headId"></param>
    /// <returns></returns>
    public int getHeadIdIndex(int headId)
    {
        int index;
        if (m_headIdIndexDict.TryGetValue(headId, out index))
        {
            return index;
        }

        // -1 means headId is not the id of any group head, and that includes the ids of members
        // that are not heads.
        return -1;
    }

    // 清除成就数据
    public void clearAchievementStatus()
    {
        // Drops only the singleton reference. The next Instance() call builds a fresh manager and
        // rereads the CSV, while references callers already hold keep the old data.
        m_instance = null;
    }

    public bool CheckIsExtraSkill(int skillID)
    {
        // True when skillID appeared as param2 on some row with type 10 and param3 equal to 1.
        return m_ExtraSkillTable.Contains(skillID);
    }

    /// <summary>
    /// 初始化csv配置
    /// </summary>
    private void InitCSVConfig()
    {
        SingleContent[] scArray = CSVHelper.ReadConfigFromCSV(CONFIG_NAME);
        m_dict = new Dictionary<int, AchievementConfig>(scArray.Length);
        m_headIdIndexDict = new Dictionary<int, int>();
        m_ExtraSkillTable = new System.Collections.Generic.HashSet<int>();

        AchievementConfig curConf = null;
        AchievementConfig prevConf = null;
        List<AchievementConfig> groupedList = new List<AchievementConfig>();
        int jobID = MyPlayerInfo.Instance().JobID;//我的职业ID
        foreach (SingleContent sc in scArray)
        {
            // prevConf is the row just before this one in file order, not the row that prevId
            // names.
            prevConf = curConf;
            curConf = AnalyzeAchievementConfig(sc);
            //是否为额外技能文件
            if ((curConf.type ==10) && (curConf.param3 == 1))
            {
                    m_ExtraSkillTable.Add(curConf.param2);
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log("curConf.param2:"+ curConf.param2
                       + "curConf.param3:" + curConf.param3
                       + "curConf.param1:" + curConf.param1
                       + "curConf.condition:" + curConf.condition
                       + "curConf.icon:" + curConf.icon
                       + "curConf.id:" + curConf.id
                       + "curConf.isRewarded:" + curConf.isRewarded
                       + "curConf.isShow:" + curConf.isShow
                       + "curConf.level:" + curConf.level
                       + "curConf.nextId:" + curConf.nextId, null);
                    }
            }
                
            if (prevConf != null)
            {
                // Every row first inherits the previous row's headId, and a head row overwrites it
                // in the check below, so this step must come first.
                curConf.headId = prevConf.headId;
            }

            // nextId is linked only when a chain's rows sit next to each other in the file. For
            // example, rows 101 (pre 0), 102 (pre 101) and 201 (pre 0) give 101.nextId = 102,
            // 102.headId = 101, and heads 101 and 201 at group indexes 0 and 1.
            if (prevConf != null && prevConf.id == curConf.prevId)
            {
                prevConf.nextId = curConf.id;
            }

            if (curConf.prevId == 0)
            {
                groupedList.Add(curConf);
                curConf.headId = curConf.id;
                // The stored index is the slot just appended to groupedList; a second head with
                // the same id makes Add throw.
                m_headIdIndexDict.Add(curConf.headId, groupedList.Count - 1);
            }

            // A repeated achievement id makes Add throw and stops the load.
            m_dict.Add(curConf.id, curConf);
        }

        m_groupedArr = groupedList.ToArray();
    }

    private AchievementConfig AnalyzeAchievementConfig(SingleContent sc)
    {
        AchievementConfig ac = new AchievementConfig();

        if (!string.IsNullOrEmpty(sc["id"]))
        {
            ac.id = int.Parse(sc["id"]);
        }
        if (!string.IsNullOrEmpty(sc["name"]))
        {
            ac.name = sc["name"];
        }
        if (!string.IsNullOrEmpty(sc["icon"]))
        {
            ac.icon = sc["icon"];
        }

        // condition
        if (!string.IsNullOrEmpty(sc["type"]))
        {
            ac.type = int.Parse(sc["type"]);
        }
        if (!string.IsNullOrEmpty(sc["condition"]))
        {
            ac.condition = int.Parse(sc["condition"]);
        }
        if (!string.IsNullOrEmpty(sc["param1"]))
        {
            ac.param1 = int.Parse(sc["param1"]);
        }
        if (!string.IsNullOrEmpty(sc["param2"]))
        {
            ac.param2 = int.Parse(sc["param2"]);
        }

        if (!string.IsNullOrEmpty(sc["param3"]))
        {
            ac.param3 = int.Parse(sc["param3"]);
        }


        // reward
        if (!string.IsNullOrEmpty(sc["reward"]))
        {
            ac.reward = int.Parse(sc["reward"]);
        }
        if (!string.IsNullOrEmpty(sc["rewardNum"]))
        {
            ac.rewardNum = int.Parse(sc["rewardNum"]);
        }
        if (!string.IsNullOrEmpty(sc["show"]))
        {
            // isShow becomes true only when the show cell parses to exactly 1.
            ac.isShow = int.Parse(sc["show"]) == 1 ? true : false;
        }
        if (!string.IsNullOrEmpty(sc["level"]))
        {
            ac.level = int.Parse(sc["level"]);
        }
        if (!string.IsNullOrEmpty(sc["pre"]))
        {
            // The pre column becomes prevId, and a blank cell leaves it at 0, which makes the row
            // a group head.
            ac.prevId = int.Parse(sc["pre"]);
        }

        return ac;
    }
}
