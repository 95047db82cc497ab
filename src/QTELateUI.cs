using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The reward list of an opened treasure box (or a routine reward): one icon and count per item,
/// the first max items standing out. Widgets: the window's visitor; label 0 the box, then icon i
/// with label i + 1 per item; button 0 closes.
/// </summary>
public class QTELateUI : UILogicBase<QTELateUI>
{
    /// <summary>
    /// Box kinds of the golden hall, as the server numbers them.
    /// </summary>
    public enum ERewardType
    {
        None = 0,
        Wood = 1,
        Silver = 2,
        Gold = 3,
        Mix = 4,
    }

    /// <summary>
    /// One reward: an item id (65530 experience, 65535 coin) and its count.
    /// </summary>
    public class ItemData
    {
        public int itemId;
        public int count;
    }

    private const int EXP_ID = 65530;
    private const int COIN_ID = 65535;

    private UIVisitor m_visitor;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuQTELate; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIHelper.RegistButtonEvent(m_visitor.buttons[0].gameObject, go => Hide(true));
    }

    /// <summary>
    /// max > 0 marks the first max items as the box's main prizes (their counts stand out).
    /// </summary>
    public void SetInfo(ERewardType type, List<ItemData> items, int max)
    {
        if (!IsShowAndActive())
        {
            Show();
        }
        m_visitor.labels[0].text = type.ToString();
        int shown = Mathf.Min(items.Count, Mathf.Min(m_visitor.sprites.Length, m_visitor.labels.Length - 1));
        for (int i = 0; i < m_visitor.sprites.Length; i++)
        {
            bool used = i < shown;
            m_visitor.sprites[i].enabled = used;
            if (i + 1 < m_visitor.labels.Length)
            {
                m_visitor.labels[i + 1].text = used ? "x" + items[i].count : string.Empty;
                m_visitor.labels[i + 1].color = used && i < max ? Color.yellow : Color.white;
            }
            if (used)
            {
                SetIcon(m_visitor.sprites[i], items[i].itemId);
            }
        }
    }

    private static void SetIcon(UISprite icon, int itemId)
    {
        if (itemId == EXP_ID || itemId == COIN_ID)
        {
            icon.spriteName = itemId == EXP_ID ? "exp" : "coin";
            return;
        }
        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemId);
        if (cfg != null)
        {
            icon.atlas = UIAtlasManager.Ins.GetAtlas(cfg.icon_atlas);
            icon.spriteName = cfg.icon;
        }
    }
}
