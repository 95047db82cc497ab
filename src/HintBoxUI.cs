/*
 * Shows a short hint message that fades out. CreateHintBox sets the text and timing. If the window
 * is hidden it shows it, and InitMenuProc sets the depth and render queue and displays the text;
 * if the window is already shown, the text is replaced and the timer restarts. ShowHintBox fades
 * the objects in, sets endTime to now plus wait, and, when autoFadeOut is true, starts
 * FadeOutAnimation. That coroutine waits for endTime, fades over the given duration and hides the
 * window. On destroy, OnHintBoxEnd runs once and is then cleared.
 */
using UnityEngine;
using System.Collections;
using System;

public class HintBoxUI : UILogicBase<HintBoxUI>
{
	string m_strMsg = string.Empty;
    string m_addMsg = string.Empty;

    /// <summary>
    /// The three-argument CreateHintBox leaves this flag as the previous call set it.
    /// </summary>
    bool autoFadeOut = true;

    public HintBoxAccessor m_accessor;
    public System.Action OnHintBoxEnd;

    float startTime;
    float wait;
    float fadetime;
    float endTime;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuHintBox; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<HintBoxAccessor>();
        }

        // The window gets depth 14 and the hint-and-message-box render queue.
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_Panel, 14);
        GUIHelper.SetRenderQueue(m_accessor.m_Panel, GUIMenuConfig.E_RenderQueueStartAt.HintAndMSGBox);

        string strMsg = m_strMsg + m_addMsg;
        ShowHintBox(strMsg);
    }

    protected override void DestroyMenuProc()
    {
        m_strMsg = string.Empty;
        m_addMsg = string.Empty;

        if (OnHintBoxEnd != null)
            OnHintBoxEnd.Invoke();
        // The callback is cleared after it runs, so each assigned callback fires at most once.
        OnHintBoxEnd = null;

        base.DestroyMenuProc();
    }


    public void CreateHintBox(string _strMsg, bool _autoFadeOut = true)
    {
        autoFadeOut = _autoFadeOut;
        m_addMsg = string.Empty;
        m_strMsg = _strMsg;

        // By default the text stays for 0.5 s and then fades over 0.1 s.
        wait = 0.5f;
        fadetime = 0.1f;

        ShowHintBox();
    }

    public void CreateHintBox(string _strMsg, float _wait, float _dur)
    {
        m_addMsg = string.Empty;
        m_strMsg = _strMsg;

        wait = _wait;
        fadetime = _dur;

        ShowHintBox();
    }

    void ShowHintBox()
    {
        if (!IsShow)
        {
            Show();
        }
        else
        {
            string strMsg = m_strMsg + m_addMsg;
            ShowHintBox(strMsg);
        }
    }

    void ShowHintBox(string _MsgInfo)
    {
        // realtimeSinceStartup ignores Time.timeScale, so the hint still times out while the game
        // is paused.
        startTime = Time.realtimeSinceStartup;
        endTime = startTime + wait;

        if (m_accessor.m_FadeGO != null)
        {
            foreach (GameObject GO in m_accessor.m_FadeGO)
            {
                // Each fade object is tweened to full alpha over 0.1 s.
                TweenAlpha.Begin(GO, 0.1F, 1);
            }                
        }

        m_accessor.m_MSGLabel.GetComponent<UILabel>().text = _MsgInfo;

        if (autoFadeOut)
        {
            FadeOut(wait, fadetime);
        }
    }

    public void FadeOutManual()
    {
        // A zero wait is passed, but the coroutine still waits for the current endTime before the
        // 0.1 s fade.
        FadeOut(0f, 0.1f);
    }
    void FadeOut(float _wait, float dur)
    {
        StartCoroutine(FadeOutAnimation(_wait, dur));
    }

    IEnumerator FadeOutAnimation(float _wait, float dur)
    {
        // The loop checks the endTime field, so a new message pushes every running fade back. For
        // example, with a hint at t = 0 and wait 0.5, a second hint at t = 0.3 moves endTime to
        // 0.8 for both coroutines.
        while (endTime > Time.realtimeSinceStartup)
        {
            yield return null;
        }

        if (m_accessor.m_FadeGO != null)
        {
            foreach (GameObject go in m_accessor.m_FadeGO)
            {
                TweenAlpha.Begin(go, dur, 0f);
            }
        }

        // Waiting for the fade duration lets the tween finish before the window is hidden.
        yield return new WaitForSeconds(dur);
        Hide(true);
    }
}
