/*
 * Shows cumulative login rewards when the global login event fires. The handler picks the day to
 * feature and fills the count, progress, button and reward slots from it. It keeps that day in
 * m_selected so the get button claims the same day the screen shows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cumulative login reward screen, over its prefab accessor: TotalLoginManager hands it the
/// job's days with their states and the login count; it shows the day to take next (the first that
/// can be taken, else the first still to come) with its rewards, and its button claims that day.
/// </summary>
public class TotalLoginUI : UILogicBase<TotalLoginUI>
{
    public TotalLoginAccessor m_accessor;

    private TotalLoginConfig m_selected;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuTotalLogin; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<TotalLoginAccessor>();
        }
        // Subscribed here and removed in DestroyMenuProc; the two must stay paired or a destroyed
        // menu would still receive the event.
        GUIGlobalEvent.Instance().OnSetTotalLoginInfo += OnSetTotalLoginInfo;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnSetTotalLoginInfo -= OnSetTotalLoginInfo;
        base.DestroyMenuProc();
    }

    private void OnSetTotalLoginInfo(List<TotalLoginConfig> config, uint loginNum)
    {
        // List.Find returns the first match in list order, so with days WaitGet, WaitGet, CanotGet
        // the first WaitGet is shown. When every day is taken, both searches give null.
        m_selected = config.Find(c => c.stateType == TotalLoginConfig.ETpye.WaitGet);
        if (m_selected == null)
        {
            m_selected = config.Find(c => c.stateType == TotalLoginConfig.ETpye.CanotGet);
        }
        m_accessor.LoginDesLabel.text = loginNum.ToString();
        // The float cast keeps the fraction; integer division would give 0 until loginNum reached
        // DAYS.
        m_accessor.sliderValue = (float)loginNum / TotalLoginManager.DAYS;
        m_accessor.GetButton.isEnabled = m_selected != null && m_selected.stateType == TotalLoginConfig.ETpye.WaitGet;
        m_accessor.GiftDesLabel.text = m_selected != null ? m_selected.TotalDay.ToString() : string.Empty;

        // With nothing selected, both arrays are empty and every slot hides. Otherwise slot i gets
        // item i and its count. An ID of 0, or one with no item config, hides that slot, as do any
        // slots past the fifth.
        int[] ids = m_selected == null ? new int[0] : new int[] { m_selected.Item1ID, m_selected.Item2ID, m_selected.Item3ID, m_selected.Item4ID, m_selected.Item5ID };
        int[] nums = m_selected == null ? new int[0] : new int[] { m_selected.Item1Num, m_selected.Item2Num, m_selected.Item3Num, m_selected.Item4Num, m_selected.Item5Num };
        for (int i = 0; i < m_accessor.DownItems.Length; i++)
        {
            TotalLoginDownItem item = m_accessor.DownItems[i];
            ItemConfig cfg = i < ids.Length && ids[i] != 0 ? ItemConfigManager.Instance().GetItemConfigFromCSV((uint)ids[i]) : null;
            item.gameObject.SetActive(cfg != null);
            if (cfg != null)
            {
                GUIHelper.FormatEquipView(item.IconSprite, cfg, item.QuatitySprite);
                item.CountLabel.text = GUIHelper.FormatNumStr((uint)nums[i]);
            }
        }
    }

    void GetButtonOnClick()
    {
        // Checks the state again, so a click after the day was claimed or before it is due sends
        // no request.
        if (m_selected != null && m_selected.stateType == TotalLoginConfig.ETpye.WaitGet)
        {
            GUIGlobalEventHandler.Instance().SetRequestTotalLoginGift(m_selected.ID);
        }
    }

    void CloseOnClick()
    {
        GUIGlobalEventHandler.Instance().SetCloseTotalLoginUI();
    }
}
