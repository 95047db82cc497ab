/*
 * Shows one scrolling announcement at a time, taken from two queues. The priority queue is always
 * emptied before the normal one. PlayAnnouncement adds a message and calls CheckQueue, which does
 * nothing while isPlaying is set. Otherwise HandlePlayAnnouncement sets the text, computes endX
 * and playTime, starts the slide tween and starts a cooldown of playTime truncated plus one
 * second. When the cooldown ends, FinishPlay either hides the window or clears isPlaying and pulls
 * the next message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnnouncementUI : UILogicBase<AnnouncementUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAnnouncement; }
    }

    protected override bool NeedInUIList
    {
        get { return false; }
    }

    public AnnouncmentAccessor m_accessor;

    /// <summary>
    /// Set per message in HandlePlayAnnouncement and read later by PlayMoving and WaitHideMenu.
    /// </summary>
    private float endX;        
    private float playTime;
    private TimeCoolDown tcl;

    /// <summary>
    /// Gate checked by CheckQueue. FinishPlay, HideMenu and DestroyMenuProc clear it; without that,
    /// no queued message would ever start.
    /// </summary>
    private bool isPlaying = false;

    /// <summary>
    /// Start x of the moving root. Together with playspeed, in units per second, it determines
    /// playTime.
    /// </summary>
    float oriX = 320f;
    float playspeed = 150f;

    Queue<ChatData> cache = new Queue<ChatData>();
    Queue<ChatData> priorityCache = new Queue<ChatData>();

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (this.uiCtrlObj != null)
        {
            this.m_accessor = this.uiCtrlObj.GetComponent<AnnouncmentAccessor>();
        }

        GUIHelper.SetSepicelDepth(this.GetWinObj().transform, this.m_accessor.m_panel, 3);
    }

    protected override void DestroyMenuProc()
    {
        // Cleared so a later PlayAnnouncement is not blocked by a flag left from the destroyed
        // window.
        this.isPlaying = false;
        base.DestroyMenuProc();
    }

    public void Reset()
    {
        // Drops every waiting message in both queues before hiding.
        this.cache.Clear();
        this.priorityCache.Clear();
        Hide();
    }

    public void PlayAnnouncement(ChatData data)
    {
        // Priority messages jump ahead of all normal ones but keep their order among themselves.
        if(data.priority)
        {
            priorityCache.Enqueue(data);
        }
        else
        {
            cache.Enqueue(data);
        }        

        CheckQueue();
    }

    private void HandlePlayAnnouncement(ChatData data)
    {
        Show();
        if(data != null && null != this.m_accessor)
        {
            isPlaying = true;

            // Each message starts from the same right-hand position, whatever the previous tween
            // left behind.
            this.m_accessor.m_moveRoot.localPosition = new Vector3(oriX, 0f);

            string chatMsg = string.Empty;

            // World messages go through ChatUI's parser; the link it produces is discarded here.
            if (data.type == E_ChatType.World)
            {
                ChatLink chatLink = null;
                chatMsg = ChatUI.ParseSimpleMsg(data, ref chatLink);
            }
            else
            {
                chatMsg = data.context;
            }

            this.m_accessor.m_label.text = chatMsg;

            // The label travels until it is past the left side by the width of the text plus the
            // start margin. Example: width 400 gives endX -720, distance 1040 and playTime
            // 1040/150 ≈ 6.93 s.
            endX = -(m_accessor.m_label.width + oriX);
            playTime = Mathf.Abs((endX - oriX)) / playspeed;

            if (Logger.ms_bEnabled)
            {
                Logger.Log("*/*/*/*/*/*/*/*/*/*/PlayAnnouncement playTime : " + playTime);
            }

            StartCoroutine(PlayMoving());
            WaitHideMenu();
        }
        else
        {
            // With null data or no accessor the window hides. Any messages still queued wait for
            // the next PlayAnnouncement call.
            HideMenu();
        }
    }

    IEnumerator PlayMoving()
    {   
        // The tween begins at the end of the frame, starting from the position reset in
        // HandlePlayAnnouncement.
        yield return new WaitForEndOfFrame();
        TweenPosition.Begin(m_accessor.m_moveRoot.gameObject, playTime, new Vector3(endX, 0f));
    }

    private void WaitHideMenu()
    {
        // Truncating and adding one keeps the timer at least as long as the tween: 6.93 s gives 7.
        uint time = (uint)playTime;
        tcl = TimeCoolDown.Begin(this.GetWinObj(), time + 1);
        tcl.OnFinish = FinishPlay;
    }

    private void FinishPlay()
    {
        // Both queues empty: hide. Otherwise the flag is cleared first, or CheckQueue would return
        // at once.
        if (priorityCache.Count == 0 && cache.Count == 0)
        {
            HideMenu();
        }
        else
        {
            this.isPlaying = false;
            CheckQueue();
        }
    }

    
    private void HideMenu()
    {
        this.isPlaying = false;
        Hide(false);
    }

    private void CheckQueue()
    {
        if(isPlaying) { return; }

        ChatData data = null;

        // At most one message is dequeued per call; priority wins.
        if(priorityCache.Count > 0)
        {
            data = priorityCache.Dequeue();
        }
        else if(cache.Count > 0)
        {
            data = cache.Dequeue();
        }

        if(data != null)
        {
            HandlePlayAnnouncement(data);
        }
    }
}
