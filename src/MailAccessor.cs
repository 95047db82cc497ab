using UnityEngine;

/// <summary>
/// Widgets of the Mail screen's prefab, as its screen logic reads them.
/// </summary>
public class MailAccessor : UIAccessorBase
{
    public Transform m_mailContentRoot;
    public UITableEX m_mailFilesEX;
    public UILabel m_mailSpaceValue;
    public UITableEX m_mailC_AccessoryEx;
    public Transform m_attachTitle;
    public Transform m_batchGetItemsBtn;
    public UILabel m_mailC_data;
    public UIPanel m_mailDataPanel;
    public UIScrollView m_fileScrollView;
    public UILabel m_lblNoMail;
    public Transform m_btnRecvMail;
    public UILabel m_mailC_sender;
    public UILabel m_mailC_Sebject;
}
