/*
 * Shows a panel of mission rewards while its button is held down, and fades the panel out when the
 * button is released. SetRewardData only stores the items. The rows are built on the next press,
 * reusing existing rows by index and trimming any extras.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 任务奖励的提示
/// </summary>
public class MissionRewardTip : MonoBehaviour {

    /// <summary>
    /// 背景框的面板
    /// </summary>
    public UIPanel m_panel;
    /// <summary>
    /// 面板下的容器
    /// </summary>
    public UITableEX m_rewardEx;
    /// <summary>
    /// 背景框
    /// </summary>
    public UISprite m_bg;

    /// <summary>
    /// 处理后的奖励数据
    /// </summary>
    private UIItem [] rewardList;
    /// <summary>
    /// 显示的奖励管理
    /// </summary>
    private List<UIVisitor> m_visitorList = new List<UIVisitor>();

    /// <summary>
    /// 动画时间
    /// </summary>
    private float awardDur = 0.05f;

    /// <summary>
    /// The rows are not rebuilt here. The next press calls RefreshRewards.
    /// </summary>
    public void SetRewardData(UIItem [] rewards)
    {
        rewardList = rewards;
    }

	/// <summary>
	/// 即时奖励－按钮事件
	/// </summary>
	public void AwardBtnPress(GameObject go, bool state)
	{
	    if (state)
	    {
	        RefreshRewards();
	    }
	    else
	    {
	        // On release, the panel fades to transparent over 0.05 seconds.
	        TweenAlpha.Begin(m_panel.gameObject, awardDur, 0.0f);
	    }
	}

    /// <summary>
    /// 刷新奖励
    /// </summary>
    private void RefreshRewards()
    {
        if(rewardList == null)
        {
            return;
        }
        //超出列表的部分移除
        if (m_visitorList.Count > rewardList.Length)
        {
            // Rows beyond the reward count are destroyed. With 5 rows and 3 rewards, rows 3 and 4
            // go, and RemoveRange(3, 2) drops them from the list.
            int startIdx = rewardList.Length;
            int endIdx = m_visitorList.Count ;
            int count = m_visitorList.Count - startIdx;
            for (int i = startIdx; i < endIdx; ++i)
            {
                if (m_visitorList[i] != null)
                {
                    GameObject.Destroy(m_visitorList[i].gameObject);
                }
            }
            m_visitorList.RemoveRange(startIdx, count);
        }

        for(int i = 0,max = rewardList.Length; i < max; i++)
        {
            // Rows are matched by their Index field. A new row is added to the table only when no
            // row has this index.
            UIVisitor uIVisitor = m_visitorList.Find(x => x.Index == i);
            if(uIVisitor == null)
            {
                Transform btn_item = m_rewardEx.Add(string.Empty, false, false);
                uIVisitor = btn_item.GetComponent<UIVisitor>();
                uIVisitor.indexStr = "Award_";
                uIVisitor.Index = i;
                m_visitorList.Add(uIVisitor);
            }
            uIVisitor.labels[0].text = rewardList[i].Count.ToString();
            uIVisitor.labels[1].text = rewardList[i].GetItemName();
            GUIHelper.FormatEquipView(uIVisitor.sprites[0], rewardList[i].Cfg, uIVisitor.sprites[1], true);
        }
        m_rewardEx.repositionNow = true;                                     ////用于更新物品格子
        // The background is 100 units per row plus 50. Three rewards give 350.
        int widthMore = m_visitorList.Count * 100+50;
        m_bg.width = widthMore;
        // The fade-in takes twice as long as the fade-out.
        TweenAlpha.Begin(m_panel.gameObject, 2.0f * awardDur, 1.0f);
    }
}
