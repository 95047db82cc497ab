/*
 * Fills one row of the routine task list and handles its button. initinfo writes the task name
 * with its progress in green or red, and picks the button text and sprite by whether the task is
 * complete, incomplete or still locked by level. It then fills reward slots in the order
 * experience, coin, item 1, item 2, each taking the first slot whose icon sprite is disabled.
 * ShowReward adds each shown item's grid count to needSlot, and the button compares that count
 * with the free bag slots before it asks for the reward; on an incomplete task, the button sends a
 * quick link for its TaskType instead.
 */
using UnityEngine;
using System;

public class TaskInfoTemplate : UIVisitor
{
	public UIVisitor[] m_RewardItems;
    public UILabel m_buttonLabel;
    public UISprite m_buttonSprite;
    public bool m_isEstablished = false;
	public int TaskType;
    public Transform m_showRoot;
    /// <summary>
    /// Adds up use_grid_num for every reward ShowReward displays, and nothing in this class resets
    /// it, so it covers every reward shown since the row was created.
    /// </summary>
    int needSlot = 0;

    /// <summary>
    /// Time of the last accepted click, in realtimeSinceStartup seconds.
    /// </summary>
    float btnclicktime = 0;

    /// <summary>
    /// level is the refresh level from the server, and experience and coin grow linearly from
    /// m_MinLevel: m_RewardExp 100, m_levelExpPar 5, level 30 and m_MinLevel 20 give 150. When
    /// enabled is false, the task is locked, so the button shows the required open level, is
    /// disabled and gets no click handler.
    /// </summary>
    public void initinfo(RoutineTasksConfig taskCfg, int currchallen, bool isEstablished, int level,bool enabled = true)
    {
        m_isEstablished = isEstablished;
        if (enabled)
        {
            if (isEstablished)
            {
                labels[0].text = string.Format("{0}[00FF00]({1}/{2})[-]", taskCfg.m_TaskName, currchallen, taskCfg.m_ChallengeNum);
                m_buttonLabel.text = GUIHelper.ParseStringTable(1050376);
                m_buttonSprite.spriteName = "lvseguangbananniu";
            }
            else
            {
                labels[0].text = string.Format("{0}[FF0000]({1}/{2})[-]", taskCfg.m_TaskName, currchallen, taskCfg.m_ChallengeNum);
                m_buttonLabel.text = GUIHelper.ParseStringTable(1050680);
                m_buttonSprite.spriteName = "hongseanniu";
            }
            UIEventListener.Get(buttons[0].gameObject).onClick = buttonClick;
        }
        else
        {
            labels[0].text = string.Format("{0}[FF0000]({1}/{2})[-]", taskCfg.m_TaskName, currchallen, taskCfg.m_ChallengeNum);
            m_buttonLabel.text = string.Format(GUIHelper.ParseStringTable(1050173), taskCfg.m_OpenLevel);
            m_buttonSprite.spriteName = "hongseanniu";
            GUIHelper.SetButtonActive(false,buttons[0]);
        }
        
        
        labels[1].text = string.Format(taskCfg.m_TaskIntroduction, taskCfg.m_ChallengeNum);

        int exp = taskCfg.m_RewardExp+(level-taskCfg.m_MinLevel)*taskCfg.m_levelExpPar;
        UIVisitor item = getNullItem();
        if (item != null)
        {
            item.labels[0].text = exp.ToString();
            ShowReward(65530u, item);
        }
        int coin = taskCfg.m_RewardCoin + (level - taskCfg.m_MinLevel) * taskCfg.m_levelCoinPar;
        item = getNullItem();
        if (item != null)
        {
            item.labels[0].text = coin.ToString();
            ShowReward(65535u, item);
        }

        item = getNullItem();
        if (item != null)
        {
            item.labels[0].text = taskCfg.m_RewardItem1Num.ToString();
            ShowReward(taskCfg.m_RewardItem1ID, item);
        }
        item = getNullItem();
        if (item != null)
        {
            item.labels[0].text = taskCfg.m_RewardItem2Num.ToString();
            ShowReward(taskCfg.m_RewardItem2ID, item);
        }
	}

    /// <summary>
    /// A slot counts as free while its icon sprite is disabled, and ShowReward enables that sprite,
    /// so successive calls return the next slot, or null once all slots are used. A reward whose
    /// item config is missing leaves its slot's sprite disabled, so the next reward reuses that
    /// slot.
    /// </summary>
    private UIVisitor getNullItem()
    {
        for (int i = 0; i < m_RewardItems.Length; i++)
        {
            if (!m_RewardItems[i].sprites[0].enabled)
            {
                return m_RewardItems[i];
            }
        }
        return null;
    }

    private void ShowReward(uint itemid,UIVisitor itemvisitor)
    {
        ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV(itemid);
        if (item != null)
        {
            GUIHelper.ShowActive(itemvisitor.transform, true);
            itemvisitor.sprites[0].enabled = true;
            itemvisitor.sprites[1].enabled = true;
            GUIHelper.FormatEquipView(itemvisitor.sprites[0], item, itemvisitor.sprites[1], true);
            PressShowItemInfo.Get(itemvisitor.gameObject, m_showRoot, item, itemvisitor.gameObject.GetComponent<BoxCollider>(), 20);
            needSlot += (int)item.use_grid_num;
        }
        else
        {
            GUIHelper.ShowActive(itemvisitor.transform, false);
        }
    }
    /// <summary>
    /// Accepts at most one click per second of real time; a rejected click does not move the
    /// timestamp, so the second is counted from the last accepted click.
    /// </summary>
    private bool isBtnClick()
    {
        if((Time.realtimeSinceStartup - btnclicktime) < 1.0f)
            return false;
        btnclicktime = Time.realtimeSinceStartup;
        return true;
    }
    private static Action bsy = null;

    /// <summary>
    /// For a complete task, a bag with fewer empty slots than needSlot gets a hint whose callback
    /// hides the task window and opens the bag; otherwise the reward is requested for TaskType.
    /// </summary>
    private void buttonClick(GameObject go)
    {
        if(!isBtnClick())
            return;
        if (m_isEstablished)
        {
            if (BagManager.Instance().getAllEmptySlot() < needSlot)
            {
                GUIHelper.CreateCleanBagHint(needSlot, () =>
                {
                    ComponentSingleton<RoutineTasksUI>.Ins.Hide(true);
                    Helper.QuickOpenMenu(E_COMMON_UI.BAG); 
                });
            }
            else
            {//领取
                GUIGlobalEventHandler.Instance().getPickTaskReward(TaskType);
            }
        }
        else
        {
            GUIGlobalEventHandler.Instance().QuickLinksTask(TaskType);  
        }
    }
}
