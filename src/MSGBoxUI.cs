using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Modal message box with OK, or OK and Cancel. CreateMsgBox clears the delegates, so callers set
/// delegateOnOK/delegateOnCancel (and the button texts) right after it; a button closes the box
/// and then runs its delegate once. A box opened with an ignore key can be ticked away for the
/// rest of the session (IsIgnore).
/// </summary>
public class MSGBoxUI : UILogicBase<MSGBoxUI>
{
    public enum MSGTYPE
    {
        ONLY_OK,
        OK_AND_CANCEL,
    }

    public MSGBoxAccessor m_accessor;
    public Action delegateOnOK;
    public Action delegateOnCancel;

    private static HashSet<string> ms_IgnoreKeys = new HashSet<string>();

    private MSGTYPE m_type;
    private string m_strMsg = string.Empty;
    private string m_ignoreKey;
    private string m_title;
    private string m_okText;
    private string m_cancelText;
    private string m_costText;
    private bool m_recharge;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuMSGBox; }
    }

    protected override bool NeedModal
    {
        get { return true; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    public static bool IsIgnore(string key)
    {
        return !string.IsNullOrEmpty(key) && ms_IgnoreKeys.Contains(key);
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<MSGBoxAccessor>();
        }

        // Boxes sit above the other windows like the hint box.
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_Panel, 14);
        GUIHelper.SetRenderQueue(m_accessor.m_Panel, GUIMenuConfig.E_RenderQueueStartAt.HintAndMSGBox);
        GUIHelper.RegistButtonEvent(m_accessor.m_OkBtn, OkOnClick);
        GUIHelper.RegistButtonEvent(m_accessor.m_CancelBtn, CancelOnClick);

        Refresh();
    }

    protected override void DestroyMenuProc()
    {
        m_accessor = null;
        base.DestroyMenuProc();
    }

    public void CreateMsgBox(MSGTYPE type, string msg, string ignoreKey = null)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("MSGBox: " + msg);
        }
        m_type = type;
        m_strMsg = msg ?? string.Empty;
        m_ignoreKey = ignoreKey;
        m_title = null;
        m_okText = null;
        m_cancelText = null;
        m_costText = null;
        m_recharge = false;
        delegateOnOK = null;
        delegateOnCancel = null;

        if (!IsShowAndActive())
        {
            Show();
        }
        Refresh();
    }

    public void SetMsgBoxTitle(string title)
    {
        m_title = title;
        Refresh();
    }

    public void SetOkText(string text)
    {
        m_okText = text;
        Refresh();
    }

    public void SetCancelText(string text)
    {
        m_cancelText = text;
        Refresh();
    }

    public void SetCostText(string text, bool show)
    {
        m_costText = show ? text : null;
        Refresh();
    }

    /// <summary>
    /// Marks the cancel button as the way to the recharge page (its delegate goes there).
    /// </summary>
    public void SetRechargeState()
    {
        m_recharge = true;
        Refresh();
    }

    private void Refresh()
    {
        if (!IsShowAndActive() || m_accessor == null)
        {
            return;
        }
        m_accessor.m_MsgLabel.text = m_strMsg;
        SetLabel(m_accessor.m_TitleLabel, m_title);
        SetLabel(m_accessor.m_CostLabel, m_costText);
        if (m_okText != null)
        {
            m_accessor.m_OkLabel.text = m_okText;
        }
        if (m_cancelText != null)
        {
            m_accessor.m_CancelLabel.text = m_cancelText;
        }
        GUIHelper.ShowActive(m_accessor.m_CancelBtn.transform, m_type == MSGTYPE.OK_AND_CANCEL);
        GUIHelper.ShowActive(m_accessor.m_RechargeIcon.transform, m_recharge);
        GUIHelper.ShowActive(m_accessor.m_IgnoreToggle.transform, !string.IsNullOrEmpty(m_ignoreKey));
        m_accessor.m_IgnoreToggle.value = false;
    }

    private static void SetLabel(UILabel label, string text)
    {
        GUIHelper.ShowActive(label.transform, !string.IsNullOrEmpty(text));
        if (!string.IsNullOrEmpty(text))
        {
            label.text = text;
        }
    }

    private void OkOnClick(GameObject go)
    {
        if (!string.IsNullOrEmpty(m_ignoreKey) && m_accessor.m_IgnoreToggle.value)
        {
            ms_IgnoreKeys.Add(m_ignoreKey);
        }
        Close(delegateOnOK);
    }

    private void CancelOnClick(GameObject go)
    {
        Close(delegateOnCancel);
    }

    /// <summary>
    /// The box closes first, so a delegate may open the next box.
    /// </summary>
    private void Close(Action action)
    {
        delegateOnOK = null;
        delegateOnCancel = null;
        Hide(true);
        if (action != null)
        {
            action();
        }
    }
}
