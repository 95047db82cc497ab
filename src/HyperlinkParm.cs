/*
 * Carries the data for one hyperlink entry: its index, prompt text, current and maximum counts,
 * and the action to run on click.
 */
using System;
using UnityEngine;

//超链接按钮回调的参数
//为什么单独把它提取出来建立一个类？因为当匿名函数内部使用外部变量，
//变量的值是变化的，那么匿名函数本身得到的值也在变化，不理想的效果在此不再列出。
public class HyperlinkParm
{
    public int m_index;						//超链接临时计数的id（每点击一次超链接后重新计算）
    public string m_msg;					//超链接提示
    /// <summary>
    /// The constructor does not set this field or m_fowardCount, so they stay 0 and false unless
    /// assigned after construction.
    /// </summary>
    public int m_openLevel;                 //开启等级
    public int m_curCount;					//当前次数
    public int m_maxCount;					//最大次数
    public Action m_onLinkClick;
    public bool m_fowardCount;              //true n/m false m/n

    /// <summary>
    /// Each instance keeps its own copies of the counts and action, so callbacks built from it see
    /// the values passed at construction.
    /// </summary>
    public HyperlinkParm(int index, string msg, int curCount, int maxCount, Action onLinkClick)
    {
        m_index = index;
        m_msg = msg;
        m_curCount = curCount;
        m_maxCount = maxCount;
        m_onLinkClick = onLinkClick;
    }
}
