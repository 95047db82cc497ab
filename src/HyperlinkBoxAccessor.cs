/*
 * Holds inspector references for the hyperlink box: its panel, title, message table, popup
 * animation, background sprites, cancel button and layout transforms.
 */
using UnityEngine;

public class HyperlinkBoxAccessor : UIAccessorBase
{
    public UIPanel m_Panel;
    public UILabel m_lblTopTitle;
    public UITableEX m_msgEX;
    public PopupUIAnim m_popupUIAnim;
    public Transform m_TopRoot;
    public UISprite m_bkg_under;
    public UISprite m_bkg_top;
    public Transform m_cancelbtn;
    public Transform m_top_nall;
    public Transform m_bottom_nall;
}
