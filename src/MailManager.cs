/*
 * Keeps the client's mail list in step with the server. Init requests the list. Pages collect in
 * m_pages and replace m_mails only when the last page arrives. A new mail is inserted at index 0.
 * Reading asks the server once per mail and then reuses the stored body. A successful attachment
 * pick asks the server to delete that mail. After every change the list is reindexed so each
 * mailIndex matches its list position, and the new-mail state is pushed to the screen. The single
 * instance subscribes to events in its constructor.
 */
using System.Collections.Generic;

/// <summary>
/// The mailbox: the mail list the server sends in pages, new mails on top, each mail's body when
/// it is read, and picking attachments and deleting. The mailbox screen asks through
/// GUIGlobalEventHandler and is answered through GUIGlobalEvent.
/// </summary>
public class MailManager
{
    // The most mails the box keeps.
    public const int MAIL_LIMIT = 100;

    private static MailManager m_instance;

    public static MailManager Instance()
    {
        if (m_instance == null)
        {
            // The constructor subscribes to the global events, so creating the instance here is
            // what starts mail handling.
            m_instance = new MailManager();
        }
        return m_instance;
    }

    private List<MailData> m_mails = new List<MailData>();
    /// <summary>
    /// Staging list for pages still arriving. m_mails stays unchanged until the last page.
    /// </summary>
    private List<MailData> m_pages = new List<MailData>();
    // mails whose body has arrived
    private HashSet<uint> m_readBodies = new HashSet<uint>();

    MailManager()
    {
        GlobalEvent.Instance().OnRefreshMailDatas += HandleRefreshMailDatas;
        GlobalEvent.Instance().OnReadMail += HandleReadMail;
        GlobalEvent.Instance().OnPickAttachmentRst += HandlePickAttachmentRst;
        GlobalEvent.Instance().OnReceiveNewMail += HandleReceiveNewMail;
        GlobalEvent.Instance().OnDeleteMailRst += HandleDeleteMailRst;
        GUIGlobalEventHandler.Instance().OnRequestOpenMail += HandleRequestOpenMail;
        GUIGlobalEventHandler.Instance().OnRequestPickMailAccessory += HandleRequestPickMailAccessory;
        GUIGlobalEventHandler.Instance().OnRequestDeleteMail += HandleRequestDeleteMail;
        GUIGlobalEventHandler.Instance().OnRequestBatchPickMail += HandleRequestBatchPickMail;
        GUIGlobalEventHandler.Instance().OnRequestResortMails += HandleRequestResortMails;
    }

    // Any unread mail.
    public bool HasNew
    {
        // Scans the whole list on each read.
        get { return m_mails.Exists(x => !x.isRead); }
    }

    public void Init()
    {
        // Clearing first drops half-received pages from any earlier request, so the reply starts a
        // clean list.
        m_pages.Clear();
        NetworkProxy.SendMsg(new CGMobileGetMailListReq(), true, false);
    }

    public void OnReset()
    {
        // Clears all data but keeps the event subscriptions made in the constructor.
        m_mails.Clear();
        m_pages.Clear();
        m_readBodies.Clear();
    }

    void Reindex()
    {
        // mailIndex has to equal list position, because HandleRequestOpenMail indexes m_mails with
        // the number the screen sends. Every insert and removal is followed by this call.
        for (int i = 0; i < m_mails.Count; i++)
        {
            m_mails[i].mailIndex = i;
        }
    }

    MailData Find(uint mailID)
    {
        return m_mails.Find(x => x.mailID == mailID);
    }

    static MailData FromBrief(MuxMailBriefInfo brief)
    {
        MailData mail = new MailData();
        mail.mailID = brief.mailId;
        mail.reason = (int)brief.reason;
        // Sender and title come from the mail config for the reason code. An unknown reason leaves
        // them as a new MailData has them.
        MailConfig config = MailConfigManager.Instance().GetMailConfigFromCSV(mail.reason);
        if (config != null)
        {
            mail.sendName = config.sender;
            mail.title = config.title;
        }
        mail.expireTime = brief.expireTime;
        mail.isRead = brief.isRead;
        mail.isPick = brief.isPick;
        // Shows attachments only when the mail has some and they were not picked yet.
        mail.hasAttachItems = brief.hasAttach && !brief.isPick;
        return mail;
    }

    void RefreshState()
    {
        bool hasNew = HasNew;
        GUIGlobalEvent.Instance().RefreshMailState(hasNew);
        GUIGlobalEvent.Instance().NewMailTip(hasNew);
    }

    // Pages arrive until isLast; then the list replaces the old one.
    void HandleRefreshMailDatas(MuxMailBriefInfo[] datas, bool isLast)
    {
        if (datas != null)
        {
            foreach (MuxMailBriefInfo brief in datas)
            {
                // Null entries and entries with mailId 0 are skipped.
                if (brief != null && brief.mailId != 0)
                {
                    m_pages.Add(FromBrief(brief));
                }
            }
        }
        if (!isLast)
        {
            return;
        }
        // A copy, so the Clear on the next line does not empty the new list.
        m_mails = new List<MailData>(m_pages);
        m_pages.Clear();
        // Bodies read before a full refresh are requested from the server again on their next
        // open.
        m_readBodies.Clear();
        Reindex();
        GUIGlobalEvent.Instance().RefreshMailDatas(m_mails.ToArray(), m_mails.Count, MAIL_LIMIT, false, true);
        RefreshState();
    }

