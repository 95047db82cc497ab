// Stands in for the game server's mail service: each role's mailbox, kept in memory. A
// role that enters the world for the first time gets the welcome mail (reason 1 of the mail reason
// table); a reward that finds no room in the bag comes as a reward mail (reason 2) with the items as
// attachments (RewardHandlers); each new mail is announced by GCMobileNewMailNtf. The list goes out
// in pages of MsgType.MAIL_COUNT_PER_PAGE; reading marks a mail read; picking grants the
// attachments to the role and marks them picked (refused while the bag has no room for them);
// deleting removes the mail.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class MailHandlers
{
    private class Mail
    {
        public MuxMailBriefInfo Brief = new MuxMailBriefInfo();
        public MuxMail_CSharp Body = new MuxMail_CSharp();
    }

    private static readonly ConditionalWeakTable<GameRole, List<Mail>> ms_boxes = new ConditionalWeakTable<GameRole, List<Mail>>();
    private static uint ms_nextMailID = 1;

    public static void Register(GameServerStub s)
    {
        Action<GameConnection, byte[]> selectRole;
        s.Handlers.TryGetValue(CGSelectRole.wCmd, out selectRole);
        s.Handlers[CGSelectRole.wCmd] = (c, m) =>
        {
            selectRole?.Invoke(c, m);
            Welcome(c);
        };
        s.Handlers[CGMobileGetMailListReq.wCmd] = OnList;
        s.Handlers[CGMobileReadMailReq.wCmd] = OnRead;
        s.Handlers[CGMobilePickMailAttachmentReq.wCmd] = OnPick;
        s.Handlers[CGMobileDeleteMailReq.wCmd] = OnDelete;
    }

    private static void Welcome(GameConnection c)
    {
        if (c.Role == null)
        {
            return;
        }
        List<Mail> news = new List<Mail>();
        lock (c.World.Lock)
        {
            List<Mail> box;
            if (ms_boxes.TryGetValue(c.Role, out box))
            {
                return;
            }
            box = new List<Mail>();
            ms_boxes.Add(c.Role, box);
            box.Add(NewMail(1, c.Role.Name));
            news.AddRange(box);
        }
        foreach (Mail mail in news)
        {
            c.Send(new GCMobileNewMailNtf { newMail = mail.Brief });
        }
    }

    private static Mail NewMail(uint reason, string args)
    {
        Mail mail = new Mail();
        mail.Brief.mailId = ms_nextMailID++;
        mail.Brief.reason = reason;
        mail.Brief.expireTime = (uint)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7 * 86400);
        mail.Body.args = args;
        return mail;
    }

    /// <summary>A reward mail (reason 2) with the items as attachments, five a mail, into the role's
    /// box (under World.Lock): the notices of the new mails.</summary>
    internal static List<MsgBase> Post(GameRole role, List<KeyValuePair<uint, uint>> items)
    {
        List<MsgBase> news = new List<MsgBase>();
        List<Mail> box = ms_boxes.GetValue(role, r => new List<Mail>());
        for (int at = 0; at < items.Count; at += 5)
        {
            Mail mail = NewMail(2, string.Empty);
            mail.Brief.hasAttach = true;
            for (int i = 0; i < 5 && at + i < items.Count; i++)
            {
                mail.Body.itemAttach[i].itemID = items[at + i].Key;
                mail.Body.itemAttach[i].itemValue = items[at + i].Value;
            }
            box.Add(mail);
            news.Add(new GCMobileNewMailNtf { newMail = mail.Brief });
        }
        return news;
    }

    private static List<Mail> Box(GameConnection c)
    {
        List<Mail> box;
        return c.Role != null && ms_boxes.TryGetValue(c.Role, out box) ? box : new List<Mail>();
    }

    private static void OnList(GameConnection c, byte[] m)
    {
        List<GCMobileGetMailListRst> pages = new List<GCMobileGetMailListRst>();
        lock (c.World.Lock)
        {
            List<Mail> box = Box(c);
            for (int at = 0; at == 0 || at < box.Count; at += MsgType.MAIL_COUNT_PER_PAGE)
            {
                GCMobileGetMailListRst page = new GCMobileGetMailListRst { pageIndex = (byte)pages.Count, isLastPage = at + MsgType.MAIL_COUNT_PER_PAGE >= box.Count };
                for (int i = 0; i < MsgType.MAIL_COUNT_PER_PAGE && at + i < box.Count; i++)
                {
                    page.mails[i] = box[at + i].Brief;
                }
                pages.Add(page);
            }
        }
        foreach (GCMobileGetMailListRst page in pages)
        {
            c.Send(page);
        }
    }

    private static void OnRead(GameConnection c, byte[] m)
    {
        CGMobileReadMailReq req = Read(new CGMobileReadMailReq(), m);
        GCMobileReadMailRst rst = new GCMobileReadMailRst { mailId = req.mailId };
        lock (c.World.Lock)
        {
            Mail mail = Box(c).Find(x => x.Brief.mailId == req.mailId);
            if (mail != null)
            {
                mail.Brief.isRead = true;
                rst.mail = mail.Body;
                rst.rst = true;
            }
        }
        c.Send(rst);
    }

    private static void OnPick(GameConnection c, byte[] m)
    {
        CGMobilePickMailAttachmentReq req = Read(new CGMobilePickMailAttachmentReq(), m);
        GCMobilePickMailAttachmentRst rst = new GCMobilePickMailAttachmentRst { mailId = req.mailId, rst = (int)MobileMailAttachmentPickRst.MAIL_ATTACHMENT_PICK_SUCCEED };
        List<KeyValuePair<uint, uint>> got = new List<KeyValuePair<uint, uint>>();
        List<MsgBase> given = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Mail mail = Box(c).Find(x => x.Brief.mailId == req.mailId);
            if (mail == null)
            {
                rst.rst = (int)MobileMailAttachmentPickRst.MAIL_ATTACHMENT_NO_MAIL;
            }
            else if (!mail.Brief.hasAttach)
            {
                rst.rst = (int)MobileMailAttachmentPickRst.MAIL_ATTACHMENT_IS_EMPTY;
            }
            else if (mail.Brief.isPick)
            {
                rst.rst = (int)MobileMailAttachmentPickRst.MAIL_ATTACHMENT_HAVE_PICKED;
            }
            else
            {
                foreach (MailData_Attachment a in mail.Body.resAttach.Concat(mail.Body.itemAttach))
                {
                    got.Add(new KeyValuePair<uint, uint>(a.itemID, a.itemValue));
                }
                if (!RewardHandlers.Fits(c.Role, got))
                {
                    rst.rst = (int)MobileMailAttachmentPickRst.MAIL_ATTACHMENT_NO_ENOUGH_SPACE;
                }
                else
                {
                    given = RewardHandlers.Grant(c, got);
                    mail.Brief.isPick = true;
                }
            }
        }
        given.ForEach(c.Send);
        c.Send(rst);
    }

    private static void OnDelete(GameConnection c, byte[] m)
    {
        CGMobileDeleteMailReq req = Read(new CGMobileDeleteMailReq(), m);
        GCMobileDeleteMailRst rst = new GCMobileDeleteMailRst { mailId = req.mailId, deleteRst = (int)MobileDeleteMailRst.MAIL_DELETE_SUCCEED };
        lock (c.World.Lock)
        {
            List<Mail> box = Box(c);
            Mail mail = box.Find(x => x.Brief.mailId == req.mailId);
            if (mail == null)
            {
                rst.deleteRst = (int)MobileDeleteMailRst.MAIL_DELETE_NO_MAIL;
            }
            else if (mail.Brief.hasAttach && !mail.Brief.isPick)
            {
                rst.deleteRst = (int)MobileDeleteMailRst.MAIL_DELETE_ATTACTMENT_NO_PICK;
            }
            else
            {
                box.Remove(mail);
            }
        }
        c.Send(rst);
    }
}
