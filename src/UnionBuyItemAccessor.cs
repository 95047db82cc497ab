/*
 * Holds references, set on the prefab, to the widgets of the dialog for choosing how many of one
 * item to buy: icon, frame, name, count, price, owned count and its buttons.
 */
using UnityEngine;

/// <summary>
/// Widgets of the buy-how-many dialog.
/// </summary>
public class UnionBuyItemAccessor : UIAccessorBase
{
    public UIPanel m_Panel;
    public UISprite m_ItemIcon;
    public UISprite m_ItemFrame;
    public UILabel m_ItemName;
    public UILabel m_NumLabel;
    public UILabel m_PriceLabel;
    public UILabel m_OwnLabel;
    public GameObject m_AddBtn;
    public GameObject m_SubBtn;
    public GameObject m_MaxBtn;
    public GameObject m_OkBtn;
    public GameObject m_CancelBtn;
}