    void HandleReceiveNewMail(MuxMailBriefInfo brief)
    {
        // A repeated notice for a mail already in the list is ignored.
        if (brief == null || brief.mailId == 0 || Find(brief.mailId) != null)
        {
            return;
        }
        MailData mail = FromBrief(brief);
        m_mails.Insert(0, mail);
        Reindex();
        // Only the new mail is sent to the screen, with flags that differ from the full-list
        // refresh.
        GUIGlobalEvent.Instance().RefreshMailDatas(new MailData[] { mail }, m_mails.Count, MAIL_LIMIT, true, false);
        RefreshState();
    }

    void HandleRequestOpenMail(int mailIndex)
    {
        if (mailIndex < 0 || mailIndex >= m_mails.Count)
        {
            return;
        }
        MailData mail = m_mails[mailIndex];
        // The body is already here, so the mail is shown without a server request.
        if (m_readBodies.Contains(mail.mailID))
        {
            GUIGlobalEvent.Instance().OpenMail(mail, true);
            return;
        }
        CGMobileReadMailReq req = new CGMobileReadMailReq();
        req.mailId = mail.mailID;
        NetworkProxy.SendMsg(req, true, false);
    }

    // The body: text or template arguments (separated by '|'), resources and items.
    void HandleReadMail(uint mailID, MuxMail_CSharp data, bool read)
    {
        MailData mail = Find(mailID);
        // A body for a mail that is no longer in the list, or one with read false, is dropped.
        if (mail == null || data == null || !read)
        {
            return;
        }
        mail.mailData = data.content;
        // For example, the arguments a|5 give two strings, and an empty value gives an empty
        // array.
        mail.mailArgs = string.IsNullOrEmpty(data.args) ? new object[0] : data.args.Split('|');
        mail.ressets = Attachments(data.resAttach);
        mail.items = Attachments(data.itemAttach);
        mail.isRead = true;
        m_readBodies.Add(mailID);
        GUIGlobalEvent.Instance().ReadMail(mail, read);
        RefreshState();
    }

    static MailData_Attachment[] Attachments(MailData_Attachment[] list)
    {
        if (list == null)
        {
            return new MailData_Attachment[0];
        }
        // Drops null slots and slots whose itemID is 0.
        return System.Array.FindAll(list, x => x != null && x.itemID != 0);
    }

    void HandleRequestPickMailAccessory(uint mailID)
    {
        MailData mail = Find(mailID);
        // Requests are sent only for a known mail that still has unpicked attachments.
        if (mail == null || !mail.hasAttachItems)
        {
            return;
        }
        CGMobilePickMailAttachmentReq req = new CGMobilePickMailAttachmentReq();
        req.mailId = mailID;
        NetworkProxy.SendMsg(req, true, false);
    }

    void HandleRequestBatchPickMail()
    {
        // Sends one pick request for each mail with unpicked attachments. Each reply comes back
        // through HandlePickAttachmentRst.
        foreach (MailData mail in m_mails)
        {
            if (mail.hasAttachItems)
            {
                HandleRequestPickMailAccessory(mail.mailID);
            }
        }
    }

    // A picked mail has done its work and goes.
    void HandlePickAttachmentRst(uint mailID, int rst)
    {
        // On failure the feedback is shown and the mail keeps its attachment flags.
        if (rst != (int)MobileMailAttachmentPickRst.MAIL_ATTACHMENT_PICK_SUCCEED)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        MailData mail = Find(mailID);
        if (mail == null)
        {
            return;
        }
        mail.isPick = true;
        mail.hasAttachItems = false;
        // Passing true sends a delete request. The mail leaves the list only when
        // HandleDeleteMailRst reports success.
        HandleRequestDeleteMail(mailID, true);
    }

    void HandleRequestDeleteMail(uint mailID, bool noticeServer)
    {
        if (noticeServer)
        {
            CGMobileDeleteMailReq req = new CGMobileDeleteMailReq();
            req.mailId = mailID;
            NetworkProxy.SendMsg(req, true, false);
        }
        else
        {
            // With false, the mail is removed locally and the server is not told.
            RemoveMail(mailID);
        }
    }

    void HandleDeleteMailRst(uint mailID, int rst)
    {
        if (rst != (int)MobileDeleteMailRst.MAIL_DELETE_SUCCEED)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        RemoveMail(mailID);
    }

    void RemoveMail(uint mailID)
    {
        MailData mail = Find(mailID);
        if (mail == null)
        {
            return;
        }
        // The mail leaves the list first, the screen is told, and then the indexes and new-mail
        // state are recomputed.
        m_mails.Remove(mail);
        m_readBodies.Remove(mailID);
        GUIGlobalEvent.Instance().DeleteMail(mail);
        Reindex();
        RefreshState();
    }

    // The server sends the list again in its order.
    void HandleRequestResortMails()
    {
        // Resorting is a full reload: Init clears pages and requests the list again.
        Init();
    }
}
