/*
 * Shows achievement notices one at a time: each notice raised by the global GUI event is looked up
 * as a config, queued, and shown by a single coroutine that displays every queued entry for
 * SHOW_TIME seconds and hides the window once the queue is empty. m_playing makes sure only one
 * coroutine drains the queue, and InitMenuProc must run first because it fetches the visitor and
 * subscribes to the event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The achievement popup: each achievement reached (GUIGlobalEvent.NoticeACPopup) shows its icon
/// and name for a moment, one after another. Widgets: the window's visitor, sprite 0 the icon,
/// label 0 the name.
/// </summary>
public class ACPopupUI : UILogicBase<ACPopupUI>
{
    /// <summary>
    /// Seconds each entry stays on screen; three notices arriving together keep the popup up for 6
    /// seconds before it hides.
    /// </summary>
    private const float SHOW_TIME = 2f;

    /// <summary>
    /// Entries wait here in arrival order; notices that arrive while one is showing are appended
    /// and picked up by the running loop.
    /// </summary>
    private Queue<AchievementConfig> m_queue = new Queue<AchievementConfig>();
    private UIVisitor m_visitor;
    /// <summary>
    /// True while PlayQueue is running. It is set before the coroutine starts and cleared when the
    /// coroutine ends or the menu is destroyed, so a second notice never starts a second loop.
    /// </summary>
    private bool m_playing;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuACPopup; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIGlobalEvent.Instance().OnNoticeACPopup += HandleNoticeACPopup;
    }

    protected override void DestroyMenuProc()
    {
        // Unsubscribe before stopping the coroutine so no new notice can restart playback on a
        // destroyed menu.
        GUIGlobalEvent.Instance().OnNoticeACPopup -= HandleNoticeACPopup;
        StopAllCoroutines();
        m_playing = false;
        base.DestroyMenuProc();
    }

    private void HandleNoticeACPopup(AchievementItem item)
    {
        // The item id is cast to int for the config lookup; a null config is dropped by the guard
        // below.
        NoticeACPopup(AchievementConfigManager.Instance().getConfig((int)item.id));
    }

    public void NoticeACPopup(AchievementConfig config)
    {
        if (config == null)
        {
            return;
        }
        // The entry is queued even when playback is already running, because the loop checks the
        // count again after every wait.
        m_queue.Enqueue(config);
        if (!m_playing)
        {
            // The window is shown only when not already visible, so a notice never reopens a
            // window that is already up.
            if (!IsShowAndActive())
            {
                Show();
            }
            m_playing = true;
            StartCoroutine(PlayQueue());
        }
    }

    private IEnumerator PlayQueue()
    {
        // The count is rechecked after each wait, so an entry added during the last entry's 2
        // seconds is shown instead of being missed.
        while (m_queue.Count > 0)
        {
            AchievementConfig config = m_queue.Dequeue();
            m_visitor.sprites[0].spriteName = config.icon;
            m_visitor.labels[0].text = config.name;
            yield return new WaitForSeconds(SHOW_TIME);
        }
        m_playing = false;
        // The flag is cleared before Hide, so a notice arriving afterwards starts a fresh loop and
        // shows the window again.
        Hide(true);
    }
}
