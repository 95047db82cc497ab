/*
 * Finds, for each equipment slot, the bag item whose evaluation most exceeds the equipped one, and
 * offers these items one at a time through RapidEquipUI. CheckEquip fills queueEquipPower with at
 * most one best candidate per slot. RapidEquipShowUI then dequeues one and raises the show event
 * that RapidEquipUI handles. Equip clicks come back through OnRapidEquipReq, which issues the
 * bag-to-equip move; the result handler then either shows the next queued candidate or, after a
 * ring, reruns the full check. AddListener must run before any of these handlers can fire, and
 * ReomveListener unhooks them and drops the singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Pairs a bag candidate with the item currently in its slot: powerSpan is the evaluation gain from
/// SimulateCalculatePower, and power is the candidate's own total evaluation, which RapidEquipUI
/// displays.
/// </summary>
public class EquipPower
{
    public UIItem equip;
    public UIItem equipInBag;
    public int powerSpan;
    public int power;

    public EquipPower(UIItem _equip, UIItem _equipInBag, int _powerSpan, int _power)
    {
        equip = _equip;
        equipInBag = _equipInBag;
        powerSpan = _powerSpan;
        power = _power;
    }
}

public class RapidEquipManager
{
    private static RapidEquipManager m_Instance;
    private bool bHasAddListener;
    /// <summary>
    /// Set only when a ring equip is requested. LastEquipIsRing reads it to decide whether a full
    /// re-check is needed, and InitCheckEquip resets it.
    /// </summary>
    private UIItem m_lastEquip;
    /// <summary>
    /// Holds at most one candidate per processed slot, in slot order. It is cleared at the start of
    /// each CheckEquip.
    /// </summary>
    private Queue<EquipPower> queueEquipPower = new Queue<EquipPower>();
    private List<EquipPower> lstSkipEquipPower = new List<EquipPower>();
    /// <summary>
    /// The ring slot a new ring goes into. Every CheckEquip recomputes it, and it is used both to
    /// limit ring candidates to one slot and as the target slot in OnRapidEquipReq.
    /// </summary>
    private E_UI_ITEMS_EQUIP m_ringEquipSlot = E_UI_ITEMS_EQUIP.RingLeft;

    private RapidEquipManager()
    {
        bHasAddListener = false;
    }

    /// <summary>
    /// Creates the manager on first call, and again after ReomveListener has set the field back to
    /// null.
    /// </summary>
    public static RapidEquipManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new RapidEquipManager();
        }
        return m_Instance;
    }

    public void InitCheckEquip()
    {
        // Works only while the main UI is shown in a city level. Otherwise the call does nothing,
        // so m_lastEquip and the skip list stay as they were.
        if (ComponentSingleton<MainUI>.Ins.IsShow && GameInfo.Instance().LevelType == ELevelType.City)
        {
            m_lastEquip = null;
            lstSkipEquipPower.Clear();
            CheckEquip(ERapidShowType.Direct);
        }
    }

    /// <summary>
    /// 检测可装备项
    /// </summary>
    private void CheckEquip(ERapidShowType showType)
    {
        UIItem[] equipCells = BagManager.Instance().equipCells;
        queueEquipPower.Clear();

        // The ring slot must be chosen before the loop, because only that one of slots 5 and 6
        // gets processed.
        m_ringEquipSlot = GetRingEquipSlot(equipCells);
        for (int slot = 0; slot < 8; slot++)
        {
            UIItem equipSelect = null;
            List<UIItem> matchEquips = new List<UIItem>();
            // Slots 5 and 6 are the ring slots. The one not equal to m_ringEquipSlot keeps an
            // empty list and adds nothing. The chosen one compares bag rings from both RingLeft
            // and RingRight against the ring in that slot.
            if (slot != 6 && slot != 5)
            {
                equipSelect = GetEquipBySlot(equipCells, slot);
                matchEquips = MatchEuip((E_UI_ITEMS_EQUIP)slot);
            }
            else if (slot == (int)m_ringEquipSlot)
            {
                equipSelect = GetEquipBySlot(equipCells, (int)m_ringEquipSlot);
                matchEquips = MatchEuip(E_UI_ITEMS_EQUIP.RingLeft);
                if (matchEquips != null)
                {
                    matchEquips.AddRange(MatchEuip(E_UI_ITEMS_EQUIP.RingRight));
                }
            }
            
            // Null only when the bag array itself is missing; an empty match list just produces no
            // candidate.
            if (matchEquips == null)
            {
                continue;
            }

            // Indexed like matchEquips. Skipped entries stay null and are dropped by the null
            // filter below.
            EquipPower[] ePowerTemp = new EquipPower[matchEquips.Count];
            for (int i = 0; i < matchEquips.Count; i++)
            {
                UIItem inBag = matchEquips[i];

                if (lstSkipEquipPower.Exists(_x => _x.equipInBag == inBag))      // 屏蔽掉跳过的
                {
                    continue;
                }
               
                int power = SimulateCalculatePower(equipSelect, inBag);
                if (inBag != null)
                {
                    int allPower = inBag.Evaluation;
                    ePowerTemp[i] = new EquipPower(equipSelect, inBag, power, allPower);
                }
            }

            // Keeps only real gains and takes the largest. Example: equipped evaluation 200 and
            // bag items at 260 and 180 give spans 60 and -20, so only the 260 item is queued for
            // this slot.
            var orderedEPower = from item in ePowerTemp
                                where item != null && item.powerSpan > 0
                                orderby item.powerSpan descending
                                select item;

            EquipPower[] powers = orderedEPower.ToArray();
            if (powers.Length != 0)
            {
                queueEquipPower.Enqueue(powers[0]);
            }
        }
        // Shows the first queued candidate right away. The rest wait for the next-show or
        // equip-result events.
        RapidEquipShowUI(showType);
    }

    /// <summary>
    /// 根据slot从所有装备中获取装备
    /// </summary>
    private UIItem GetEquipBySlot(UIItem[] items, int slot)
    {
        // Returns the first equipped item whose EquipSlot value equals slot, or null when none
        // matches.
        if (items == null) return null;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null && (int)items[i].EquipSlot == slot)
                return items[i];
        }
        return null;
    }

    /// <summary>
    /// Compares the items in slots 5 and 6. With both filled, power is ring2 minus ring1: ring1 at
    /// 100 and ring2 at 150 give 50 and RingLeft, while 0 or less gives RingRight. Only ring1
    /// present gives RingRight, and no rings or only ring2 keeps RingLeft. Any exception is logged
    /// when logging is on and falls back to RingLeft.
    /// </summary>
    private E_UI_ITEMS_EQUIP GetRingEquipSlot(UIItem[] equipCells)
    {
        try
        {
            UIItem ring1 = GetEquipBySlot(equipCells, 5);
            UIItem ring2 = GetEquipBySlot(equipCells, 6);

            E_UI_ITEMS_EQUIP result = E_UI_ITEMS_EQUIP.RingLeft;
            if (ring1 != null && ring2 != null)
            {
                var power = SimulateCalculatePower(ring1, ring2);
                if (power > 0)
                {
                    result = E_UI_ITEMS_EQUIP.RingLeft;
                }
                else
                {
                    result = E_UI_ITEMS_EQUIP.RingRight;
                }
            }

            if (ring1 != null && ring2 == null)
            {
                result = E_UI_ITEMS_EQUIP.RingRight;
            }

            return result;
        }
        catch (Exception ex)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("Error：" + ex.Message);
            }
            return E_UI_ITEMS_EQUIP.RingLeft;
        }
    }

    /// <summary>
    /// 获取背包中可装备项的装备
    /// </summary>
    public static List<UIItem> MatchEuip(E_UI_ITEMS_EQUIP equipSlot)
    {
        // Returns bag items for the given slot that fit the player's class and whose level_limit
        // is at or below the player's level, best evaluation first. It returns null if bagCells is
        // null and an empty list if nothing matches.
        UIItem[] ret = BagManager.Instance().bagCells;
        if (ret == null) return null;

        var items = from uiItem in ret
                    where uiItem != null && uiItem.Cfg != null && uiItem.IsMyClass() && uiItem.Cfg.level_limit <= MyPlayerInfo.Instance().Level
                    && uiItem.EquipSlot == equipSlot
                    orderby uiItem.Evaluation descending
                    select uiItem;

        return items.ToList();
    }

    /// <summary>
    /// Evaluation gain from swapping oldItem for newItem, with a missing item counting as 0. An
    /// empty slot and a new item at 300 give 300; an old item at 300 and a new one at 250 give -50.
    /// </summary>
    private int SimulateCalculatePower(UIItem oldItem, UIItem newItem)
    {
        int power = 0;

        int evalOld = 0;
        int evalNew = 0;
        if (oldItem != null)
        {
            evalOld = oldItem.Evaluation;
        }
        if (newItem != null)
        {
            evalNew = newItem.Evaluation;
        }
        power = evalNew - evalOld;

        return power;
    }

    private void RapidEquipShowUI(ERapidShowType showType)
    {
        // In the newbie phase nothing is shown unless ShowRapieEquipInNewbie is set, and the queue
        // is left untouched.
        if (Helper.IsInNewbie && !Helper.ShowRapieEquipInNewbie)
        {
            return;
        }

        if (queueEquipPower.Count == 0)
        {
            return;
        }

        // The candidate is removed before it is shown, so each queued entry is offered once; the
        // UI's close or equip path triggers the next one.
        EquipPower ep = queueEquipPower.Dequeue();
        if (ep != null)
        {
            if (!ComponentSingleton<RapidEquipUI>.Ins.IsShow)
            {
                ComponentSingleton<RapidEquipUI>.Ins.Show();
            }
            GUIGlobalEvent.Instance().RapidEquipShowUI(showType, ep);
        }
    }

    /// <summary>
    /// Empties the queue and hides the panel, so nothing more is offered until the next CheckEquip.
    /// </summary>
    private void ClearRapidEquipAndClose()
    {
        queueEquipPower.Clear();
        ComponentSingleton<RapidEquipUI>.Ins.Hide(true);
    }

    /// <summary>
    /// Handles the UI's equip request by moving the item from its bag index to an equip slot. Rings
    /// go to m_ringEquipSlot from the last check rather than their own EquipSlot, and they are
    /// remembered in m_lastEquip so the result handler reruns the full check.
    /// </summary>
    private void RapidEquipManager_OnRapidEquipReq(UIItem equip)
    {
        if (equip.EquipSlot == E_UI_ITEMS_EQUIP.RingLeft || equip.EquipSlot == E_UI_ITEMS_EQUIP.RingRight)
        {
            m_lastEquip = equip;
            GUIGlobalEventHandler.Instance().ItemPositionChange(E_ITEMOP_REGION_CSharp.BAG, equip.Index, E_ITEMOP_REGION_CSharp.EQUIP, (int)m_ringEquipSlot);
        }
        else
        {
            GUIGlobalEventHandler.Instance().ItemPositionChange(E_ITEMOP_REGION_CSharp.BAG, equip.Index, E_ITEMOP_REGION_CSharp.EQUIP, (int)equip.EquipSlot);
        }
    }
       
    /// <summary>
    /// Does nothing on failure. On success with UI animation on, the panel's hide animation runs
    /// first and the follow-up happens in its callback. Without animation the panel hides at once,
    /// the swap sound plays here, and the next entry is shown as FromEquipBtn, which opens with the
    /// equip button disabled. After a ring, a full InitCheckEquip runs because the target ring slot
    /// may change.
    /// </summary>
    private void RapidEquipManager_OnRapidEquipRst(bool result)
    {
        if (result)
        {
            if (MyPlayerInfo.Instance().GetUIAnimationIsOpen())
            {
                // 播放动效再返回检测
                ComponentSingleton<RapidEquipUI>.Ins.HandleEquipAnim(() =>
                {
                    // Tutorial不再弹出装备检测
                    if (!Helper.IsInNewbie)
                    {
                        if (LastEquipIsRing())
                        {
                            InitCheckEquip();
                        }
                        else
                        {
                            RapidEquipShowUI(ERapidShowType.Direct);
                        }
                    }
                });
            }
            else
            {
                ComponentSingleton<RapidEquipUI>.Ins.Hide(true);
                // Tutorial不再弹出装备检测
                if (!Helper.IsInNewbie)
                {
                    GUISFXHelper.PlaySFX(E_SfxType.huanzhuang);
                    if (LastEquipIsRing())
                    {
                        InitCheckEquip();
                    }
                    else
                    {
                        RapidEquipShowUI(ERapidShowType.FromEquipBtn);
                    }                    
                }
            }            
        }
    }

    private bool LastEquipIsRing()
    {
        bool result = false;
        if (m_lastEquip != null)
        {
            if (m_lastEquip.EquipSlot == E_UI_ITEMS_EQUIP.RingLeft || m_lastEquip.EquipSlot == E_UI_ITEMS_EQUIP.RingRight)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Guarded by bHasAddListener, so repeated calls don't subscribe twice, which would make each
    /// handler run twice per event.
    /// </summary>
    public void AddListener()
    {
        if (bHasAddListener)
        {
            return;
        }

        bHasAddListener = true;
        GUIGlobalEvent.Instance().OnRapidEquipRst += new GUIGlobalEvent.RapidEquipRstDelegate(RapidEquipManager_OnRapidEquipRst);
        GlobalEvent.Instance().OnNotifyChangeInBag += new GlobalEvent.NotifyChangeInBagHandler(RapidEquipManager_OnNotifyChangeInBag);
        GUIGlobalEvent.Instance().OnRapidEquipReq += new GUIGlobalEvent.RapidEquipEquipReqDelegate(RapidEquipManager_OnRapidEquipReq);
        GUIGlobalEvent.Instance().OnRapidEquipShowNext += new GUIGlobalEvent.RapidEquipShowNextDelegate(RapidEquipManager_OnRapidEquipShowNext);
        GUIGlobalEvent.Instance().OnClearRapidEquipAndClose += ClearRapidEquipAndClose;

        BagManager.Instance().addMoveItemListener();
    }

    public void ReomveListener()
    {
        if (!bHasAddListener)
        {
            return;
        }

        bHasAddListener = false;
        // Removing newly created delegates works because delegate removal matches on target and
        // method. Clearing m_Instance below means the next Instance() call returns a new manager
        // with empty queues.
        GUIGlobalEvent.Instance().OnRapidEquipRst -= new GUIGlobalEvent.RapidEquipRstDelegate(RapidEquipManager_OnRapidEquipRst);
        GlobalEvent.Instance().OnNotifyChangeInBag -= new GlobalEvent.NotifyChangeInBagHandler(RapidEquipManager_OnNotifyChangeInBag);
        GUIGlobalEvent.Instance().OnRapidEquipReq -= new GUIGlobalEvent.RapidEquipEquipReqDelegate(RapidEquipManager_OnRapidEquipReq);
        GUIGlobalEvent.Instance().OnRapidEquipShowNext -= new GUIGlobalEvent.RapidEquipShowNextDelegate(RapidEquipManager_OnRapidEquipShowNext);
        GUIGlobalEvent.Instance().OnClearRapidEquipAndClose -= ClearRapidEquipAndClose;

        BagManager.Instance().removeMoveItemListener();

        m_Instance = null;
    }
    
    private void RapidEquipManager_OnRapidEquipShowNext()
    {
        RapidEquipShowUI(ERapidShowType.FromCloseBtn);
    }

    private void RapidEquipManager_OnNotifyChangeInBag(UIItem changeItem)
    {
        // Only equipment items trigger a re-check. It rebuilds the queue and shows its first entry
        // right away, replacing any candidates still pending.
        if (changeItem != null && changeItem.Cfg != null && GUIHelper.IsEquip(changeItem.Cfg.type))
        {
            CheckEquip(ERapidShowType.Direct);
        }
    }  
}
