/*
 * Shows a message box with an OK button and an optional ignore button. Each ShowHintBoxEx call
 * raises OpenUICount, overwrites the message, button names and callbacks, shows the window and
 * rebuilds its UI. Each close, OK or ignore click lowers the count and hides the window only when
 * the count reaches zero, so a box shown twice needs two clicks. Only the most recent callbacks
 * are kept. DestroyMenuProc clears the callbacks and resets the count.
 */
using UnityEngine;
using System;

public class HintBoxExUI : UILogicBase<HintBoxExUI>
{
    public HintBoxExccessor m_accessor;

    public System.Action m_OnOkButtonClickEvent;
    public System.Action m_OnIgnoreClickEvent;


    string _msg = string.Empty;
    string _okbtnName = string.Empty;
    string _cantelbtnName = string.Empty;
    /// <summary>
    /// Counts ShowHintBoxEx calls not yet matched by a button click since the last destroy.
    /// </summary>
    private int OpenUICount = 0;


    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuHintBoxEx; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        Helper.ClearDailyTaskMarks();
    }   

    private void initUI()
    {
        if (uiCtrlObj != null)
        {
            // The accessor is looked up again on each initUI, so it is set once ShowHintBoxEx has
            // run.
            m_accessor = uiCtrlObj.GetComponent<HintBoxExccessor>();
        }

        // Assigning onClick replaces any earlier handler, so repeated shows do not stack handlers.
        UIEventListener.Get(m_accessor.m_closeButton).onClick = CloseHintBtnOnClick;

        if (m_accessor.m_msgLabel)
        {
            m_accessor.m_msgLabel.text = _msg;
        }

        if (m_accessor.m_OkButton)
        {
            UIEventListener.Get(m_accessor.m_OkButton).onClick = OkButtonOnClick;
			// The OK text goes to the first UILabel found among the button's children.
			m_accessor.m_OkButton.GetComponentInChildren<UILabel>().text = _okbtnName;
        }

        if (m_accessor.m_IgnoreButton)
        {
            // A null or empty ignore name hides the ignore button and moves OK to x = 0. The early
            // return leaves the ignore button's handler and text unchanged.
            if (string.IsNullOrEmpty(_cantelbtnName))
            {
                GUIHelper.ShowActive(m_accessor.m_IgnoreButton.transform, false);
                m_accessor.m_OkButton.transform.localPosition = new Vector3(0, m_accessor.m_OkButton.transform.localPosition.y,
                    m_accessor.m_OkButton.transform.localPosition.z);
                return;
            }

            UIEventListener.Get(m_accessor.m_IgnoreButton).onClick = IgnoreClickOnClick;
            m_accessor.m_IgnoreButton.GetComponentInChildren<UILabel>().text = _cantelbtnName;
        }

    }

    protected override void DestroyMenuProc()
    {
        this.m_OnOkButtonClickEvent = null;
        this.m_OnIgnoreClickEvent = null;
        OpenUICount = 0;
    }

    void CloseHintBtnOnClick(GameObject go)
    {
        --OpenUICount;

        if (OpenUICount <= 0)
        {
            Hide(true);
        }

    }
    void OkButtonOnClick(GameObject go)
    {
        // The callback runs before the count drops. For example, with a count of 1, a callback
        // that calls ShowHintBoxEx raises it to 2, the decrement brings it back to 1, and the box
        // stays open.
        if (this.m_OnOkButtonClickEvent != null)
            this.m_OnOkButtonClickEvent();

        --OpenUICount;

        if (OpenUICount <= 0)
        {
            Hide(true);
        }
        
    }
    void IgnoreClickOnClick(GameObject go)
    {
        if (this.m_OnIgnoreClickEvent != null)
            this.m_OnIgnoreClickEvent();

        --OpenUICount;

        if (OpenUICount <= 0)
        {
            Hide(true);
        }
        
    }

    /// <summary>
    /// The ignore callback defaults to null. Both callbacks replace those of any earlier call.
    /// </summary>
    public void ShowHintBoxEx(string msg, string okbtnName, System.Action okbtncallback, string cantelbtnName, System.Action cantelbtncallback = null)
    {
        ++OpenUICount;

        _msg = msg;
        _okbtnName = okbtnName;
        _cantelbtnName = cantelbtnName;

        this.m_OnOkButtonClickEvent = okbtncallback;
        this.m_OnIgnoreClickEvent = cantelbtncallback;

        Show();
        
        initUI();
    }

    public void SetCostText(string chargeMsg, bool enough)
    {
        // An empty message changes nothing. Otherwise the tip's x is set to minus half its width
        // (a width of 200 gives -100), the message moves to y = 65, and the tip is white when
        // enough is true and red otherwise.
        if (!String.IsNullOrEmpty(chargeMsg))
        {
            // The accessor is assigned in initUI, so this method needs ShowHintBoxEx to have been
            // called first.
            m_accessor.m_lblChargeTip.text = chargeMsg;
            Vector3 p = m_accessor.m_lblChargeTip.transform.localPosition;
            m_accessor.m_lblChargeTip.transform.localPosition = new Vector3(-1 * m_accessor.m_lblChargeTip.width / 2, p.y, p.z);
            m_accessor.m_msgLabel.transform.localPosition = new Vector3(m_accessor.m_msgLabel.transform.localPosition.x, 65, m_accessor.m_msgLabel.transform.localPosition.z);
            m_accessor.m_lblChargeTip.color = enough ? Color.white : Color.red;
        }
    }
}
