/*
 * Drives the equipment cast screen. It gathers bag items that match the cast configs for the
 * player's job, groups them for the UI, forwards upgrade clicks to the server as cast requests and
 * handles the reply. The lazily created instance subscribes to cast-result and bag-change events
 * in its constructor for its whole life. OnEnter and OnExit add and remove only the UI handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipCastManager : ICommonManager
{
    private static EquipCastManager _instance = null;
    public static EquipCastManager Instance()
    {
        if (_instance == null)
        {
            _instance = new EquipCastManager();
        }
        return _instance;
    }

    /// <summary>
    /// The config type numbers used in UpdateEquipData (1 ring, 2 weapon, 3 defense) do not match
    /// these enum values.
    /// </summary>
    public enum EType
    {
        Weapon = 0,

        Defense,

        Ring,
    }

    public EquipCastManager()
    {
        GlobalEvent.Instance().OnItemCastRst += EquipCastManager_OnItemCastRst;
        GlobalEvent.Instance().OnNotifyChangeInBag += EquipCastManager_OnNotifyChangeInBag;
    }

    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().OnEquipCastUpgradeDelegate += EquipCastManager_OnEquipCastUpgradeDelegate;
        GUIGlobalEventHandler.Instance().OnEquipCastUICloseDelegate += EquipCastManager_OnEquipCastUICloseDelegate;
        GUIGlobalEventHandler.Instance().OnUpgradeLateGemUICloseDelegate += EquipCastManager_OnUpgradeLateGemUICloseDelegate;

        ComponentSingleton<EquipCastUI>.Ins.Show();

        UpdateEquipData();

        // 设置可跳过强化装备成功动画
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
    }

    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().OnEquipCastUpgradeDelegate -= EquipCastManager_OnEquipCastUpgradeDelegate;
        GUIGlobalEventHandler.Instance().OnEquipCastUICloseDelegate -= EquipCastManager_OnEquipCastUICloseDelegate;
        GUIGlobalEventHandler.Instance().OnUpgradeLateGemUICloseDelegate -= EquipCastManager_OnUpgradeLateGemUICloseDelegate;

        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
    }

    public void OnReset()
    {
    }

    /// <summary>
    /// Bag changes made while the screen is closed are ignored; OnEnter rebuilds the lists when it
    /// opens again.
    /// </summary>
    private void EquipCastManager_OnNotifyChangeInBag(UIItem changeItem)
    {
        if (!ComponentSingleton<EquipCastUI>.Ins.IsShow)
        {
            return;
        }

        UpdateEquipData();
    }

    /// <summary>
    /// Builds one UI entry per matching bag item rather than per config. A config that matches two
    /// items at the required enchant level gives two entries, each with its own region, slot and
    /// level but the same fragment totals. If the job has no configs, it returns without sending a
    /// refresh.
    /// </summary>
    private void UpdateEquipData()
    {
        int jobType = MyPlayerInfo.Instance().JobType;

        List<EquipCastConfig> equipCastCfgs = EquipConfigManager.Instance().GetEquipCastDataByJob(jobType);
        if (equipCastCfgs == null || equipCastCfgs.Count == 0)
        {
            return;
        }
        List<EquipCastConfigForUI> weaponItemList = new List<EquipCastConfigForUI>();//武器
        List<EquipCastConfigForUI> defenseItemList = new List<EquipCastConfigForUI>();//护甲
        List<EquipCastConfigForUI> ringItemList = new List<EquipCastConfigForUI>();//饰品
        for (int i = 0; i < equipCastCfgs.Count; i++)
        {
            List<UIItem> uIItems = BagManager.Instance().getItemSlotS(equipCastCfgs[i].ID, equipCastCfgs[i].enchantlvl);
            if (uIItems != null && uIItems.Count > 0)
            {
                for (int j = 0; j < uIItems.Count; j++)
                {
                    EquipCastConfigForUI castForUI = new EquipCastConfigForUI();
                    castForUI.cfg = equipCastCfgs[i];
                    castForUI.region = (int)uIItems[j].itemRegion;
                    castForUI.slot = uIItems[j].Index;
                    castForUI.level = uIItems[j].Level;
                    castForUI.fragmentNum1 = BagManager.Instance().getItemAllNum(castForUI.cfg.fragment1);
                    castForUI.fragmentNum2 = BagManager.Instance().getItemAllNum(castForUI.cfg.fragment2);

                    // Configs whose type is not 1, 2 or 3 are dropped.
                    if (equipCastCfgs[i].type == 1)
                    {
                        ringItemList.Add(castForUI);
                    }
                    else if (equipCastCfgs[i].type == 2)
                    {
                        weaponItemList.Add(castForUI);
                    }
                    else if (equipCastCfgs[i].type == 3)
                    {
                        defenseItemList.Add(castForUI);
                    }
                }
            }
        }

        // Uses an empty name when the golden hall info or its guard union name is missing.
        string guildName = string.Empty;

        GCGoldenHallInfoRst rst = GameInfo.Instance().GoldenHallInfo;
        if (rst != null)
        {
            if (rst.goldenHallInfo != null)
            {
                if (rst.goldenHallInfo.guardUnionName != null)
                {
                    guildName = rst.goldenHallInfo.guardUnionName;
                }
            }
        }

        GUIGlobalEvent.Instance().SetRefreshEquipCastUIInfo(weaponItemList,defenseItemList,ringItemList, guildName);
    }

    /// <summary>
    /// Sends only the chosen region and slot; the reply comes back through
    /// EquipCastManager_OnItemCastRst.
    /// </summary>
    private void EquipCastManager_OnEquipCastUpgradeDelegate(int region,int idx)
    {
        NetworkProxy.SendCGItemCastReq(region, idx);
    }

    /// <summary>
    /// Unsubscribes the UI handlers and then hides the UI; the constructor's subscriptions stay in
    /// place.
    /// </summary>
    private void EquipCastManager_OnEquipCastUICloseDelegate()
    {
        OnExit();
        ComponentSingleton<EquipCastUI>.Ins.Hide(true);
    }

    private void EquipCastManager_OnItemCastRst(ItemInMsg_CSharp item, int rst,int region,byte slot,ushort[] dmd)
    {
        // Any result other than 11000 is shown as an operation message and nothing else changes.
        if (rst != 11000)
        {
            Helper.showOpMsg(rst);
            return;
        }

        GUIGlobalEvent.Instance().SetEquipCastSuccess(region, slot);

        // Writes the returned item back to the slot it came from, in either the normal bag or the
        // equipped set; other regions are left as they are.
        switch ((E_ITEMOP_REGION_CSharp)region)
        {
            case E_ITEMOP_REGION_CSharp.BAG:
                BagManager.Instance().addItemToBag(BagType.Bag_Normal, slot, item);
                break;
            case E_ITEMOP_REGION_CSharp.EQUIP:
                BagManager.Instance().addItemToBag(BagType.EquipBlob, slot, item);
                break;
            default:
                break;
        }

        // Entries whose id has no item config stay null, so with dmd = [a, b] and only b known,
        // uiItems is [null, item b].
        UIItem[] uiItems = new UIItem[dmd.Length];

        bool isNull = true;//如果领取的奖励全是null视为已经拥有了这些东西

        for (int i = 0; i < dmd.Length; i++)
        {
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(dmd[i]);
            if (cfg != null)
            {
                isNull = false;
                uiItems[i] = new UIItem()
                {
                    Cfg = cfg,
                    Count = 1,
                };
            }
        }

        // When no id resolves, including an empty dmd, only the level-up hint and sound play;
        // otherwise the popup lists the items unless a popup is already open.
        if (isNull)
        {
            ComponentSingleton<LevelUpHintUI>.Ins.PlayLevelUp(LevelUpHintUI.E_LevelUpType.EquipCast);
            GUISFXHelper.PlaySFX(E_SfxType.zhanxin_chenggong);
        }
        else
        {
            if (ComponentSingleton<ItemPopupUI>.Ins != null && ComponentSingleton<ItemPopupUI>.Ins.IsShow)
            {
                return;
            }

            if (uiItems == null)
            {
                return;
            }
            ComponentSingleton<ItemPopupUI>.Ins.Show();
            GUIGlobalEvent.Instance().GetItemPopupDatas(uiItems);
            GUIGlobalEvent.Instance().SetGetItemPopupTitle(GUIHelper.ParseStringTable(1050955));
        }
    }

    /// <summary>
    /// Plays the same level-up hint as the cast path, but with a different sound.
    /// </summary>
    private void EquipCastManager_OnUpgradeLateGemUICloseDelegate()
    {
        ComponentSingleton<LevelUpHintUI>.Ins.PlayLevelUp(LevelUpHintUI.E_LevelUpType.EquipCast);
        GUISFXHelper.PlaySFX(E_SfxType.renwu_shengji);
    }
}
