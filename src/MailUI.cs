/*
 * Drives a mail menu that keeps one list row per mail, keyed by the mail's index, and a detail
 * panel for the mail being shown. InitMenuProc subscribes four global mail events and
 * DestroyMenuProc removes the same four. A refresh adds or updates rows, a delete removes a row
 * and shifts the indexes after it, and read or open events fill the detail panel and its
 * attachment grid. Row clicks and button clicks only send requests through the global event
 * handler. Closing the detail panel sets a resort flag, so the next refresh rebuilds every row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


public class MailUI:UILogicBase<MailUI>
{
    /// <summary>
    /// Holds the menu's widgets. InitMenuProc assigns it from the control object, and every other
    /// method reaches widgets through it.
    /// </summary>
    public MailAccessor m_accessor;

    private const string ATTACHICON = "iconyoujian";
    private const string XINFENGICON = "youjian";
    /// <summary>
    /// Mail currently in the detail panel, set by HandleOpenMail. The attachment pick handlers send
    /// its mailID.
    /// </summary>
    private MailData m_curShowMail;

    /// <summary>
    /// Mail count and capacity from the last refresh. DeleteMail lowers m_curCount by one, and
    /// RefreshMailCount shows the pair as current/limit.
    /// </summary>
    private int m_curCount;
    private int m_limitCount;

    /// <summary>
    /// One visitor per shown mail row. Each row's Index is the mail index that GetVisitorByIndex
    /// and the refresh loop match against.
    /// </summary>
    private List<UIVisitor> m_MailFileList = new List<UIVisitor> ();
    private string UNREADCOLOR = "[FFFFFF]";
    private string READCOLOR = "[808080]";

    private GameObject _lastMailGo;
    /// <summary>
    /// Setting this dims sprite 2 of the previous row to gray 195,195,195 and turns sprite 2 of the
    /// new row white. If an exception is thrown, for example by a row without a visitor, it is only
    /// logged when logging is on, and the stored row keeps its old value.
    /// </summary>
    private GameObject m_lastMailGo
    {
        set
        {
            try {
                if (_lastMailGo !=  null)
                {
                    _lastMailGo.GetComponent<UIVisitor>().sprites[2].color = GUIHelper.MakeColor(195,195,195);
                }
                value.GetComponent<UIVisitor>().sprites[2].color = Color.white;
                _lastMailGo = value;
            } catch (Exception ex) {
                if (Logger.ms_bEnabled)
                    Logger.Log("Error:" + ex.Message);
            }
        }
        get
        {
            return _lastMailGo;
        }
    }

    /// <summary>
    /// Attachment cells built for the mail in the detail panel. HandleOpenMail removes all of them
    /// before it builds cells for the next mail.
    /// </summary>
    private List<Transform> m_Items = new List<Transform>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuMail;}
    }

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    /// <summary>
    /// Order matters here: the accessor is found first, then the backdrop, the render queue and the
    /// hidden detail panel are set up, and the handlers are subscribed last. Each opening adds the
    /// handlers once, because DestroyMenuProc removes them.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null) {
            m_accessor = uiCtrlObj.GetComponent<MailAccessor>();
        }

        // From here on m_accessor is used without a check, so uiCtrlObj must carry a MailAccessor.
        GUIHelper.CreateBlackBG(m_accessor.transform);

        UIPanel panel = m_accessor.GetComponent<UIPanel>();
        GUIHelper.SetRenderQueue(panel,GUIMenuConfig.E_RenderQueueStartAt.FightEvaluationUI);
        InitUI();

        GUIGlobalEvent.Instance().OnRefreshMailDatas += RefreshMailFiles;
        GUIGlobalEvent.Instance().OnDeleteMail += DeleteMail;
        GUIGlobalEvent.Instance().OnReadMail += HandleOnReadMail;
        GUIGlobalEvent.Instance().OnOpenMail += HandleOpenMail;
    }

    protected override void DestroyMenuProc()
    {
        m_MailFileList.Clear();
        m_curCount = 0;
        m_limitCount = 0;
        GUIGlobalEvent.Instance().OnRefreshMailDatas -= RefreshMailFiles;
        GUIGlobalEvent.Instance().OnDeleteMail -= DeleteMail;
        GUIGlobalEvent.Instance().OnReadMail -= HandleOnReadMail;
        GUIGlobalEvent.Instance().OnOpenMail -= HandleOpenMail;
        base.DestroyMenuProc();
    }

    private void InitUI()
    {
        GUIHelper.HideTransform(m_accessor.m_mailContentRoot);
    }

    /// <summary>
    /// Returns the first row whose Index equals the given mail index, or null when no row matches.
    /// </summary>
    private UIVisitor GetVisitorByIndex(int index)
    {
        return m_MailFileList.Find((x) => x.Index == index);
    }

    /// <summary>
    /// Set by ReSort. The next RefreshMailFiles then removes all current rows and recreates them in
    /// the order of its data.
    /// </summary>
    private bool mResortRequest = false;

    /// <summary>
    /// When isNew is true, datas[0] is one new mail placed on top. Otherwise each entry updates the
    /// row with its mail index, or creates one if none exists. firstInit chooses the animated
    /// reposition over an immediate one. The counts are stored and redrawn even when datas is null.
    /// </summary>
    private void RefreshMailFiles(MailData[] datas,int curCount,int limitCount,bool isNew,bool firstInit)
    {
        if (mResortRequest)
        {
            mResortRequest = false;

            if (m_MailFileList.Count > 0)
            {
                foreach (UIVisitor visitor in m_MailFileList)
                {
                    m_accessor.m_mailFilesEX.Remove(visitor.mTrans);
                }

                m_MailFileList.Clear();
            }
        }

        if (datas != null)
        {
            if (datas.Length > 0)
            {
                // A new mail arrives alone in datas[0] and goes on top, so the other rows' indexes
                // are shifted by one before it joins the list; the row gets the OpenMail click
                // handler like any other.
                if (isNew)//新来的那条在最上面.直接位移动就好了。
                {
                    Transform newFileTrans = m_accessor.m_mailFilesEX.Add(string.Empty, true, false);
                    GUIHelper.RegistButtonEvent(newFileTrans.gameObject, OpenMail, false);
                    UIVisitor newFileVis = newFileTrans.GetComponent<UIVisitor>();
                    SetMailFile(newFileVis, datas[0]);
                    newFileVis.Index = datas[0].mailIndex;
                    // With startPos 0 the threshold is -1, so every existing Index goes up by one,
                    // for example rows 0,1,2 become 1,2,3. The new row at index 0 is added only
                    // afterward, so it is not shifted.
                    UpdateMailFilesIndex(1, 0);
                    m_MailFileList.Add(newFileVis);
                }
                else
                {
                    foreach (MailData data in datas)
                    {
                        // Copies the loop variable so the Find lambda captures this entry's index.
                        MailData tmp = data;
                        UIVisitor visitor = m_MailFileList.Find((x) => x.Index == tmp.mailIndex);
                        if (visitor == null)
                        {
                            Transform newFileTrans = m_accessor.m_mailFilesEX.Add(string.Empty, false, false);
                            GUIHelper.RegistButtonEvent(newFileTrans.gameObject, OpenMail, false);
                            visitor = newFileTrans.GetComponent<UIVisitor>();
                        }

                        SetMailFile(visitor, data);
                        visitor.Index = data.mailIndex;
                        // A row found by index is already in m_MailFileList, so only new rows
                        // are added and each visitor appears once.
                        if (!m_MailFileList.Contains(visitor))
                            m_MailFileList.Add(visitor);
                    }

                    // Later refreshes reposition the table at once, while the first fill plays the
                    // reposition animation.
                    if (!firstInit) {
                        m_accessor.m_mailFilesEX.repositionNow = true;
                    } else {
                        m_accessor.m_mailFilesEX.repos.RepositionAnim (null);
                    }
                }
            }

            //全部无物品。那就禁用这个按钮
            if (!isNew && datas.All(x => x.hasAttachItems == false))
            {
                // This runs only for full refreshes. The batch button is disabled when no mail in
                // datas has attachments, and also when datas is empty, because All returns true on
                // an empty array.
                GUIHelper.SetButtonActive(false,m_accessor.m_batchGetItemsBtn.GetComponent<UIButton>());
            }
        }

        m_curCount = curCount;
        m_limitCount = limitCount;
        RefreshMailCount();

        // The scroll reset is skipped only on a first fill while UI animation is on.
        if (!firstInit || !MyPlayerInfo.Instance().GetUIAnimationIsOpen()) {
            StartCoroutine(AdjustScrollViewer());
        }
    }

    /// <summary>
    /// Started as a coroutine at the end of a refresh. It resets the scroll view 0.1 seconds later
    /// instead of in the same frame.
    /// </summary>
    IEnumerator AdjustScrollViewer()
    {
        yield return new WaitForSeconds(0.1f);
        m_accessor.m_fileScrollView.ResetPosition();
    }

    /// <summary>
    /// The count shown is clamped to the limit and turns red once the box is full. For example, 12
    /// mails with a limit of 10 show 10/10 in red, and 3 with a limit of 10 show 3/10 in white. The
    /// no-mail label and the batch button follow whether the clamped count is above zero.
    /// </summary>
    private void RefreshMailCount()
    {
        int curCount = m_curCount;
        if (m_curCount >= m_limitCount)
        {
            curCount = m_limitCount;
            m_accessor.m_mailSpaceValue.color = Color.red;
        }
        else
        {
            m_accessor.m_mailSpaceValue.color = Color.white;
        }

        m_accessor.m_mailSpaceValue.text = curCount.ToString() + "/" + m_limitCount.ToString();

        bool hasMail = curCount > 0;
        m_accessor.m_lblNoMail.enabled = !hasMail;
        GUIHelper.ShowActive(m_accessor.m_batchGetItemsBtn.transform, hasMail);
    }

    /// <summary>
    /// Fills one row: the icon depends on the attachment flag, and a read, picked mail switches
    /// back to the plain icon. Read mail gets dimmed colors and the read label, and every row gets
    /// the sender, the title and a countdown from the mail's remaining time. When the countdown
    /// ends, the row asks the global handler to delete that mail.
    /// </summary>
    private void SetMailFile(UIVisitor visitor, MailData data)
    {
        string colorStr = data.isRead ? READCOLOR : UNREADCOLOR;

        visitor.sprites[0].spriteName = data.hasAttachItems ? ATTACHICON : XINFENGICON;
        visitor.sprites[0].color = data.isRead ? GUIHelper.DisableColor : Color.white;
        visitor.sprites[2].color = data.isRead ? Color.gray : Color.white;

        if (data.isRead) {
            if (data.isPick) {
                visitor.sprites[0].spriteName = XINFENGICON;
            }

            visitor.labels[3].text = GUIHelper.ParseStringTable(1050531);//已读
            visitor.labels[3].effectStyle = UILabel.Effect.None ;
            visitor.labels[3].color = GUIHelper.MakeColor(35,26,17);
        }

        visitor.labels[0].text = data.sendName;
        visitor.labels[1].text = data.title;
        TimeCoolDown tcd = TimeCoolDown.Begin(visitor.gameObject, data.GetRealLeftTime());
        tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        if (tcd != null) {
            // On each tick, label 2 is rewritten with the largest nonzero time unit. When
            // FormatShutDownTime returns null, the label keeps its last text.
            tcd.OnUpdate = () => {
                string[] val = FormatShutDownTime(tcd.CountTimeSpan);
                if(val != null)
                {
                    visitor.labels[2].text = string.Format(GUIHelper.ParseStringTable(1050532),val[0], val[1]);
                }
            };
            tcd.OnFinish = () => {
                if (Logger.ms_bEnabled)
                    Logger.Log("TimeCoolDown");
                GUIGlobalEventHandler.Instance().RequestDeleteMial(data.mailID, false);
            };
        }
    }

    /// <summary>
    /// Returns the value and unit text of the largest nonzero part of the span. For example, 1 day
    /// 5 hours gives 1 with the day unit, and 3 hours 20 minutes gives 3 with the hour unit. When
    /// days, hours, minutes and seconds are all zero, it returns null.
    /// </summary>
    private string[] FormatShutDownTime(TimeSpan countTimeSpan)
    {
        if (countTimeSpan.Days != 0)
        {
            return new string[] { countTimeSpan.Days.ToString(), GUIHelper.ParseStringTable(1050206) };
        }
        else if (countTimeSpan.Hours != 0)
        {
            return new string[] { countTimeSpan.Hours.ToString(), GUIHelper.ParseStringTable(1050207) };
        }
        else if (countTimeSpan.Minutes != 0)
        {
            return new string[] { countTimeSpan.Minutes.ToString(), GUIHelper.ParseStringTable(1050208) };
        }
        else if (countTimeSpan.Seconds != 0)
        {
            return new string[] { countTimeSpan.Seconds.ToString(), GUIHelper.ParseStringTable(1050209) };
        }

        return null;
    }

    /// <summary>
    /// Removes the row for the mail's index, shifts the rows after it down, closes the detail panel
    /// and lowers the count. A mail without a row changes nothing, and errors are logged instead of
    /// thrown.
    /// </summary>
    private void DeleteMail(MailData data)
    {
        try
        {
            UIVisitor visitor = GetVisitorByIndex(data.mailIndex);
            if (visitor != null)
            {
                m_accessor.m_mailFilesEX.Remove(visitor.mTrans);
                m_MailFileList.Remove(visitor);
                
                // Rows whose Index is above the deleted one drop by one, so the indexes stay
                // contiguous. For example, deleting 2 from 0,1,2,3,4 leaves 0,1,3,4, which become
                // 0,1,2,3.
                UpdateMailFilesIndex(-1, data.mailIndex);

                HandleCloseMailContent();
                m_curCount--;
                RefreshMailCount();
            }
        }
        catch (Exception e)
        {
            Logger.LogError(" DeleteMail Error：" + e.Message);
        }
    }

    /// <summary>
    /// Adds offset to every row Index above a threshold, then repositions the table. A positive
    /// offset uses startPos - 1, so indexes from startPos upward move. A negative offset uses
    /// startPos, so only indexes past it move. A zero offset or an empty list does nothing.
    /// </summary>
    private void UpdateMailFilesIndex(int offset, int startPos)
    {
        if (m_MailFileList.Count > 0)
        {
            if (offset == 0)
            {
                return;
            }

            int counter = offset>=0 ? startPos - 1 : startPos;
            foreach (UIVisitor visitor in m_MailFileList)
            {
                if (visitor.Index > counter)
                {
                    visitor.Index += offset;
                }
            }

            m_accessor.m_mailFilesEX.repositionNow = true;
        }
    }

    //点击邮件打开。
    private void OpenMail(GameObject go)
    {
         // The clicked object's name is parsed as the mail index. A name that is not an integer
         // sends no request.
         int mailIndex = -1;
         if (int.TryParse(go.name, out mailIndex))
         {
              GUIGlobalEventHandler.Instance().RequestOpenMail(mailIndex);
         }
    }

    //点击附件打开
    private void GetAccessory(GameObject go)
    {
        GUIGlobalEventHandler.Instance().RequestPickMailAccessory(m_curShowMail.mailID);
    }

    private void HandleCloseMailContent()
    {
        GUIHelper.HideTransform(m_accessor.m_mailContentRoot);
    }

    /// <summary>
    /// Shows the mail in the detail panel with the open animation, then redraws its row so the read
    /// styling applies.
    /// </summary>
    private void HandleOnReadMail(MailData data, bool read)
    {        
        HandleOpenMail (data, true);
        UIVisitor visitor = GetVisitorByIndex(data.mailIndex);
        SetMailFile(visitor, data);
    }

    /// <summary>
    /// With playAnim set and UI animation on, the panel starts at zero scale and flips in over 0.3
    /// seconds while moving from x 221 to x -221. Without UI animation, it is shown directly at x
    /// -221. The body is the mail's own mailData when that is set or when its reason has no config.
    /// Otherwise it is the config content, formatted with mailArgs when the config takes arguments,
    /// followed by one line per attachment item. The old attachment cells are then replaced.
    /// </summary>
    void HandleOpenMail(MailData data, bool playAnim)
    {
        m_accessor.m_btnRecvMail.gameObject.SetActive(data.hasAttachItems);
        m_curShowMail = data;

        if (playAnim)
        {
            bool flag = MyPlayerInfo.Instance().GetUIAnimationIsOpen();
            if (flag)
            {
                m_accessor.m_mailContentRoot.localPosition = Vector3.zero;
                m_accessor.m_mailContentRoot.localScale = Vector3.zero;
                m_accessor.m_mailContentRoot.localRotation = Quaternion.Euler(new Vector3(-180f, 0f));
                TweenRotationPlus.Begin(m_accessor.m_mailContentRoot.gameObject, 0.3f, Vector3.zero).from = new Vector3(0f, 0f, -180f);
                TweenPosition.Begin(m_accessor.m_mailContentRoot.gameObject, 0.3f, new Vector3(-221f, 0f, 0f)).from = new Vector3(221f, 0f, 0f);
                TweenScale.Begin(m_accessor.m_mailContentRoot.gameObject, 0.3f, Vector3.one).from = Vector3.zero;
            }
            else
            {
                GUIHelper.ShowTransform(m_accessor.m_mailContentRoot);
                m_accessor.m_mailContentRoot.localPosition = new Vector3(-221f, 0f, 0f);
            }
        }

        MailConfig config = MailConfigManager.Instance().GetMailConfigFromCSV(data.reason);
        m_accessor.m_mailC_sender.text = GUIHelper.ParseStringTable(1050534) + "[FFECB4]" + m_curShowMail.sendName;
        m_accessor.m_mailC_Sebject.text = GUIHelper.ParseStringTable(1050535) + "[FFECB4]" + m_curShowMail.title;

        if (config == null)
        {
            m_accessor.m_mailC_data.text = m_curShowMail.mailData;
        }
        else
        {
            string dataStr = string.Empty;

            if (string.IsNullOrEmpty(data.mailData))
            {
                if (config.argCount > 0)
                {
                    try
                    {
                        // If formatting fails, dataStr stays empty and the reason type is logged,
                        // but the attachment lines are still appended.
                        dataStr = string.Format(config.content, data.mailArgs);
                    }
                    catch(Exception e)
                    {
                        if (Logger.ms_bEnabled)
                        {
                            Logger.LogException(e);
                        }

                        Logger.LogError("mailreasonID : " + config.Reason_type);
                    }
                }
                else
                {
                    dataStr = config.content;
                }
                
                // A blank line separates the body from the attachment lines. Each line is a
                // bullet, the item name and the amount, and items without a config are left out.
                dataStr += "\n\n";

                if (data.ressets != null && data.ressets.Length > 0)
                {
                    foreach (MailData_Attachment reset in data.ressets)
                    {
                        ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV((uint) reset.itemID);
                        if (itemConfig != null)
                        {
                            dataStr += "●" + GUIHelper.GetItemName(itemConfig) + reset.itemValue + "\n";       
                        }
                    }
                }
            
                if (data.items != null && data.items.Length > 0)
                {
                    foreach (MailData_Attachment item in data.items)
                    {
                        ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)item.itemID);
                        if (itemConfig != null)
                        {
                            dataStr += "●" + GUIHelper.GetItemName(itemConfig) + item.itemValue + "\n";      
                        }
                    }
                }
            }
            else
            {
                dataStr = data.mailData;
            }

            m_accessor.m_mailC_data.text = dataStr;
        }

        if (m_Items.Count > 0)
        {
            foreach ( Transform tf in m_Items)
            {
                m_accessor.m_mailC_AccessoryEx.Remove(tf);
            }

            m_Items.Clear();
        }

        bool haveRe = m_curShowMail.ressets != null && m_curShowMail.ressets.Length > 0;
        bool haveIt = m_curShowMail.items != null && m_curShowMail.items.Length > 0;

        // With no attachments, the title is hidden and clipping is turned off. Otherwise soft
        // clipping is on, and the blocks below show the title again.
        if (!haveIt && !haveRe) {
            GUIHelper.ShowActive(m_accessor.m_attachTitle,false);
            m_accessor.m_mailDataPanel.clipping = UIDrawCall.Clipping.None;
        } else {
            m_accessor.m_mailDataPanel.clipping = UIDrawCall.Clipping.SoftClip;
        }
        
        if (haveRe)
        {
            GUIHelper.ShowActive(m_accessor.m_attachTitle, true);
            CretaeAttachItems(m_curShowMail.ressets);
        }

        if (haveIt)
        {
            GUIHelper.ShowActive(m_accessor.m_attachTitle, true);
            CretaeAttachItems(m_curShowMail.items);
        }
    }

    /// <summary>
    /// Adds one cell per attachment with a nonzero item ID, showing its icon, amount and "+level"
    /// when the level is not zero. A cell whose item has no config stays blank but is still tracked
    /// in m_Items so it gets removed later.
    /// </summary>
    private void CretaeAttachItems(MailData_Attachment[] items)
    {
        foreach (MailData_Attachment attach in items)
        {
            if (attach.itemID == 0)
            {
                continue;
            }

            Transform tt = m_accessor.m_mailC_AccessoryEx.Add(string.Empty, false,false);
            UIVisitor visitor = tt.GetComponent<UIVisitor>();
            ItemConfig itemConfig =  ItemConfigManager.Instance().GetItemConfigFromCSV((uint)attach.itemID);

            if (itemConfig != null)
            {
                GUIHelper.FormatEquipView(visitor.sprites[0], itemConfig,visitor.sprites[1],true);
                visitor.labels[0].text = attach.itemValue.ToString();
                visitor.labels[1].text = attach.level == 0 ? string.Empty : "+" + attach.level;
            }

            m_Items.Add(tt);
        }

        m_accessor.m_mailC_AccessoryEx.repositionNow = true;
    }

    /// <summary>
    /// The flag makes the next RefreshMailFiles rebuild all rows from scratch.
    /// </summary>
    private void ReSort()
    {
        mResortRequest = true;
        GUIGlobalEventHandler.Instance().RequestResortMails();
    }

    private void ExitBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().CloseMailMenu();
    }

    private void CloseMailBtnOnClick()
    {
        HandleCloseMailContent();
        ReSort();
    }

    //批量领取
    private void BatchGetItemsBtnOnClick(GameObject go)
    {                
        // The button stays disabled for GUIHelper.ButtonCDTime after the request, and the
        // countdown's finish callback enables it again.
        GUIHelper.SetButtonActive(false, go.GetComponent<UIButton>());

        GUIGlobalEventHandler.Instance().RequestBatchPickMail();
        TimeCoolDown tcd = TimeCoolDown.Begin(go, GUIHelper.ButtonCDTime);                
        tcd.OnFinish = () => { GUIHelper.SetButtonActive(true, go.GetComponent<UIButton>()); } ;
        if(Logger.ms_bEnabled)
            Logger.Log("批量领取");
    }

    //领取附件
    private void BtnRecvMailOnClick(GameObject go)
    {
        // Requests the shown mail's attachments and locks this button for the same cooldown as the
        // batch button.
        GUIGlobalEventHandler.Instance().RequestPickMailAccessory(m_curShowMail.mailID);
        TimeCoolDown tcd = TimeCoolDown.Begin(go, GUIHelper.ButtonCDTime);
        GUIHelper.SetButtonActive(false, go.GetComponent<UIButton>());
        tcd.OnFinish = () => { GUIHelper.SetButtonActive(true, go.GetComponent<UIButton>()); } ;
    }
}
