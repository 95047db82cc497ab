/// <summary>
/// One page of the notice popup: its tab's sign and title, the page title and its paragraphs.
/// </summary>
public class PopupData
{
    public E_POPUP_PROMOTION_SIGN m_sign;
    public string m_btnTitle = string.Empty;
    public string m_contentTitle = string.Empty;
    public string[] m_contentList = new string[0];
}
