using UnityEngine;
using System;

/// <summary>
/// The dialog that asks how many of an item to buy: the count runs from 1 to the most the player
/// can afford (and the stack allows); OK closes it and reports the count.
/// </summary>
public class UnionBuyItemUI : UILogicBase<UnionBuyItemUI>
{
    /// <summary>
    /// The currency the goods are paid in.
    /// </summary>
    public enum E_ResourceType
    {
        HonorMall,
        MedalMall,
        BlueCrystalMall,
        RedCrystalMall,
        SacredStamp,
        CrystalMall,
        Superwing,
        Contribution,
        SaleShop,
    }

    public UnionBuyItemAccessor m_accessor;

    private ItemConfig m_cfg;
    private int m_price;
    private int m_perBuy = 1;
    private int m_maxCount = 1;
    private int m_owned = -1;
    private int m_count = 1;
    private Action<int> m_onOK;
    private Action<int> m_onSecond;
    private Action m_onCancel;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuUnionBuyItem; }
    }

    protected override bool NeedModal
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<UnionBuyItemAccessor>();
        }
        GUIHelper.RegistButtonEvent(m_accessor.m_AddBtn, go => SetCount(m_count + 1));
        GUIHelper.RegistButtonEvent(m_accessor.m_SubBtn, go => SetCount(m_count - 1));
        GUIHelper.RegistButtonEvent(m_accessor.m_MaxBtn, go => SetCount(m_maxCount));
        GUIHelper.RegistButtonEvent(m_accessor.m_OkBtn, OkOnClick);
        GUIHelper.RegistButtonEvent(m_accessor.m_CancelBtn, CancelOnClick);
    }

    /// <summary>
    /// Goods of a shop: price per purchase, the most one purchase may stack, the resource owned;
    /// each purchase gives perBuy pieces.
    /// </summary>
    public void Create(E_ResourceType type, int price, int stack, ItemConfig cfg, int bought, int owned, Action<int> onOK, Action onCancel, int perBuy)
    {
        int affordable = price > 0 ? owned / price : stack;
        Open(type, cfg, price, Mathf.Max(1, Mathf.Min(Mathf.Max(stack - bought, 1), affordable)), owned, perBuy, onOK, null, onCancel);
    }

    /// <summary>
    /// A union shop item, paid with contribution.
    /// </summary>
    public void Create(UnionItem item, int contribution, Action<int> onOK, Action onCancel)
    {
        int affordable = item.cost > 0 ? contribution / item.cost : item.count;
        Open(E_ResourceType.Contribution, item.cfg, item.cost, Mathf.Max(1, Mathf.Min(item.count, affordable)), contribution, 1, onOK, null, onCancel);
    }

    /// <summary>
    /// Goods of a player's stall: up to the pieces on sale; the second button goes to recharging.
    /// </summary>
    public void Create(SaleItemData data, Action<int> onOK, Action<int> onCharge)
    {
        int onSale = data.itemMsgRef != null ? (int)data.itemMsgRef.itemDurableOrNum : data.Count;
        Open(E_ResourceType.SaleShop, data.Cfg, (int)data.itemPrice, Mathf.Max(1, onSale), -1, 1, onOK, onCharge, null);
    }

    public void SetRenderQueue(GUIMenuConfig.E_RenderQueueStartAt rq)
    {
        if (IsShow)
        {
            GUIHelper.SetRenderQueue(m_accessor.m_Panel, rq);
        }
    }

    private void Open(E_ResourceType type, ItemConfig cfg, int price, int maxCount, int owned, int perBuy, Action<int> onOK, Action<int> onSecond, Action onCancel)
    {
        m_cfg = cfg;
        m_price = price;
        m_maxCount = maxCount;
        m_owned = owned;
        m_perBuy = Mathf.Max(perBuy, 1);
        m_onOK = onOK;
        m_onSecond = onSecond;
        m_onCancel = onCancel;
        if (!IsShowAndActive())
        {
            Show();
        }
        if (m_cfg != null)
        {
            GUIHelper.FormatEquipView(m_accessor.m_ItemIcon, m_cfg, m_accessor.m_ItemFrame, true);
            m_accessor.m_ItemName.text = GUIHelper.GetItemName(m_cfg);
        }
        m_accessor.m_OwnLabel.text = m_owned >= 0 ? m_owned.ToString() : string.Empty;
        SetCount(1);
    }

    private void SetCount(int count)
    {
        m_count = Mathf.Clamp(count, 1, m_maxCount);
        m_accessor.m_NumLabel.text = (m_count * m_perBuy).ToString();
        m_accessor.m_PriceLabel.text = (m_count * m_price).ToString();
    }

    private void OkOnClick(GameObject go)
    {
        Action<int> onOK = m_onOK;
        int count = m_count;
        Close();
        if (onOK != null)
        {
            onOK(count);
        }
    }

    private void CancelOnClick(GameObject go)
    {
        Action<int> onSecond = m_onSecond;
        Action onCancel = m_onCancel;
        int count = m_count;
        Close();
        if (onSecond != null)
        {
            onSecond(count);
        }
        else if (onCancel != null)
        {
            onCancel();
        }
    }

    private void Close()
    {
        m_onOK = null;
        m_onSecond = null;
        m_onCancel = null;
        Hide(true);
    }
}
