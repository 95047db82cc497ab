/*
 * Plain data for carnival tabs and tasks. CarnivalElement reads tag.tagID to update red dots after
 * a reward is claimed.
 */
using System;

public class CarnivalTag
{
    public int tagID;    //标签id
    public string name;
    public int dayIndex; //天数下标
   
    public bool bGoing; //是否正在发生
}

public class CarnivalTask
{

    public int carnivalID ;
    public CarnivalTag tag;
    public CarnivalType type;
    public DateTime startTime;
    public DateTime endTime;
    private DateTime m_modifyStartTime;
    /// <summary>
    /// Pass-through property; CarnivalElement shows this as the start date, while its time checks
    /// use startTime.
    /// </summary>
    public DateTime modifyStartTime 
    {
        get
        {
            return this.m_modifyStartTime;
        }
        set
        {
            m_modifyStartTime = value;
        }
    }
    public CarnivalTaskStatus status ;
    public int needRankValue;
    public int selfRankValue;
    public CarnivalRankRoleInfo roleInfo;
    public UIItem[] items;
    public int rewardValue;
    public int inRankCondition;
}
