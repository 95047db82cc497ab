/*
 * Renders one row for a carnival task and handles its reward claim. SetData stores the task and
 * branches on its type. The eleven "All" threshold types get their texts from SetAllData, plus
 * time-window text and button state. Every other type gets rank icon and holder data from
 * SetRankData. It then wires the button and fills the reward item table from a reusable pool. A
 * click sends a reward request, or opens the pay UI for an unfinished recharge task. The result
 * comes back through the global OnCarnivalRewardRst event, subscribed in Start and removed in
 * OnDestroy, and then updates the red dot and button for this row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarnivalElement : UIVisitor
{
    /// <summary>
    /// Table that holds the reward item elements created through GetTableExElement.
    /// </summary>
    public UITableEX m_tableEx;

    public UIGridCenter m_gridCenter;

    /// <summary>
    /// Set by SetData; null until then, which the reward handler and click handler must tolerate.
    /// </summary>
    CarnivalTask task;

    public UISlider m_slider;

    public Transform m_showRoot;

    /// <summary>
    /// Pool of reward item elements reused across SetData calls, indexed from zero.
    /// </summary>
    private List<UIVisitor> m_itemList = new List<UIVisitor>();

    public void Start()
    {
        // Every row receives every reward result, so the handler filters by carnivalID.
        GlobalEvent.Instance().OnCarnivalRewardRst += OnCarnivalRewardRst;
    }

    public void OnDestroy()
    {
        GlobalEvent.Instance().OnCarnivalRewardRst -= OnCarnivalRewardRst;
    }

    void OnCarnivalRewardRst(GCCarnivalRewardRst msg)
    {
        // If SetData never ran, task is null and the carnivalID comparison throws; the catch logs
        // that instead of letting it escape the event.
        try
        {
            if (msg.taskInfo.carnivalID == task.carnivalID)
            {
                // Error code 69900 takes the claimed path; any other code is passed to
                // Helper.showOpMsg and the row is left unchanged.
                if (msg.errorCode == 69900)
                {
                    CarnivalManager.Instance().DecRedCntByTagID(task.tag.tagID, (CarnivalSetType)msg.setType);
                    GUIGlobalEvent.Instance().RefreshCarnivalRedPointByTagID(task.tag.tagID);
                    // Same eleven "All" types as in SetData: the button stays, passed false, with
                    // text 1050318 (the text SetData uses for Rewarded); other types hide the
                    // button and show sprites[2], matching SetRankData's Rewarded state.
                    switch (task.type)
                    {
                        case CarnivalType.CarnivalType_Level_All:
                        case CarnivalType.CarnivalType_Fight_All:
                        case CarnivalType.CarnivalType_Recharge_All:
                        case CarnivalType.CarnivalType_PetFighting_All:
                        case CarnivalType.CarnivalType_WingLevel_All:
                        case CarnivalType.CarnivalType_TotalConsume_All:
                        case CarnivalType.CarnivalType_ArtifactFighting_All:
                        case CarnivalType.CarnivalType_AstrologyFighting_All:
                        case CarnivalType.CarnivalType_MayaFighting_All:
                        case CarnivalType.CarnivalType_SupplicateFighting_All:
                        case CarnivalType.CarnivalType_EquipStoneFighting_All:
                            OpenActivityTaskElement.SetBtnBlack(false, buttons[0]);
                            labels[2].text = GUIHelper.ParseStringTable(1050318);
                            break;
                        default:
                            GUIHelper.HideTransform(buttons[0].transform);
                            sprites[2].enabled = true;
                            break;
                    }

                }
                else
                {
                    Helper.showOpMsg(msg.errorCode);
                }
            }
        }
        catch (System.Exception e)
        {
            Logger.LogError("==捕获到异常== CarnivalElement:" + e.Message);
        }
        
    }

    /// <summary>
    /// A null task or roleInfo returns before anything is touched, so the row keeps its previous
    /// task and display. roleInfo is read only by SetRankData but is required for every type.
    /// </summary>
    public void SetData(CarnivalTask task)
    {
        if (task == null || task.roleInfo == null) return;
        this.task = task;
        switch (task.type)
        {
            case CarnivalType.CarnivalType_Level_All:
            case CarnivalType.CarnivalType_Fight_All:
            case CarnivalType.CarnivalType_Recharge_All:
            case CarnivalType.CarnivalType_PetFighting_All:
            case CarnivalType.CarnivalType_WingLevel_All:
            case CarnivalType.CarnivalType_TotalConsume_All:
            case CarnivalType.CarnivalType_ArtifactFighting_All:
            case CarnivalType.CarnivalType_AstrologyFighting_All:
            case CarnivalType.CarnivalType_MayaFighting_All:
            case CarnivalType.CarnivalType_SupplicateFighting_All:
            case CarnivalType.CarnivalType_EquipStoneFighting_All:
                SetAllData();
                // Checked in order: past endTime, then before startTime, else in progress;
                // labels[0] gets the red or green status text.
                if (GameInfo.Instance().CurrentTime > task.endTime)//过了结束日期
                {
                     labels[0].text = FormatColor(GUIHelper.ParseStringTable(1050319), Color.red);
                     // After the end time the button flag is true only when status is Done;
                     // labels[2] then tells Rewarded, Done and any other status apart.
                     OpenActivityTaskElement.SetBtnBlack(task.status == CarnivalTaskStatus.CarnivalTaskStatus_Done, buttons[0]);
                    if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Rewarded)
                    {
                        labels[2].text = GUIHelper.ParseStringTable(1050318);
                    }
                    else if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Done)
                    {
                        labels[2].text = GUIHelper.ParseStringTable(1050320);
                    }
                    else
                    {
                        labels[2].text = GUIHelper.ParseStringTable(1050321);
                    }
                }
                else if (GameInfo.Instance().CurrentTime < task.startTime)//没到开始日期
                {
                    labels[0].text = FormatColor(GUIHelper.ParseStringTable(1050322), Color.red);
                    OpenActivityTaskElement.SetBtnBlack(false, buttons[0]);
                    labels[2].text = GUIHelper.ParseStringTable(1050323);
                }
                else//正在进行中
                {
                    labels[0].text = FormatColor(GUIHelper.ParseStringTable(1050324), Color.green);
                    // Recharge in progress: the flag is true for every status but Rewarded, since
                    // clicking while Doing opens the pay UI. Doing and Done also swap sprites[0]
                    // to gold or green; Rewarded leaves it unchanged.
                    if (task.type == CarnivalType.CarnivalType_Recharge_All)
                    {
                        if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Rewarded)
                        {
                            labels[2].text = GUIHelper.ParseStringTable(1050318);
                            OpenActivityTaskElement.SetBtnBlack(false, buttons[0]);
                        }
                        else
                        {
                            OpenActivityTaskElement.SetBtnBlack(true, buttons[0]);
                        }

                        if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Doing)
                        {
                            labels[2].text = GUIHelper.ParseStringTable(1050093);
                            sprites[0].spriteName = OpenActivityUI.goldBtnSprite;
                        }
                        else if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Done)
                        {
                            labels[2].text = GUIHelper.ParseStringTable(1050320);
                            sprites[0].spriteName = OpenActivityUI.greenBtnSprite;
                        }
                    }
                    else
                    {
                        // Other in-progress types share text 1050320 for Done and Doing, and the
                        // flag is true only for Done.
                        if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Rewarded)
                        {
                            labels[2].text = GUIHelper.ParseStringTable(1050318);
                        }
                        else
                        {
                            labels[2].text = GUIHelper.ParseStringTable(1050320);
                        }
                        OpenActivityTaskElement.SetBtnBlack(task.status == CarnivalTaskStatus.CarnivalTaskStatus_Done, buttons[0]);
                    }
                }

                break;
            default:
                // Rank types: the button is shown only when Done, and sprites[2] is enabled only
                // when Rewarded.
                SetRankData();
                if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Rewarded)
                {
                    GUIHelper.HideTransform(buttons[0].transform);
                    sprites[2].enabled = true;
                }
                else
                {
                    if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Done)
                    {
                        GUIHelper.ShowTransform(buttons[0].transform);
                    }
                    else
                    {
                        GUIHelper.HideTransform(buttons[0].transform);
                    }
                    sprites[2].enabled = false;
                }
                break;
        }

        // Assigning onClick replaces the previous delegate, so repeated SetData calls do not stack
        // handlers.
        UIEventListener.Get(buttons[0].gameObject).onClick = GetBtnOnClick;

        // itemIndex counts only valid items, so the used pool elements stay contiguous; for
        // example, three items with items[1] null fill elements 0 and 1.
        int itemIndex = 0;
        if (task.items != null)
        {
            for (int i = 0; i < task.items.Length; i++)
            {
                if (task.items[i] == null || task.items[i].Cfg == null) continue;
                UIVisitor item = GUIHelper.GetTableExElement<UIVisitor>(itemIndex, m_itemList, m_tableEx);
                ++itemIndex;
                GUIHelper.FormatEquipView(item.sprites[0], task.items[i], item.sprites[1]);
                item.labels[0].text = OpenActivityUI.FormatEquipLevl(task.items[i]);
                item.labels[1].text = task.items[i].Count.ToString();
                GUIHelper.SetItemHaloState(task.items[i], item.mTrans);
                PressShowItemInfo.Get(item.mTrans.gameObject, m_showRoot, task.items[i].Cfg, item.mTrans.GetComponent<BoxCollider>(), 20);
            }
        }
        // Hides pooled elements left over from an earlier, longer list; for example, 4 used before
        // and 2 now hides elements 2 and 3.
        for (int i = itemIndex; i < m_itemList.Count; ++i )
        {
            GUIHelper.ShowActive(m_itemList[i].mTrans, false);
        }

        if (m_gridCenter != null)
        {
            m_gridCenter.Reposition();
        }
    }

    /// <summary>
    /// Ranks 1 to 3 show a medal sprite and hide the number label; other ranks show the number.
    /// MakePixelPerfect resets the sprite's size before the 0.8 scale is applied, so the order
    /// matters. sprites[1] is tinted by GetRankColor, which gives rank 3 the same white as unranked
    /// rows.
    /// </summary>
    void SetRankData()
    {
        if (task.needRankValue == 1 || task.needRankValue == 2 || task.needRankValue == 3)
        {
            sprites[0].spriteName = GetRankSprite(task.needRankValue);
            sprites[0].MakePixelPerfect();
            sprites[0].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            sprites[1].color = GetRankColor(task.needRankValue);
            sprites[0].enabled = true;
            labels[0].enabled = false;
        }
        else
        {
            sprites[0].enabled = false;
            labels[0].enabled = true;
            labels[0].text = task.needRankValue.ToString();
            sprites[1].color = Color.white;
        }
        // roleUID 0 shows string 1050325 in place of a name and leaves the value label empty.
        if (task.roleInfo.roleUID == 0)
        {
            labels[1].text = GUIHelper.ParseStringTable(1050325);
            labels[2].text = string.Empty;
        }
        else
        {
            labels[1].text = task.roleInfo.roleName;
            if (task.type == CarnivalType.CarnivalType_WingLevel_Rank)
            {
                // The wing rank value is cast to int and split by GetWingLevel; for example, 305
                // becomes "3-5".
                labels[2].text = GetWingLevel((int)task.roleInfo.rankValue);
            }
            else
            {
                labels[2].text = task.roleInfo.rankValue.ToString();
            }
        }
        labels[3].text = task.rewardValue.ToString();
    }

    /// <summary>
    /// Builds the needed value, green when selfRankValue &gt;= needRankValue and red otherwise.
    /// labels[3] gets a per-type template with the end month, day, hour and that value. labels[1]
    /// gets a combined line with the modifyStartTime and end dates, str, content and the current
    /// value. Level_All shows the player's current level and Fight_All shows ServerPower as the
    /// current value, while the colour still compares selfRankValue.
    /// </summary>
    void SetAllData()
    {
        string content = string.Empty;
        string str = string.Empty;
        string inRankValue = string.Empty;
        string fmtInRankValue = string.Empty;
        if (task.type == CarnivalType.CarnivalType_WingLevel_All)
        {
            fmtInRankValue = FormatColor(GetWingLevel(task.needRankValue), task.selfRankValue >= task.needRankValue ? Color.green : Color.red);
        }
        else
        {
            fmtInRankValue = FormatColor(task.needRankValue.ToString(), task.selfRankValue >= task.needRankValue ? Color.green : Color.red);
        }
        switch (task.type)
        {
            case CarnivalType.CarnivalType_Level_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050326), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050327);
                str = GUIHelper.ParseStringTable(1050328);
                inRankValue = ((MyPlayerInfo.Instance().Level)).ToString();
                // Only Level_All fills labels[4], with inRankCondition.
                labels[4].text = string.Format(GUIHelper.ParseStringTable(1050329), task.inRankCondition);
                break;
            case CarnivalType.CarnivalType_Fight_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050330), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050331);
                str = GUIHelper.ParseStringTable(1050328);
                inRankValue = MyPlayerInfo.Instance().ServerPower.ToString();
                break;
            case CarnivalType.CarnivalType_PetFighting_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050332), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050333);
                str = GUIHelper.ParseStringTable(1050175);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_WingLevel_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050334), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050335);
                str = GUIHelper.ParseStringTable(1050003);
                inRankValue = GetWingLevel(task.selfRankValue);
                break;
            case CarnivalType.CarnivalType_TotalConsume_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050336), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050337);
                str = GUIHelper.ParseStringTable(1050338);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_ArtifactFighting_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050339), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050340);
                str = GUIHelper.ParseStringTable(1050341);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_MayaFighting_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050958), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050959);
                str = GUIHelper.ParseStringTable(1050191);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_SupplicateFighting_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050960), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050961);
                str = GUIHelper.ParseStringTable(1050370);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_EquipStoneFighting_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050962), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050963);
                str = GUIHelper.ParseStringTable(1050964);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_AstrologyFighting_All:
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050965), task.endTime.Month, task.endTime.Day, task.endTime.Hour, fmtInRankValue);
                content = GUIHelper.ParseStringTable(1050966);
                str = GUIHelper.ParseStringTable(1050179);
                inRankValue = task.selfRankValue.ToString();
                break;
            case CarnivalType.CarnivalType_Recharge_All:
                string minStr = string.Empty;
                // A recharge threshold of 1 uses fixed string 1050342 instead of the coloured
                // number.
                if (task.needRankValue == 1)
                {
                    minStr = GUIHelper.ParseStringTable(1050342);
                }
                else
                {
                    minStr = fmtInRankValue;
                }
                labels[3].text = string.Format(GUIHelper.ParseStringTable(1050343), task.endTime.Month, task.endTime.Day, task.endTime.Hour, minStr);
                content = GUIHelper.ParseStringTable(1050344);
                str = GUIHelper.ParseStringTable(1050093);
                inRankValue = task.selfRankValue.ToString();
                break;
        }
        labels[1].text = string.Format(GUIHelper.ParseStringTable(1050345), FormatDateString(task.modifyStartTime), FormatDateString(task.endTime), str, content, inRankValue);
    }

    /// <summary>
    /// Splits a packed value by hundreds, without zero padding: 512 becomes "5-12" and 305 becomes
    /// "3-5".
    /// </summary>
    public static string GetWingLevel(int level)
    {
        return level / 100 + "-" + level % 100;
    }
    /// <summary>
    /// Wraps msg in an NGUI colour tag using the code from OpenActivityTaskElement. Only exact
    /// Color.red and Color.green match; any other colour returns msg unchanged.
    /// </summary>
    string FormatColor(string msg, Color color)
    {
        if (color == Color.red)
        {
            return string.Format("[{0}]{1}[-]", OpenActivityTaskElement.redStr, msg);
        }
        if (color == Color.green)
        {
            return string.Format("[{0}]{1}[-]", OpenActivityTaskElement.greenStr, msg);
        }
        return msg;
    }

    /// <summary>
    /// Template 1050346 receives month, day and hour only; year and minutes are not passed.
    /// </summary>
    string FormatDateString(DateTime date)
    {
        return string.Format(GUIHelper.ParseStringTable(1050346), date.Month, date.Day, date.Hour);
    }

    /// <summary>
    /// The sound plays for every click once a task is set. Recharge tasks request the reward only
    /// when Done, and any other recharge status opens the pay UI. Every other type sends the
    /// request whatever its status.
    /// </summary>
    void GetBtnOnClick(GameObject go)
    {
        if (task != null)
        {
            GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
            if (task.type == CarnivalType.CarnivalType_Recharge_All)
            {
                if (task.status == CarnivalTaskStatus.CarnivalTaskStatus_Done)
                {
                    GUIGlobalEventHandler.Instance().CarnivalRewardReq(task.carnivalID);
                }
                else
                {
                    GamePayManager.Instance().ShowPayUI();
                }
            }
            else
            {
                GUIGlobalEventHandler.Instance().CarnivalRewardReq(task.carnivalID);
            }
        }
    }

    /// <summary>
    /// Sprite names for ranks 1 to 3; any other rank gets an empty string, though SetRankData calls
    /// this only for 1 to 3.
    /// </summary>
    string GetRankSprite(int rank)
    {
        if (rank == 1) return "1st";
        else if (rank == 2) return "2nd";
        else if (rank == 3) return "3rd";
        return string.Empty;
    }

    /// <summary>
    /// Custom tints for ranks 1 and 2; every other rank gets white.
    /// </summary>
    Color GetRankColor(int rank)
    {
        if (rank == 1) return GUIHelper.MakeColor(255, 182, 120, 255);
        if (rank == 2) return GUIHelper.MakeColor(255, 213, 161, 255);
        return Color.white;
    }

    /// <summary>
    /// Writes template 1050352 into labels[4]. Types without a case (Maya, Supplicate, EquipStone,
    /// Astrology and the rank types) get an empty condition. The wing type's inRankCondition is
    /// formatted by GetWingLevel.
    /// </summary>
    void SetRankConditionStr()
    {
        string condition = string.Empty;
        switch (task.type)
        {
            case CarnivalType.CarnivalType_Level_All:
                condition = GUIHelper.ParseStringTable(1050291);
                break;
            case CarnivalType.CarnivalType_Fight_All:
                condition = GUIHelper.ParseStringTable(1050347);
                break;
            case CarnivalType.CarnivalType_PetFighting_All:
                condition = GUIHelper.ParseStringTable(1050348);
                break;
            case CarnivalType.CarnivalType_WingLevel_All:
                condition = GUIHelper.ParseStringTable(1050349);
                break;
            case CarnivalType.CarnivalType_TotalConsume_All:
                condition = GUIHelper.ParseStringTable(1050338);
                break;
            case CarnivalType.CarnivalType_Recharge_All:
                condition = GUIHelper.ParseStringTable(1050350);
                break;
            case CarnivalType.CarnivalType_ArtifactFighting_All:
                condition = GUIHelper.ParseStringTable(1050351);
                break;
        }
        labels[4].text = string.Format(GUIHelper.ParseStringTable(1050352), condition, (task.type == CarnivalType.CarnivalType_WingLevel_All ? GetWingLevel(task.inRankCondition) : task.inRankCondition.ToString()));
    }

}

/// <summary>
/// UIVisitor that carries the CarnivalTag it displays.
/// </summary>
public class CarnivalTagVisitor : UIVisitor
{
    public CarnivalTag m_tag;
}
