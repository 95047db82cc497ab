/*
 * Turns the cached JSON notice bytes from AssetBundleDownloader into arrays of PopupData pages.
 * parseNotice keeps the board's pages so they can be read later through NoticePopUpData.
 * parseActivity parses the activity cache and sends its pages straight to PopupUI without keeping
 * them. The constructor subscribes parseActivity to the popup-menu event, so that handler is
 * attached from the first Instance() call onward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The notices the resource server publishes. The notice board (NoticeBoard.txt) and the
/// activity notice are JSON: {"notices":[{"sign":0,"button":"tab","title":"title",
/// "content":["paragraph", ...]}, ...]}. The board shows at login, the activities once a game
/// in the city.
/// </summary>
public class NoticeManager
{
    /// <summary>
    /// Created on the first Instance() call; creating it is also what subscribes parseActivity to
    /// the popup-menu event.
    /// </summary>
    private static NoticeManager m_instance;

    public static NoticeManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new NoticeManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Starts as an empty array rather than null, so readers can check Length before parseNotice
    /// has run. Each parseNotice call replaces the whole array.
    /// </summary>
    private PopupData[] m_noticePopUpData = new PopupData[0];

    // The main screen's popup button shows the activities again.
    NoticeManager()
    {
        GUIGlobalEventHandler.Instance().OnOpenPopupMenu += parseActivity;
    }

    public PopupData[] NoticePopUpData
    {
        get { return m_noticePopUpData; }
    }

    public void parseNotice()
    {
        // Parse returns an empty array, not null, for a missing cache, so the property is never
        // null.
        m_noticePopUpData = Parse(AssetBundleDownloader.Instance().NoticeCache);
    }

    // The activity notice opens the popup when it has pages.
    public void parseActivity()
    {
        PopupData[] pages = Parse(AssetBundleDownloader.Instance().ActivityCache);
        // With an empty or unparsable activity cache the popup stays closed.
        if (pages.Length == 0)
        {
            return;
        }
        ComponentSingleton<PopupUI>.Ins.Show();
        GUIGlobalEvent.Instance().PopupDataToUI(pages, null, false);
    }

    /// <summary>
    /// Bad shapes are skipped rather than reported: null or empty bytes, a root that is not an
    /// object, or a missing "notices" array give no pages, and entries that are not objects are
    /// dropped. For example, {"notices":[5,{"title":"A"}]} gives one page with title "A", an empty
    /// button title, the default sign and no content list.
    /// </summary>
    static PopupData[] Parse(byte[] bytes)
    {
        List<PopupData> pages = new List<PopupData>();
        if (bytes == null || bytes.Length == 0)
        {
            return pages.ToArray();
        }
        Hashtable root = React.JsonSerializer.Decode(Encoding.UTF8.GetString(bytes)) as Hashtable;
        ArrayList notices = root != null ? root["notices"] as ArrayList : null;
        if (notices == null)
        {
            return pages.ToArray();
        }
        foreach (object entry in notices)
        {
            Hashtable notice = entry as Hashtable;
            if (notice == null)
            {
                continue;
            }
            PopupData page = new PopupData();
            if (notice["sign"] != null)
            {
                // The JSON number is cast straight to E_POPUP_PROMOTION_SIGN. Without the key, the
                // page keeps its default sign.
                page.m_sign = (E_POPUP_PROMOTION_SIGN)System.Convert.ToInt32(notice["sign"]);
            }
            page.m_btnTitle = notice["button"] as string ?? string.Empty;
            page.m_contentTitle = notice["title"] as string ?? string.Empty;
            ArrayList content = notice["content"] as ArrayList;
            if (content != null)
            {
                List<string> lines = new List<string>();
                foreach (object line in content)
                {
                    // Null paragraphs become empty strings so the other paragraphs keep their
                    // positions. Values that are not strings are turned into text with ToString.
                    lines.Add(line != null ? line.ToString() : string.Empty);
                }
                page.m_contentList = lines.ToArray();
            }
            pages.Add(page);
        }
        return pages.ToArray();
    }
}
