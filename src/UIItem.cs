using UnityEngine;
using System;
using System.Text;

/// <summary>
/// One item as the bag, equipment and shop screens show it: the simple item's config, count and
/// level, plus its server record (itemMsgRef) and what is derived from it. itemFlags bit 0 marks a
/// bound item, bit 1 an item in use (a worn dress).
/// </summary>
public class UIItem : SimpleUIItem
{
    public enum ItemType
    {
        ItEquipWeapon = 1,
        ItEquipArmor = 2,
    }

    public ItemInMsg_CSharp itemMsgRef;
    public E_ITEMOP_REGION_CSharp itemRegion;
    public BagType bagType;
    public int gridPos;
    private int m_evaluation;
    /// <summary>
    /// The power score of the item alone; equipment works it out as it is read
    /// (BagManager.getEquipEvaluation), so it follows the item's level and stones.
    /// </summary>
    public int Evaluation
    {
        get { return Cfg != null && GUIHelper.IsEquip(Cfg) ? BagManager.Instance().getEquipEvaluation(this) : m_evaluation; }
        set { m_evaluation = value; }
    }
    public bool IsBind { get; private set; }
    public UIGemSlot[] GemSlots { get; private set; }
    public ItemAttach[] Attaches { get; private set; }
    public bool UISelected;
    public bool InGemslot;
    /// <summary>
    /// Server time until which the item stays locked after a trade; 0 when free.
    /// </summary>
    public ulong LockEndTime;
    /// <summary>
    /// Server time at which a time-limited item expires; 0 for a lasting one.
    /// </summary>
    public ulong EndLiftTime;

    public UIItem()
    {
        EquipSlot = E_UI_ITEMS_EQUIP.None;
    }

    public bool IsAttach
    {
        get { return itemMsgRef != null && ((itemMsgRef.itemFlags >> 1) & 0x1) == 1; }
    }

    public void checkBind()
    {
        IsBind = itemMsgRef != null && (itemMsgRef.itemFlags & 0x1) == 1;
    }

    /// <summary>
    /// Builds the gem holes from the equipment's hole table: the default holes are open, and so
    /// are those the item record marks opened; each holds the gem the record sets in it.
    /// </summary>
    public void refreshStones()
    {
        GemSlots = null;
        if (Cfg == null || !GUIHelper.IsEquip(Cfg))
        {
            return;
        }
        EquipHoleConfig holeCfg = EquipConfigManager.Instance().GetEquipHoleConfigFromCSV(Cfg.id);
        if (holeCfg == null)
        {
            return;
        }
        GemSlots = new UIGemSlot[holeCfg.maxHole];
        for (int i = 0; i < GemSlots.Length; i++)
        {
            GemSlots[i] = new UIGemSlot();
            GemSlots[i].UnLock = i < holeCfg.default_hole || ((itemMsgRef.itemHoleFlags >> i) & 0x1) == 1;
            GemSlots[i].GemID = i < itemMsgRef.itemStone.Length ? itemMsgRef.itemStone[i] : 0u;
            GemSlots[i].cfg = GemSlots[i].GemID == 0 ? null : ItemConfigManager.Instance().GetItemConfigFromCSV(GemSlots[i].GemID);
        }
    }

    /// <summary>
    /// Refining attributes of the item; the item record carries none, so the list is empty.
    /// </summary>
    public void refreshAttaches()
    {
        Attaches = new ItemAttach[0];
    }

    public bool isEquip()
    {
        return GUIHelper.IsEquip(Cfg);
    }

    public bool IsCanStack()
    {
        return Cfg != null && Cfg.stack > 1;
    }

    public bool IsMyClass()
    {
        return Cfg != null && (Cfg.class_limit < 0 || Cfg.class_limit == MyPlayerInfo.Instance().JobType);
    }

    /// <summary>
    /// The role's class and level must meet the item's limits; with showMsg a refusal says which.
    /// </summary>
    public bool JobCanEquip(int jobType, int level, bool showMsg)
    {
        if (Cfg == null)
        {
            return false;
        }
        bool classCan = Cfg.class_limit < 0 || Cfg.class_limit == jobType;
        bool can = classCan && Cfg.level_limit <= level;
        if (!can && showMsg)
        {
            Helper.showOpMsg(classCan ? 1001002 : 1001001);
        }
        return can;
    }

