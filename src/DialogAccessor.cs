using UnityEngine;

/// <summary>
/// Widgets of the Dialog screen's prefab, as its screen logic reads them.
/// </summary>
public class DialogAccessor : UIAccessorBase
{
    public UILabel m_dialogLabel;
    public UISprite m_npc;
    public UILabel m_top_label;
    public GameObject m_GoTopAnchorSp;
    public GameObject m_GoBottomAnchorSp;
    public UILabel m_npcNameLabel;
    public UIAnchor m_npcAnchor;
    public UITableEX m_itemEX;
    public UIWidget m_GoAwardWgt;
    public Transform m_main;
    public Transform m_ItemShowRoot;
    public UILabel m_btnlabel;
    public Transform m_bottomAnchorSprite;
    public Transform m_centerTrans;
    public UIAnchor m_bottomAnchor;
}
