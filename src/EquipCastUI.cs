using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment casting screen, over its prefab accessor. EquipCastManager hands it the job's
/// castable equipment by kind (weapon, defence, ring) and the guild name; the tabs switch the
/// kind listed, an entry shows the item, what the cast makes of it and the fragments and gold it
/// takes against those owned, and the upgrade button asks for the cast.
/// </summary>
public class EquipCastUI : UILogicBase<EquipCastUI>
{
    public EquipCastAccessor m_accessor;

    private readonly List<EquipCastConfigForUI>[] m_lists = new List<EquipCastConfigForUI>[3];
    private readonly List<EquipCastItem> m_entries = new List<EquipCastItem>();
    private EquipCastManager.EType m_type = EquipCastManager.EType.Weapon;
    private EquipCastConfigForUI m_selected;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuEquipCast; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<EquipCastAccessor>();
        }
        // The tab class is shared with the rank board; the number a cast tab carries is its kind.
        foreach (EquipCastToggle toggle in m_accessor.toggles)
        {
            toggle.callback = type => ShowType((EquipCastManager.EType)(int)type);
        }
        GUIGlobalEvent.Instance().OnRefreshEquipCastUIInfoDelegate += RefreshInfo;
        GUIGlobalEvent.Instance().OnEquipCastSuccessDelegate += HandleCastSuccess;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshEquipCastUIInfoDelegate -= RefreshInfo;
        GUIGlobalEvent.Instance().OnEquipCastSuccessDelegate -= HandleCastSuccess;
        m_entries.Clear();
        m_selected = null;
        base.DestroyMenuProc();
    }

    private void RefreshInfo(List<EquipCastConfigForUI> weapon, List<EquipCastConfigForUI> defense, List<EquipCastConfigForUI> ring, string guildName)
    {
        m_lists[(int)EquipCastManager.EType.Weapon] = weapon;
        m_lists[(int)EquipCastManager.EType.Defense] = defense;
        m_lists[(int)EquipCastManager.EType.Ring] = ring;
        m_accessor.guideLabel.text = guildName;
        ShowType(m_type);
    }

    /// <summary>
    /// Lists the entries of a kind in its panel and shows the one shown before (the same cell) or
    /// the first.
    /// </summary>
    private void ShowType(EquipCastManager.EType type)
    {
        m_type = type;
        m_accessor.weaponPanel.SetActive(type == EquipCastManager.EType.Weapon);
        m_accessor.defensePanel.SetActive(type == EquipCastManager.EType.Defense);
        m_accessor.ringPanel.SetActive(type == EquipCastManager.EType.Ring);
        GameObject panel = type == EquipCastManager.EType.Weapon ? m_accessor.weaponPanel : type == EquipCastManager.EType.Defense ? m_accessor.defensePanel : m_accessor.ringPanel;

        foreach (EquipCastItem old in m_entries)
        {
            Destroy(old.gameObject);
        }
        m_entries.Clear();
        EquipCastConfigForUI show = null;
        List<EquipCastConfigForUI> list = m_lists[(int)type];
        if (list != null)
        {
            foreach (EquipCastConfigForUI data in list)
            {
                EquipCastItem entry = NGUITools.AddChild(panel, m_accessor.template.gameObject).GetComponent<EquipCastItem>();
                entry.gameObject.SetActive(true);
                entry.data = data;
                entry.callback = Select;
                entry.SetState(false);
                ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(data.cfg.ID);
                GUIHelper.FormatEquipView(entry.iconSprite, cfg, entry.bgSprite);
                entry.qualitySprite.spriteName = UIItem.GetItemColorSprite(cfg, (E_ITEMOP_REGION_CSharp)data.region);
                entry.levelLabel.text = "+" + data.level;
                m_entries.Add(entry);
                if (show == null || (m_selected != null && data.region == m_selected.region && data.slot == m_selected.slot))
                {
                    show = data;
                }
            }
        }
        m_accessor.noEquipUpgrade.SetActive(show == null);
        m_accessor.SecondView.SetActive(show != null);
        ShowSelected(show);
    }

    private void Select(EquipCastItem entry)
    {
        ShowSelected(entry.data);
    }

    /// <summary>
    /// The item and what it becomes, each material's need against what the bag holds, the gold
    /// against the purse; the upgrade button is enabled when all are enough.
    /// </summary>
    private void ShowSelected(EquipCastConfigForUI data)
    {
        m_selected = data;
        if (data == null)
        {
            return;
        }
        ItemConfig from = ItemConfigManager.Instance().GetItemConfigFromCSV(data.cfg.ID);
        ItemConfig to = ItemConfigManager.Instance().GetItemConfigFromCSV(data.cfg.newID);
        GUIHelper.FormatEquipView(m_accessor.fromIconSprite, from, m_accessor.fromBgSprite);
        m_accessor.fromQualitySprite.spriteName = UIItem.GetItemColorSprite(from, (E_ITEMOP_REGION_CSharp)data.region);
        m_accessor.fromLevelLabel.text = "+" + data.level;
        if (to != null)
        {
            GUIHelper.FormatEquipView(m_accessor.toIconSprite, to, m_accessor.toBgSprite);
            m_accessor.toQualitySprite.spriteName = UIItem.GetItemColorSprite(to, (E_ITEMOP_REGION_CSharp)data.region);
            m_accessor.toLevelLabel.text = "+" + data.level;
        }
        ShowMaterial(m_accessor.upMaterialSprite, m_accessor.upNumLabel, m_accessor.upOwnLabel, data.cfg.fragment1, data.cfg.num1, data.fragmentNum1);
        ShowMaterial(m_accessor.downMaterialSprite, m_accessor.downNumLabel, m_accessor.downOwnLabel, data.cfg.fragment2, data.cfg.num2, data.fragmentNum2);
        long gold = MyPlayerInfo.Instance().MyAssetProperty.gold;
        m_accessor.costLabel.text = data.cfg.goldnum.ToString();
        m_accessor.costOwnLabel.text = gold.ToString();
        m_accessor.upgradeButton.isEnabled = data.fragmentNum1 >= data.cfg.num1 && data.fragmentNum2 >= data.cfg.num2 && gold >= data.cfg.goldnum;
    }

    private static void ShowMaterial(UISprite icon, UILabel need, UILabel own, uint itemID, uint num, int owned)
    {
        ItemConfig cfg = itemID == 0 ? null : ItemConfigManager.Instance().GetItemConfigFromCSV(itemID);
        icon.enabled = need.enabled = own.enabled = cfg != null;
        if (cfg == null)
        {
            return;
        }
        GUIHelper.FormatEquipView(icon, cfg);
        need.text = num.ToString();
        own.text = owned.ToString();
    }

    private void upgradeButtonOnClick()
    {
        if (m_selected != null)
        {
            GUIGlobalEventHandler.Instance().SetEquipCastUpgrade(m_selected.region, m_selected.slot);
        }
    }

    private void CloseBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().SetEquipCastUIClose();
    }

    /// <summary>The cast item lights up; the new list follows from the bag change.</summary>
    private void HandleCastSuccess(int region, int slot)
    {
        m_accessor.toLightSprite.enabled = true;
    }
}