    public bool CanSell
    {
        get { return Cfg != null && Cfg.sell_price > 0; }
    }

    public bool CanDecompose
    {
        get { return isEquip() && !IsAttach; }
    }

    public int SellValue
    {
        get { return Cfg == null ? 0 : (int)Cfg.sell_price * (isEquip() ? 1 : Math.Max(Count, 1)); }
    }

    public bool IsUnderPurpleItem()
    {
        return Cfg.quality < 3;
    }

    public string GetItemExplain()
    {
        return Cfg.intro;
    }

    public string GetDescribe()
    {
        return Cfg.intro;
    }

    /// <summary>
    /// Equipment is typed by its core attribute, a gem by its level; other items by nothing.
    /// </summary>
    public string GetTypeExplain()
    {
        if (isEquip())
        {
            return GUIHelper.ConvertProperty(Cfg.core_type);
        }
        return Cfg.type == (uint)E_ITEM_TYPE.GEM ? GUIHelper.GetGemLevelStr(Cfg) : string.Empty;
    }

    public string GetAllBasicAttributeInfo()
    {
        if (Cfg.core_type == E_PROPERTY.NONE)
        {
            return string.Empty;
        }
        return GUIHelper.ConvertProperty(Cfg.core_type) + " +" + Cfg.core_value;
    }

    public string GetGemDetailExplain()
    {
        StringBuilder sb = new StringBuilder();
        if (GemSlots != null)
        {
            for (int i = 0; i < GemSlots.Length; i++)
            {
                if (GemSlots[i].UnLock && GemSlots[i].cfg != null)
                {
                    sb.Append(GemSlots[i].cfg.name).Append('\n');
                }
            }
        }
        return sb.ToString();
    }

    public string GetDetailAttachProperty()
    {
        StringBuilder sb = new StringBuilder();
        string[] titles = GetAttachAttrTitles();
        string[] values = GetAttachAttrValues();
        for (int i = 0; i < titles.Length; i++)
        {
            if (!string.IsNullOrEmpty(titles[i]))
            {
                sb.Append(titles[i]).Append(values[i]).Append('\n');
            }
        }
        return sb.ToString();
    }

    private EquipAttachAttrSetConfig GetAttachCfg(int index)
    {
        ItemAttach attach = Attaches[index];
        if (attach == null || attach.attachID == 0)
        {
            return null;
        }
        return EquipConfigManager.Instance().GetAttachAttrConfigFromCSV(Cfg.attach_attr_set_id, attach.attachID);
    }

    public string[] GetAttachAttrTitles()
    {
        int num = Attaches == null ? 0 : Attaches.Length;
        string[] titles = new string[num];
        for (int i = 0; i < num; i++)
        {
            EquipAttachAttrSetConfig cfg = GetAttachCfg(i);
            titles[i] = cfg == null ? string.Empty : GUIHelper.ConvertProperty(cfg.type) + " +";
        }
        return titles;
    }

    public string[] GetAttachAttrValues()
    {
        int num = Attaches == null ? 0 : Attaches.Length;
        string[] values = new string[num];
        for (int i = 0; i < num; i++)
        {
            values[i] = Attaches[i] == null ? string.Empty : Attaches[i].attachValue.ToString();
        }
        return values;
    }

    /// <summary>
    /// Per attach line: non-empty when the line has reached its upper limit.
    /// </summary>
    public string[] IsMaxAttProStrs
    {
        get
        {
            int num = Attaches == null ? 0 : Attaches.Length;
            string[] marks = new string[num];
            for (int i = 0; i < num; i++)
            {
                EquipAttachAttrSetConfig cfg = GetAttachCfg(i);
                marks[i] = cfg != null && Attaches[i].attachValue >= cfg.upper_limit ? "max" : string.Empty;
            }
            return marks;
        }
    }

    /// <summary>
    /// Highest refining tier and value the role allows; -1 where no limit applies, as here.
    /// </summary>
    public float AttProMax
    {
        get { return -1f; }
    }

    public float AttMax
    {
        get { return -1f; }
    }

    public static string GetItemColorSprite(ItemConfig cfg, E_ITEMOP_REGION_CSharp region)
    {
        if (cfg == null)
        {
            return string.Empty;
        }
        return "zhuangbeipinzhi" + cfg.quality;
    }

    public static string GetItemMiddleQualityBG(uint quality)
    {
        return "zhuangbeidi" + quality;
    }
}
