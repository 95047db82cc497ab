/*
 * Queues item gains and fighting power changes as entries and plays them one at a time, each shown
 * for 1.5 seconds. PlayNext starts an entry only when none is playing, skipping is off and the
 * queue holds one. When an entry's time is up, its coroutine either starts the next entry or hides
 * the window. m_playing keeps two entries from playing at once and is reset when the window is
 * destroyed or the queues are cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Notices of what the player just got: items and changes of fighting power wait in one queue and
/// show one after another, each for a moment. While IsSkipQueue is set (a result screen is up)
/// new notices wait; clearing it shows them.
/// </summary>
public class GetItemUI : UILogicBase<GetItemUI>
{
    private const float SHOW_TIME = 1.5f;

    private class Entry
    {
        public UIItem item;
        public int oldForce;
        public int newForce;
        public string msg;
    }

    public GetItemAccessor m_accessor;

    private Queue<Entry> m_queue = new Queue<Entry>();
    private bool m_skipQueue;
    /// <summary>
    /// True from the start of an entry until its time is up; PlayNext does nothing while it is set.
    /// </summary>
    private bool m_playing;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuGetItem; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    public bool IsSkipQueue
    {
        get { return m_skipQueue; }
        set
        {
            m_skipQueue = value;
            // Clearing the flag resumes playback at once; setting it lets the current entry finish
            // but keeps the next one from starting.
            if (!m_skipQueue)
            {
                PlayNext();
            }
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<GetItemAccessor>();
        }
        GUIHelper.SetSepicelDepth(GetWinObj().transform, m_accessor.m_panel, (int)GUIMenuConfig.TopMenuDepth.GetItemDepth);
    }

    protected override void DestroyMenuProc()
    {
        // Stopping the coroutine would leave m_playing set, so it is reset here; otherwise no
        // later entry could play.
        StopAllCoroutines();
        m_playing = false;
        base.DestroyMenuProc();
    }

    public void AddGetItemQueue(UIItem item)
    {
        // Items without a config are dropped, because the card is drawn from it.
        if (item == null || item.Cfg == null)
        {
            return;
        }
        m_queue.Enqueue(new Entry { item = item });
        PlayNext();
    }

    public void AddForceQueue(int oldForce, int newForce, string msg)
    {
        m_queue.Enqueue(new Entry { oldForce = oldForce, newForce = newForce, msg = msg });
        PlayNext();
    }

    public void ClearAllQueues()
    {
        m_queue.Clear();
        if (IsShow)
        {
            Hide(true);
        }
        m_playing = false;
    }

    private void PlayNext()
    {
        if (m_playing || m_skipQueue || m_queue.Count == 0)
        {
            return;
        }
        if (!IsShowAndActive())
        {
            Show();
        }
        m_playing = true;
        StartCoroutine(ShowEntry(m_queue.Dequeue()));
    }

    private IEnumerator ShowEntry(Entry entry)
    {
        // An entry without an item is a fighting power entry; its text line shows only when it has
        // a message.
        bool isItem = entry.item != null;
        GUIHelper.ShowActive(m_accessor.m_element, isItem);
        GUIHelper.ShowActive(m_accessor.m_forceElement.transform, !isItem);
        GUIHelper.ShowActive(m_accessor.m_textElement.transform, !isItem && !string.IsNullOrEmpty(entry.msg));
        if (isItem)
        {
            UIVisitor card = m_accessor.m_element.GetComponent<UIVisitor>();
            GUIHelper.FormatEquipView(card.sprites[0], entry.item.Cfg, card.sprites[1], true);
            card.labels[0].text = entry.item.GetItemName();
            // Equipment always shows x1; other items show their count, such as x5.
            card.labels[1].text = "x" + (entry.item.isEquip() ? 1 : entry.item.Count);
        }
        else
        {
            m_accessor.m_forceElement.labels[0].text = entry.oldForce.ToString();
            m_accessor.m_forceElement.labels[1].text = entry.newForce.ToString();
            m_accessor.m_textElement.labels[0].text = entry.msg;
        }
        yield return new WaitForSeconds(SHOW_TIME);
        m_playing = false;
        // The next entry starts at once. If skipping was turned on meanwhile, the window hides and
        // the rest wait until IsSkipQueue is cleared.
        if (m_queue.Count > 0 && !m_skipQueue)
        {
            PlayNext();
        }
        else
        {
            Hide(true);
        }
    }
}
