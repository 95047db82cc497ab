/*
 * Runs a four-page equipment forging screen (strengthen, inlay, gem synthesis, reforge) with a
 * left list of equipment cells and a gem bag. Global GUI events drive it: bag-size events build
 * cells, item arrays fill them, and refresh events push costs, probabilities and slot data into
 * the widgets. User actions go out as GUIGlobalEventHandler requests. Two pieces of state are
 * shared by every page: CurButtonIndex picks the visible root and decides which equipment is
 * operable, and CurSelectionItem_Left drives each page's refresh through CheckRequestInfo.
 * InitMenuProc must run first to fetch the accessor and subscribe, and DestroyMenuProc resets
 * selection and removes the same handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class StrengthenUI : UILogicBase<StrengthenUI>
{
    #region 成员变量

    /// <summary>
    /// Equipment that passed IsMyClass in the last InitEquipments call. Its order decides
    /// placement: item i goes into left cell i. GetItem and GetFirstItem search this list.
    /// </summary>
    private List<UIItem> m_equipmentsList = new List<UIItem>();
    /// <summary>
    /// Left cells created by SetNormalBagSize, kept until DestroyMenuProc clears the list.
    /// InitLeftEquipments indexes it by position, so it must hold at least as many cells as
    /// m_equipmentsList has items.
    /// </summary>
    private List<StrengthenEquipmentController.StrengthenEquipmentItem> m_leftEquiptItems = new List<StrengthenEquipmentController.StrengthenEquipmentItem>();
    public StrengthenUIAccessor m_accessor;
    private GUIStorageHandler m_GemBag;
    private StrengthenGemHandler m_GemSlotHandler;
    private UIScrollView m_leftScrollView;
    private UIGrid m_GemSlotGrid;
    private Transform m_GemSlotTransform;
    /// <summary>
    /// The order of these names fixes the tab indices 0 to 3 used by every CurButtonIndex switch,
    /// and the array length sets how many tabs InitButtons creates.
    /// </summary>
    private string[] m_ButtonNames = 
        new string[]{
            GUIHelper.ParseStringTable(1050653), //强化  
            GUIHelper.ParseStringTable(1050181), //镶嵌  
            GUIHelper.ParseStringTable(1050711), //宝石合成  
            GUIHelper.ParseStringTable(1050712)}; //洗练
    /// <summary>
    /// The member order mirrors the tab indices: 0 strengthen, 1 inlay, 2 gem synthesis, 3 reforge.
    /// </summary>
    public enum EButtonType
    {
        Strengthen,
        Inlay,
        GemSynthesis,
        Reforg,
    }

    public enum EBagType
    {
        Equip,//装备背包事件
        Gem//宝石背包事件
    }

    /// <summary>
    /// Makes sure the gem bag cells are built only once per opening, even if SetBagSize reports the
    /// gem bag again. DestroyMenuProc resets it.
    /// </summary>
    private bool InitGembag;
    /// <summary>
    /// The latest gem bag array from InitGemBagItems, patched slot by slot in HandleOnAddItemToBag.
    /// While it is null, every gem refresh does nothing.
    /// </summary>
    private UIItem[] m_gemCaches = null;
    /// <summary>
    /// Gem bag slot indexes that this UI has filled, so ClearHasGemSlot can empty exactly those
    /// before a refill.
    /// </summary>
    private List<int> m_hasGemSlot = new List<int>();
    /// <summary>
    /// Set by RefreshVipDemotion whenever it shows a level-loss warning, and cleared at the start
    /// of each ShowStrengthFailTip. While it is set, StrengthenBtnOnClick requires a free bag slot.
    /// </summary>
    private bool checkBagEmpty = false;
    /// <summary>
    /// True when the last protection cost report had a cost above zero. It decides whether the
    /// protect toggle can be used.
    /// </summary>
    private bool canProtect = false;//是否需要保护
    /// <summary>
    /// The next-level item from the last RefreshStrengthenDatas. When it is null,
    /// ShowStrengthFailTip shows no failure warning.
    /// </summary>
    private UIItem m_nextEquip = null;
    /// <summary>
    /// QuickInlay schedules the delayed slot reposition only while this is true, which is on its
    /// first call per opening.
    /// </summary>
    bool firstOpen = true;
    /// <summary>
    /// Lets ResetTag skip its first call. That call comes from InitButtons through ChangeRoots(0),
    /// before InitMenuProc assigns m_lastTag.
    /// </summary>
    bool isFirstInit = true;
    private int BAGWIDTH = 4;
    #endregion

    #region 启动与销毁
    /// <summary>
    /// One highlight transform is shared by all left cells, and SetHighlight moves it between them.
    /// </summary>
    private Transform m_EquipmentHightlight { get { return m_accessor.m_leftEquipmentsController.m_hightLight; } }
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuStrengthen;
        }
    }

    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// The order matters. The accessor is fetched before InitButtons because InitButtons sets
    /// CurButtonIndex to 0, which runs ChangeRoots and CheckRequestInfo against m_accessor. The gem
    /// bag and slot handler are created afterwards; the strengthen page (tab 0) reaches neither of
    /// them.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<StrengthenUIAccessor>();
        }
        
        InitButtons();
        firstOpen = true;
        m_accessor.m_tags.m_receiver = this.gameObject;

        // The equipment bag starts as the open tag, so the first OpenTagMenu call hides it when
        // the gem bag is opened.
        m_lastTag = m_accessor.m_NormalBagTrans;

        InitStrengthenSlider();
        InitStrengthenCostCrystalType();

        m_leftScrollView = m_accessor.m_leftEquipmentsController.m_BagTableEX.transform.parent.GetComponent<UIScrollView>();
        m_GemBag = new GUIStorageHandler();
        m_GemSlotHandler = new StrengthenGemHandler();

        m_GemSlotTransform = m_accessor.m_Inlay_GemsTabelEx.transform;
        m_GemSlotGrid = m_GemSlotTransform.GetComponent<UIGrid>();

        // RegistEvents also sets the help button for the current tab and calls the accessor's
        // OnEnable.
        RegistEvents();

        RegistProtectToggleEvents();
        RefreshStrengthenProtectToggleValue(false);
        showItemMallBtn(false);

        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.Strength);

        // These handler delegates are removed again in DestroyMenuProc, so a reopened menu does
        // not subscribe twice.
        m_GemBag.OnSetScrollViewActive += SetGemBagScrollViewActive;
        m_GemSlotHandler.OnInlayGem += OnInlayReplaceGem;
        m_GemSlotHandler.OnRemoveGem += OnInlayRemoveGem;
    }

    /// <summary>
    /// Every += here has a matching -= in UnRegistEvents. A handler added here without its removal
    /// would stay attached after the menu is destroyed.
    /// </summary>
    public void RegistEvents()
    {
        GUIGlobalEvent.Instance().OnSetBagSize += this.SetBagSize;
        GUIGlobalEvent.Instance().OnInitStrengthenSystemEquipments += this.InitEquipments;
        GUIGlobalEvent.Instance().OnRefreshStrengthenDatas += this.RefreshStrengthenDatas;
        GUIGlobalEvent.Instance().OnSetNullStrengthenMenu += this.SetNullStrengthenMenu;
        GUIGlobalEvent.Instance().OnRefreshReforgDatas += this.RefreshReforgItemInfo;
        GUIGlobalEvent.Instance().OnRefreshInlayPurcherCount += this.RefreshInlayPuncherCount;
        GUIGlobalEvent.Instance().OnRefreshInalyGemslotsViewInfo += this.RefreshInlayGemsInfo;
        GUIGlobalEvent.Instance().OnRefreshAndOpenInlayGemBag += InitGemBagItems;
        GUIGlobalEvent.Instance().OnAddItemToBag += HandleOnAddItemToBag;
        GUIGlobalEvent.Instance().OnSetStrenghthenProtectToggleValue += RefreshStrengthenProtectToggleValue;
        GUIGlobalEvent.Instance().OnRefreshStrenghthenProtectCostValue += RefreshStrenghthenProtectCostCount;
        GUIGlobalEvent.Instance().OnRefreshStrengfinish += RefreshStrengfinish;
        GUIGlobalEvent.Instance().OnGemMosaicTipDelegate += SetRefreshStrengthTip;
        GUIGlobalEvent.Instance().OnFightEvaluationOpenSystem += StrengthenUI_OnFightEvaluationOpenSystem;
        GlobalEvent.Instance().OnUseGoldenHandRes += StrengthenUI_OnUseGoldenHandRes;
        GUIGlobalEvent.Instance().OnRefreshGemCompositeSuccess += SetGemRoot;//宝石合成完成刷新
        SetHelpButton();
        m_accessor.OnEnable();
    }

    /// <summary>
    /// Only the strengthen page (tab 0) re-requests strengthen info for the selected item; the
    /// event arguments are not used.
    /// </summary>
    void StrengthenUI_OnUseGoldenHandRes(bool init, uint remainUseNum, List<GoldenHandResStruct> list)
    {
        //如果是强化页签，则刷新主界面
        if (CurButtonIndex == 0)
        {
            GUIGlobalEventHandler.Instance().RequestEquipmentStrengthenInfo(m_curSelectionItem_left);
        }
    }

    /// <summary>
    /// Goes through the CurButtonIndex setter, so the whole tab-switch sequence runs. Any other
    /// evaluation type leaves the tab unchanged.
    /// </summary>
    void StrengthenUI_OnFightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE type)
    {
        switch (type)
        {
            case E_FIGHTEVALUATION_TYPE.GEM:
                CurButtonIndex = 1;//镶嵌
                break;
            case E_FIGHTEVALUATION_TYPE.REFINED:
                CurButtonIndex = 3;//洗炼
                break;

        }
    }

    /// <summary>
    /// m_curButtonIndex is set straight to -1 rather than through the setter. Because
    /// m_buttonVisitors was just cleared, the next InitButtons then treats tab 0 as a change and
    /// skips the un-highlight step for a stale visitor.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        canProtect = false;
        
        InitGembag = false;
        m_equipmentsList.Clear();
        m_leftEquiptItems.Clear();
        m_ReforgToggles.Clear();
        m_buttonVisitors.Clear();
        m_curSelectionItem_left = null;
        m_curSelectionGem = null;
        m_curButtonIndex = -1;
        isFirstInit = true;

        if (m_GemBag != null)
        {
            m_GemBag.Clear();
        }

        if (m_GemSlotHandler != null)
        {
            m_GemSlotHandler.Clear();
        }

        UnRegistEvents();
        m_hasGemSlot.Clear();
        lastReforgItem = null;
        m_nextEquip = null;
        m_GemBag.OnSetScrollViewActive -= SetGemBagScrollViewActive;
        m_GemSlotHandler.OnInlayGem -= OnInlayReplaceGem;
        m_GemSlotHandler.OnRemoveGem -= OnInlayRemoveGem;
        base.DestroyMenuProc();
    }

    public void UnRegistEvents()
    {
        GUIGlobalEvent.Instance().OnSetBagSize -= this.SetBagSize;
        GUIGlobalEvent.Instance().OnInitStrengthenSystemEquipments -= this.InitEquipments;
        GUIGlobalEvent.Instance().OnRefreshStrengthenDatas -= this.RefreshStrengthenDatas;
        GUIGlobalEvent.Instance().OnSetNullStrengthenMenu -= this.SetNullStrengthenMenu;
        GUIGlobalEvent.Instance().OnRefreshReforgDatas -= this.RefreshReforgItemInfo;
        GUIGlobalEvent.Instance().OnRefreshInlayPurcherCount -= this.RefreshInlayPuncherCount;
        GUIGlobalEvent.Instance().OnRefreshInalyGemslotsViewInfo -= this.RefreshInlayGemsInfo;
        GUIGlobalEvent.Instance().OnRefreshAndOpenInlayGemBag -= InitGemBagItems;
        GUIGlobalEvent.Instance().OnAddItemToBag -= HandleOnAddItemToBag;
        GUIGlobalEvent.Instance().OnSetStrenghthenProtectToggleValue -= RefreshStrengthenProtectToggleValue;
        GUIGlobalEvent.Instance().OnRefreshStrenghthenProtectCostValue -= RefreshStrenghthenProtectCostCount;
        GUIGlobalEvent.Instance().OnRefreshStrengfinish -= RefreshStrengfinish;
        GUIGlobalEvent.Instance().OnGemMosaicTipDelegate -= SetRefreshStrengthTip;
        GUIGlobalEvent.Instance().OnFightEvaluationOpenSystem -= StrengthenUI_OnFightEvaluationOpenSystem;
        GlobalEvent.Instance().OnUseGoldenHandRes -= StrengthenUI_OnUseGoldenHandRes;
        GUIGlobalEvent.Instance().OnRefreshGemCompositeSuccess -= SetGemRoot;//宝石合成完成刷新
    }
    #endregion

    #region 装备区域
    /// <summary>
    /// 当前选中的装备道具
    /// </summary>
    UIItem m_curSelectionItem_left = null;
    /// <summary>
    /// Returns early only when the same non-null item is assigned again, so assigning null twice
    /// still hides the highlight and refreshes. The highlight moves from the old cell to the new
    /// one. A non-null value must be an item currently placed in a left cell, because its cell is
    /// used without a null check. The gem synthesis page (tab 2) does not depend on equipment, so
    /// it skips CheckRequestInfo.
    /// </summary>
    public UIItem CurSelectionItem_Left
    {
        get
        {
            return m_curSelectionItem_left;
        }
        set
        {
            if (m_curSelectionItem_left == value && m_curSelectionItem_left != null)
                return;

            if (m_curSelectionItem_left != null)
            {
                StrengthenEquipmentController.StrengthenEquipmentItem item = GetLeftEquipmentItem(m_curSelectionItem_left.itemMsgRef.itemUID);
                if (item != null)
                {
                    item.SetHighlight(false, m_EquipmentHightlight);
                }
            }
            if (value != null)
            {
                StrengthenEquipmentController.StrengthenEquipmentItem item = GetLeftEquipmentItem(value.itemMsgRef.itemUID);
                item.SetHighlight(true, m_EquipmentHightlight);
            }
            else
            {
                GUIHelper.ShowActive(m_EquipmentHightlight, false);
            }
            m_curSelectionItem_left = value;
            if (CurButtonIndex != 2)
            {
                CheckRequestInfo();
            }
        }
    }

    UIItem m_curSelectionGem = null;

    /// <summary>
    /// Moves the single m_gemBagHight marker under the bag slot at value.Index and resets its local
    /// position and scale so it sits on that slot. OnInlayReplaceGem writes m_curSelectionGem
    /// directly and bypasses this marker logic.
    /// </summary>
    public UIItem CurSelectionGem
    {
        get
        {
            return m_curSelectionGem;
        }
        set
        {
            if (m_curSelectionGem == value && m_curSelectionGem != null)
                return;

            if (m_curSelectionGem != null)
            {
                GUIBagItemSlot slot = m_GemBag.GetSlot(m_curSelectionGem.Index);
                if (slot != null)
                {
                    GUIHelper.ShowActive(m_accessor.m_gemBagHight, false);
                }
            }
            if (value != null)
            {
                GUIBagItemSlot slot = m_GemBag.GetSlot(value.Index);

                if (slot != null)
                {
                    GUIHelper.ShowActive(m_accessor.m_gemBagHight, true);
                    m_accessor.m_gemBagHight.parent = slot.transform;
                    m_accessor.m_gemBagHight.localPosition = Vector3.zero;
                    m_accessor.m_gemBagHight.localScale = Vector3.one;
                }
            }
            m_curSelectionGem = value;
        }
    }

    /// <summary>
    /// 初始化装备栏
    /// </summary>
    /// <param name="items"></param>
    void InitEquipments(UIItem[] items)
    {
        m_equipmentsList.Clear();
        int count = items.Length;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                if (items[i].IsMyClass())
                    m_equipmentsList.Add(items[i]);
            }
        }

        InitLeftEquipments();
    }

    /// <summary>
    /// Returns the first item with a matching UID, or null when none matches.
    /// </summary>
    UIItem GetItem(ulong itemUID)
    {
        return m_equipmentsList.Find(x => x.itemMsgRef.itemUID == itemUID);
    }

    #endregion

    #region StrengthenUIBag

    /// <summary>
    /// -1 means no tab is selected yet. Both InitButtons and DestroyMenuProc rely on this value.
    /// </summary>
    int m_curButtonIndex = -1;
    /// <summary>
    /// The names of these members are the keys in the guide dictionary, and Size bounds the loop in
    /// InitGuideButtons, so the order must match the tab indices.
    /// </summary>
    public enum E_GuideButtons
    {
        Strengthen,
        Inlay,
        GemSynthesis,
        Reforg,
        Size
    }
    /// <summary>
    /// 当前选中的页签
    /// </summary>
    int CurButtonIndex
    {
        get
        {
            return m_curButtonIndex;
        }
        set
        {
            if (m_curButtonIndex != value)
            {
                if (m_curButtonIndex != -1)
                {
                    var item = m_buttonVisitors.Find(x => x.Index == m_curButtonIndex);

                    item.sprites[0].spriteName = "biaoqian3an";
                    item.sprites[0].MakePixelPerfect();
                }
                m_curButtonIndex = value;

                  var item2 = m_buttonVisitors.Find(x => x.Index == m_curButtonIndex);
                  item2.sprites[0].spriteName = "biaoqian3liang";
                  item2.sprites[0].MakePixelPerfect();
                  ChangeRoots(CurButtonIndex);
                CheckRequestInfo();
                CurSelectionItem_Left = GetFirstItem();
            }
        }
    }

    List<UIVisitor> m_buttonVisitors = new List<UIVisitor>();

    /// <summary>
    /// 初始化所有页签
    /// </summary>
    void InitButtons()
    {
        if (m_ButtonNames.Length > 0)
        {
            for (int i = 0; i < m_ButtonNames.Length; i++)
            {
                Transform tran = m_accessor.m_buttonsEX.Add(string.Empty, false);

                var visitor = tran.GetComponent<UIVisitor>();
                visitor.indexStr = "Forging_";
                visitor.Index = i;

                visitor.sprites[0].spriteName = "biaoqian3an";
                visitor.sprites[0].MakePixelPerfect();

                visitor.labels[0].text = m_ButtonNames[i];

                m_buttonVisitors.Add(visitor);

                GUIHelper.RegistButtonEvent(visitor.gameObject, ButtonsClickEvent);
            }

            m_accessor.m_buttonsEX.repositionNow = true;
            CurButtonIndex = 0;
        }
    }

    /// <summary>
    /// 获得Id的页签的显示信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    UIVisitor GetButton(int index)
    {
        return m_buttonVisitors.Find(x => x.Index == index);
    }

    /// <summary>
    /// 页签点击事件回调
    /// </summary>
    /// <param name="ob"></param>
    void ButtonsClickEvent(GameObject ob)
    {
        if (StrengthenManager.Instance().IsStrengthen)
            return;

        UIVisitor visitor = ob.GetComponent<UIVisitor>();

        if (visitor == null)
            return;

        if (visitor.Index == CurButtonIndex)
            return;

        CurButtonIndex = visitor.Index;
    }

    /// <summary>
    /// Hides the mall button first, so only inlay and synthesis show it. Inlay clears the gem
    /// selection. Synthesis hides the equipment tag button and does not change the help button
    /// type.
    /// </summary>
    void ChangeRoots(int index)
    {
        showItemMallBtn(false);
        switch (index)
        {
            case 0:
                HandleStrengthenRootBtnOnClick();
                SetTitle(GUIHelper.ParseStringTable(1050713));//强化
                SetGemTagBtn(false);
                SetEquipTagBtn(true);
                SetHelpButtonMenuType(HelpUI.HelpMenuType.Strength);
                break;
            case 1:
                m_accessor.m_gemScrollView.ResetPosition();
                HandleInlayRootBtnOnClick();
                SetTitle(GUIHelper.ParseStringTable(1050714));//镶嵌
                SetGemTagBtn(true);
                SetEquipTagBtn(true);
                SetHelpButtonMenuType(HelpUI.HelpMenuType.Inlay);
                CurSelectionGem = null;
                showItemMallBtn(true);
                break;
            case 3:
                HandleRefrogRootBtnOnClick();
                SetTitle(GUIHelper.ParseStringTable(1050715));//洗练
                SetGemTagBtn(false);
                SetEquipTagBtn(true);
                SetHelpButtonMenuType(HelpUI.HelpMenuType.Force);
                break;
            case 2:
                m_accessor.m_gemScrollView.ResetPosition();
                HandleGemSynthesisRootBtnOnClick();
                SetTitle(GUIHelper.ParseStringTable(1050711));//宝石合成
                SetGemTagBtn(true);
                SetEquipTagBtn(false);
                showItemMallBtn(true);
                break;
        }
    }

    /// <summary>
    /// Has no case for tab 2 or -1, so in those cases the help type stays as it was.
    /// </summary>
    void SetHelpButton()
    {
        switch (CurButtonIndex)
        {
            case 0:
                SetHelpButtonMenuType(HelpUI.HelpMenuType.Strength);
                break;
            case 1:
                SetHelpButtonMenuType(HelpUI.HelpMenuType.Inlay);
                break;
            case 3:
                SetHelpButtonMenuType(HelpUI.HelpMenuType.Force);
                break;
        }
    }

    void SetHelpButtonMenuType(HelpUI.HelpMenuType type)
    {
        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(type);
    }

    void SetTitle(string name)
    {
        m_accessor.m_title.text = name;
    }

    /// <summary>
    /// Strengthen and reforge pass false, which switches the bag back to the equipment tag, because
    /// those pages have no gem tag.
    /// </summary>
    void SetGemTagBtn(bool active)
    {
        if (!active)//强化、洗练
        {
            ResetTag();
        }

        GUIHelper.SetButtonActive(active, m_accessor.m_GemTagVisitor.buttons[0]);
    }

    /// <summary>
    /// Skips only the very first call per opening; every later call forces tag 0 and opens the
    /// equipment bag.
    /// </summary>
    void ResetTag()
    {
        if (isFirstInit)
        {
            isFirstInit = false;
            return;
        }
        m_accessor.m_tags.CurTag = 0;
        StrengthenBagTagOnTagClick();
    }
    void SetEquipTagBtn(bool active)
    {
        GUIHelper.SetButtonActive(active, m_accessor.m_EquiptagVisitor.buttons[0]);
    }

    /// <summary>
    /// First marks each cell operable or not for the current tab, then refreshes that page.
    /// Strengthen sends the request even with no selection. Inlay refreshes its info panel, asks
    /// for the purchase count, refilters the gem bag and updates the arrows. Reforge requests data
    /// only when an item is selected, but always refreshes the VIP hint. Synthesis asks for the
    /// purchase count while the gem bag has zero slots, and otherwise redisplays all gems.
    /// </summary>
    void CheckRequestInfo()
    {
        CheckEquipBag();

        switch (CurButtonIndex)
        {
            case 0:
                if (CurSelectionItem_Left == null)
                {
                    RefreshStrengthenCurInfo(null);
                    RefreshStrengthenNextInfo(null);
                    ActiveStrengthenLimit(false);
                    GUIGlobalEventHandler.Instance().RequestEquipmentStrengthenInfo(CurSelectionItem_Left);
                }
                else
                {
                    GUIGlobalEventHandler.Instance().RequestEquipmentStrengthenInfo(CurSelectionItem_Left);
                    ActiveStrengthenLimit(true);
                }
                break;
            case 1:
                if (CurSelectionItem_Left == null)
                {
                    m_accessor.m_Inlay_Info.RefreshInfos(null, false);
                    GUIHelper.ShowActive(m_accessor.m_InlayNullItem, true);
                }
                else
                {
                    m_accessor.m_Inlay_Info.RefreshInfos(CurSelectionItem_Left, false);
                    GUIHelper.ShowActive(m_accessor.m_InlayNullItem, false);
                }
                GUIGlobalEventHandler.Instance().RequestInlayPurcherCount();
                SetFitGemsInSlots();
                CheckInlayHasOtherEquipment();
                break;
            case 3:
                if (CurSelectionItem_Left == null)
                {
                    ActiveReforgLimit(false);
                    RefreshReforgCurInfo(null);
                }
                else
                {
                    ActiveReforgLimit(true);
                    RefreshReforgCurInfo(CurSelectionItem_Left);
                    GUIGlobalEventHandler.Instance().RequestReforgDatas(CurSelectionItem_Left);
                }
                RefreshReforgVipHint();
                break;
            case 2:
                if (m_GemBag.MaxSlotCount == 0)
                {
                    GUIGlobalEventHandler.Instance().RequestInlayPurcherCount();
                }
                else
                {
                    HandleRefreshAllGems();
                }
                break;
        }
    }

    /// <summary>
    /// Shows every cached gem at its own bag index without filtering, switches the bag to the gem
    /// tag (tag 1), and previews the first non-null cached gem without playing effects.
    /// </summary>
    void HandleRefreshAllGems()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("RefreshAllGems");
        }
        RefreshAllGems();
        m_accessor.m_tags.CurTag = 1;
        StrengthenGemTagOnTagClick();

        UIItem firstItem = GetGemFirstItem();
        SetGemRoot(firstItem, false);
    }

    IEnumerator delaySetFirstGem()
    {
        yield return new WaitForEndOfFrame();


    }
    void RefreshReforgCurInfo(UIItem item)
    {
        m_accessor.m_Reforg_Info.RefreshInfoAndNotShowSkillInfo(item);
    }

    /// <summary>
    /// A null visitor is ignored.
    /// </summary>
    void ActiveBtn(bool _active, UIVisitor visitor)
    {
        if (visitor != null)
            GUIHelper.SetButtonActive(_active, visitor.buttons[0]);
    }
    /// <summary>
    /// The strengthen "no item" placeholder is shown only while the page is inactive.
    /// </summary>
    void ActiveStrengthenLimit(bool active)
    {
        GUIHelper.ShowActive(m_accessor.m_StrengthenNullItem, !active);
    }
    /// <summary>
    /// Shows either the reforge item root and button, or the "no item" placeholder.
    /// </summary>
    void ActiveReforgLimit(bool active)
    {
        GUIHelper.ShowActive(m_accessor.m_ReforgItemRoot, active);
        GUIHelper.ShowActive(m_accessor.m_ReforgNullItem, !active);
        GUIHelper.ShowActive(m_accessor.m_ReforgBtnVisitor.mTrans, active);
    }
    Transform m_curShowTransform;
    /// <summary>
    /// Only one page root is visible at a time. Assigning hides the previous root, then shows the
    /// new one.
    /// </summary>
    Transform CurShowTransform
    {
        get
        {
            return m_curShowTransform;
        }
        set
        {
            if (m_curShowTransform != null)
            {
                GUIHelper.HideTransform(m_curShowTransform);
            }
            m_curShowTransform = value;

            GUIHelper.ShowTransform(m_curShowTransform);
        }
    }

    /// <summary>
    /// Skips the assignment when the root is already current, so it is not hidden and shown again.
    /// </summary>
    void HandleStrengthenRootBtnOnClick()
    {
        if (CurShowTransform != m_accessor.m_StrengthenRoot)
        {
            CurShowTransform = m_accessor.m_StrengthenRoot;
        }
    }

    void HandleInlayRootBtnOnClick()
    {
        if (CurShowTransform != m_accessor.m_InlayRoot)
        {
            CurShowTransform = m_accessor.m_InlayRoot;
        }
    }

    void HandleRefrogRootBtnOnClick()
    {
        if (CurShowTransform != m_accessor.m_ReforgingRoot)
        {
            CurShowTransform = m_accessor.m_ReforgingRoot;
        }
    }
    void HandleGemSynthesisRootBtnOnClick()
    {
        if (CurShowTransform != m_accessor.m_GemSynthesis)
        {
            CurShowTransform = m_accessor.m_GemSynthesis;
        }
    }
    #endregion

    /// <summary>
    /// Creates _maxCount + 8 cells with indexes counted from 0; _column is not used. For example,
    /// _maxCount 40 gives cells 0 to 47. A cell that fails to be created is logged and left out of
    /// m_leftEquiptItems.
    /// </summary>
    void SetNormalBagSize(int _column, int _maxCount)
    {
        int i = 0;

        while (i < _maxCount + 8)
        {
            StrengthenEquipmentController.StrengthenEquipmentItem item = m_accessor.m_leftEquipmentsController.AddEquipCell(i++, LeftEquipmentItemOnClick);
            if (item != null)
            {
                item.SetHighlight(false, m_EquipmentHightlight);
                m_leftEquiptItems.Add(item);
            }
            else
            {
                Logger.LogError("InitLeftEquipments error");
            }
        }
    }

    /// <summary>
    /// 刷新所有装备栏的数据
    /// </summary>
    void InitLeftEquipments()
    {
        if (m_leftEquiptItems.Count > 0)
        {
            foreach (StrengthenEquipmentController.StrengthenEquipmentItem item in m_leftEquiptItems)
            {
                item.ClearItem();
            }
        }

        if (m_equipmentsList.Count > 0)
        {
            for (int i = 0; i < m_equipmentsList.Count; i++)
            {
                m_leftEquiptItems[i].AddItemToCell(m_equipmentsList[i], m_accessor.m_showRoot);
                m_leftEquiptItems[i].RefreshStrengthenLv(m_equipmentsList[i].Level);
            }
            CurSelectionItem_Left = GetFirstItem();
        }
        else
        {
            CurSelectionItem_Left = null;
        }
    }

    /// <summary>
    /// Finds a cell by the UID of the item it holds; returns null when none matches.
    /// </summary>
    StrengthenEquipmentController.StrengthenEquipmentItem GetLeftEquipmentItem(ulong itemUID)
    {
        return m_leftEquiptItems.Find(x => x.itemUID == itemUID);
    }
    /// <summary>
    /// Finds a cell by its visitor Index, which is its position in the left list.
    /// </summary>
    StrengthenEquipmentController.StrengthenEquipmentItem GetLeftEquipmentItem(int index)
    {
        return m_leftEquiptItems.Find(x => x.visitor.Index == index);
    }
    /// <summary>
    /// 左侧装备栏点击回调
    /// </summary>
    /// <param name="go"></param>
    void LeftEquipmentItemOnClick(GameObject go)
    {
        if (StrengthenManager.Instance().IsStrengthen)
            return;

        int index = 0;
        if (int.TryParse(go.name, out index))
        {
            StrengthenEquipmentController.StrengthenEquipmentItem item = GetLeftEquipmentItem(index);
            if (item.itemUID != 0)
                CurSelectionItem_Left = GetItem(item.itemUID);
        }
    }

    /// <summary>
    /// 装备栏页签点击回调
    /// </summary>
    void StrengthenBagTagOnTagClick()
    {
        OpenTagMenu(m_accessor.m_NormalBagTrans);
        m_accessor.m_outline.scrollView = m_accessor.m_equipScrollView;
    }
    /// <summary>
    /// 宝石栏页签点击回调
    /// </summary>
    void StrengthenGemTagOnTagClick()
    {
        OpenTagMenu(m_accessor.m_GemBagTrans);
        m_accessor.m_outline.scrollView = m_accessor.m_gemScrollView;
    }

    Transform m_lastTag = null;
    /// <summary>
    /// Does nothing when the requested tag is already open; otherwise it hides the last tag and
    /// shows the new one.
    /// </summary>
    void OpenTagMenu(Transform _openTag)
    {
        if (m_lastTag == _openTag)
            return;

        GUIHelper.HideTransform(m_lastTag);
        GUIHelper.ShowTransform(_openTag);

        m_lastTag = _openTag;
    }

    /// <summary>
    /// The equipment bag builds cells on every call. The gem bag builds cells only once per
    /// opening, guarded by InitGembag, then asks for the gem bag contents.
    /// </summary>
    void SetBagSize(BagUI.E_Tag bagType, int _column, int _maxCount)
    {
        if (bagType == BagUI.E_Tag.Normal)
        {
            SetNormalBagSize(_column, _maxCount);
        }
        else if (bagType == BagUI.E_Tag.Gem)
        {
            if (!InitGembag)
            {
                InitGembag = true;
                GUIStorageHandler bag = m_GemBag;
                if (bag != null)
                {
                    SetGemBagSize(bag, _column, _maxCount);
                    InitBagCells(bag);
                }
            }
        }
    }

    #region 宝石背包 & 镶嵌 & 合成

    /// <summary>
    /// The value passed as _row becomes the grid's maxPerLine. A negative value is logged and
    /// rejected.
    /// </summary>
    void SetGemBagSize(GUIStorageHandler _Bag, int _row, int _maxCount)
    {
        if (_row < 0)
        {
            Logger.LogError("Bag Size.x < 0!");
            return;
        }

        m_accessor.m_leftEquipmentsController.m_GemBagTableEX.transform.GetComponent<UIGrid>().maxPerLine = _row;

        _Bag.Set(_row, _maxCount);
    }

    /// <summary>
    /// 初始化宝石栏
    /// </summary>
    /// <param name="_Bag"></param>
    void InitBagCells(GUIStorageHandler _Bag)
    {
        int index = 0;

        while (index < _Bag.MaxSlotCount)
        {
            AddBagItemSlot(index++);
        }
        GUIGlobalEventHandler.Instance().RequestInlayGemBagInfo();
    }

    /// <summary>
    /// Caches the array. Inlay shows only the gems that fit, synthesis shows all of them, and on
    /// other tabs the array is only cached.
    /// </summary>
    void InitGemBagItems(UIItem[] items)
    {
        m_gemCaches = items;
        if (CurButtonIndex == 1)
        {
            SetFitGemsInSlots();
        }
        else if (CurButtonIndex == 2)
        {
            HandleRefreshAllGems();
        }
    }
    /// <summary>
    /// 通过这个方法来实时刷新符合匹配的宝石
    /// </summary>
    /// <param name="index"></param>
    /// <param name="type"></param>
    /// <param name="_item"></param>
    void HandleOnAddItemToBag(int index, BagType type, UIItem _item)
    {
        if (type == BagType.Bag_Ruby && m_gemCaches != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("index : " + index + "  maxCount : " + m_gemCaches.Length);
            }
            m_gemCaches[index] = _item;
            if (CurButtonIndex == 1)
            {
                SetFitGemsInSlots();
            }
            else if (CurButtonIndex == 2)
            {
                AddItemToGemBag(index, _item);
                AddHasGemSlot(index);
            }
        }
    }

    /// <summary>
    /// Packs the fitting gems at the front of the bag and skips nulls and gems that do not fit. For
    /// example, a cache of [A fits, null, B does not fit, C fits] puts A in slot 0 and C in slot 1.
    /// The old contents are cleared first.
    /// </summary>
    void SetFitGemsInSlots()
    {
        if (m_gemCaches != null)
        {
            ClearHasGemSlot();
            int fitIndex = 0;
            for (int i = 0, imax = m_gemCaches.Length; i < imax; i++)
            {
                if (m_gemCaches[i] == null || m_gemCaches[i] != null && HandleCheckLcokShow(m_gemCaches[i]))
                {
                    continue;
                }
                AddItemToGemBag(fitIndex, m_gemCaches[i]);
                AddHasGemSlot(fitIndex++);
            }
        }
    }

    /// <summary>
    /// Records a slot index at most once.
    /// </summary>
    void AddHasGemSlot(int index)
    {
        if (!m_hasGemSlot.Contains(index))
        {
            m_hasGemSlot.Add(index);
        }
    }

    /// <summary>
    /// Empties every recorded slot, then forgets the records.
    /// </summary>
    void ClearHasGemSlot()
    {
        if (m_hasGemSlot.Count > 0)
        {
            for (int i = 0, imax = m_hasGemSlot.Count; i < imax; i++)
            {
                AddItemToGemBag(m_hasGemSlot[i], null);
            }
            m_hasGemSlot.Clear();
        }
    }

    /// <summary>
    /// An index with no bag slot, for example before the cells are built, is ignored.
    /// </summary>
    void AddItemToGemBag(int index, UIItem item)
    {
        if (m_GemBag.Contains(index))
        {
            GUIBagItemSlot bagSlot = m_GemBag.GetSlot(index);
            bagSlot.m_item = item;
        }
    }

    /// <summary>
    /// The slot's name is its id, and a click on it routes to ItemClickEvent.
    /// </summary>
    void AddBagItemSlot(int _slotID)
    {
        //挂点
        Transform slot = m_accessor.m_leftEquipmentsController.m_GemBagTableEX.Add(string.Empty, true);
        slot.name = _slotID.ToString();

        GUIBagItemSlot bagSlot = slot.GetComponent<GUIBagItemSlot>();
        bagSlot.OnClickItem = ItemClickEvent;

        m_GemBag.AddItemSlot(_slotID, bagSlot);
    }

    /// <summary>
    /// 道具点击回调
    /// </summary>
    /// <param name="item"></param>
    void ItemClickEvent(UIItem item)
    {
        if (CurButtonIndex == 1 && CurSelectionItem_Left != null)
        {
            uint[] gemTypes = GUIHelper.GetGemTypeList(CurSelectionItem_Left);
            int slot = 0;
            int crystalCount = BagManager.Instance().getItemTotalNum(133u);

            for (int i = 0, imax = gemTypes.Length; i < imax; i++)
            {
                if (gemTypes[i] == item.Cfg.sub_type)
                {
                    if (!CurSelectionItem_Left.GemSlots[i].UnLock)
                    {
                        slot = i;
                        if (crystalCount > 0)
                        {
                            UnlockGemSlot(slot, false);
                        }
                        else
                        {
                            AutoBuyManager.Instance().autoBuyOne(1004016, 1, 133, delegate
                            {
                                UnlockGemSlot(slot, true);
                            });
                        }
                    }
                    else
                    {
                        if (CurSelectionItem_Left != null && !CurSelectionItem_Left.IsBind && !TSingleton<GuideHandler>.Instance().InGuide && !MSGBoxUI.IsIgnore(E_CLI_STREN_MSG.WILL_BIND_BY_INLAY.ToString()))
                        {
                            Helper.ShowOpMsgWithOkAndCancelIgnore(1004024, delegate
                            {
                                OnInlayReplaceGem(i, item);
                            }, null, E_CLI_STREN_MSG.WILL_BIND_BY_INLAY.ToString());
                        }
                        else
                        {
                            OnInlayReplaceGem(i, item);
                        }
                    }
                    break;
                }
            }
        }
        else if (CurButtonIndex == 2 && item != null)
        {
            SetGemRoot(item, false);
        }
    }

    /// <summary>
    /// The gem bag handler toggles scrolling of the gem scroll view through this callback.
    /// </summary>
    void SetGemBagScrollViewActive(bool _active)
    {
        m_accessor.m_gemScrollView.enabled = _active;
    }
    #endregion

    #region 刷新强化/镶嵌/合成/洗练操作

    /// <summary>
    /// Cells whose UID is not in m_equipmentsList keep their previous operable flag.
    /// </summary>
    void CheckEquipBag()
    {
        if (m_leftEquiptItems != null && m_leftEquiptItems.Count > 0)
        {
            foreach (StrengthenEquipmentController.StrengthenEquipmentItem item in m_leftEquiptItems)
            {
                UIItem itemData = GetItem(item.itemUID);
                if (itemData != null)
                {
                    item.SetCanOperation(CheckEquipment(itemData));
                }
            }
        }
    }

    /// <summary>
    /// Strengthen accepts weapons and equipment, inlay accepts items with at least one gem slot,
    /// and reforge accepts everything. Synthesis and -1 return false, so GetFirstItem gives null
    /// and the setter clears the left selection on tab 2.
    /// </summary>
    bool CheckEquipment(UIItem item)
    {
        switch (CurButtonIndex)
        {
            case 0:// 强化
                if (item.Cfg.type == (uint)ItemTable.eType.WEAPON)
                {
                    return true;
                }
                else if (item.Cfg.type == (uint)ItemTable.eType.EQUIP)
                {
                    return true;
                }
                break;
            case 1:// 镶嵌
                if (item.GemSlots != null && item.GemSlots.Length > 0)
                {
                    return true;
                }
                break;
            case 3:// 洗练
                return true;
        }
        return false;
    }

    bool HandleCheckLcokShow(UIItem item)
    {
        return CheckGemNotFit(item);
    }

    bool HandleCheckCanOperation(UIItem item)
    {
        return !CheckGemNotFit(item);
    }

    /// <summary>
    /// Returns true (does not fit) for a non-gem item, when nothing is selected, or when the
    /// selection has no slots or no matching type. For example, with slot types [1, 3] a gem of
    /// sub_type 3 fits.
    /// </summary>
    bool CheckGemNotFit(UIItem item)
    {
        //先判属不属于宝石
        if (item.Cfg.type != (uint)ItemTable.eType.INLAY)
        {
            return true;
        }

        if (CurSelectionItem_Left == null)
        {
            return true;
        }

        if (CurSelectionItem_Left.GemSlots == null)
        {
            return true;
        }

        bool gemNotFit = true;

        if (CurSelectionItem_Left.GemSlots.Length > 0)
        {
            uint[] subTypes = GUIHelper.GetGemTypeList(CurSelectionItem_Left);
            for (int i = 0; i < subTypes.Length; i++)
            {
                if (item.Cfg.sub_type == subTypes[i])
                {
                    gemNotFit = false;
                }
            }
        }
        return gemNotFit;
    }
    

    /// <summary>
    /// Returns the first listed item that is operable on the current tab, or null.
    /// </summary>
    UIItem GetFirstItem()
    {
        UIItem item = null;
        if (m_equipmentsList.Count > 0)
        {
            foreach (UIItem uiItem in m_equipmentsList)
            {
                if (CheckEquipment(uiItem))
                {
                    item = uiItem;
                    break;
                }
            }
        }
        return item;
    }

    void RefreshStrengfinish()
    {
        StartCoroutine(finishAnim());
    }

    /// <summary>
    /// Shows the three finish sprites with the selected item's icon, and sets the icon and arrow to
    /// half alpha immediately (NGUI TweenAlpha.Begin with duration 0). After 0.05 s it plays the
    /// flash, restarts both transform tweens and fades them out. After a further 0.2 s it hides the
    /// sprites and clears the icon attachments.
    /// </summary>
    IEnumerator finishAnim()
    {
        UIVisitor visitor = m_accessor.m_strengFinishgo.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            visitor.sprites[0].enabled = true;
            visitor.sprites[1].enabled = true;
            visitor.sprites[2].enabled = true;

            if (CurSelectionItem_Left != null)
            {
                GUIHelper.FormatEquipView(visitor.sprites[0], CurSelectionItem_Left.Cfg, visitor.sprites[1], true);
            }
        }
        TweenAlpha.Begin(m_accessor.m_icongo, 0, 0.5f);
        TweenAlpha.Begin(m_accessor.m_arrowgo, 0, 0.5f);
        yield return new WaitForSeconds(0.05f);
        GUIHelper.PlayVFXByName("ui_flash_13", m_accessor.m_endpos, new Vector3(200, 200, 200), Vector3.zero, 2f);
        TweenTransform tween = m_accessor.m_arrowgo.GetComponent<TweenTransform>();
        if (tween)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
            TweenAlpha.Begin(m_accessor.m_arrowgo, 0.18f, 0);
        }
        tween = m_accessor.m_icongo.GetComponent<TweenTransform>();
        if (tween)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
            TweenAlpha.Begin(m_accessor.m_icongo, 0.2f, 0);
        }
        yield return new WaitForSeconds(0.2f);
        if (visitor != null)
        {
            visitor.sprites[0].enabled = false;
            visitor.sprites[1].enabled = false;
            visitor.sprites[2].enabled = false;

            GUIHelper.ClearIconAttachs(visitor.sprites[0].transform);
        }
    }
    /// <summary>
    /// 刷新强化请求所需数据
    /// </summary>
    /// <param name="nextLevelItem ">下一级强化的道具信息</param>
    /// <param name="soulCost">需要的精魂(铸造符)数量</param>
    /// <param name="blessCost">需要的祝福(铸造石)数量</param>
    /// <param name="ownSoulCount">拥有精魂(铸造符)数量</param>
    /// <param name="ownBlessCount">拥有祝福(铸造石)数量</param>
    /// <param name="init_prob">初始强化概率</param>
    /// <param name="prob_limit">强化概率上限</param>
    void RefreshStrengthenDatas(UIItem nextLevelItem, int soulCost, int blessCost, int ownSoulCount, int ownBlessCount, float init_prob, float prob_limit, int coinbaseCost, int level_down_protected_crystal_cost, int coinArg, int crystalArg)
    {
        m_coinBaseCost = coinbaseCost;
        m_coinArg = coinArg;
        m_crystalArg = crystalArg;

        UIItem lastnextLevelUiItem = m_nextEquip;
        m_nextEquip = nextLevelItem;

        RefreshStrengthenInfo(nextLevelItem);

        SetStrengthenSlider(prob_limit, init_prob);

        string blessLabel = (blessCost > ownBlessCount ? "[FF0000]" : "[FFECB4]") + ownBlessCount.ToString() + "/" + blessCost.ToString() + "[-]";
        m_accessor.m_Strengthen_material_costLabel.text = blessLabel;

        string soulLabel = (soulCost > ownSoulCount ? "[FF0000]" : "[FFECB4]") + ownSoulCount.ToString() + "/" + soulCost.ToString() + "[-]";
        m_accessor.m_Strengthen_soul_costLabel.text = soulLabel;
        //纯粹是为了刷新当前显示栏
        RefreshStrengthenCurInfo(CurSelectionItem_Left);

        StrengthenEquipmentController.StrengthenEquipmentItem leftItem = GetLeftEquipmentItem(CurSelectionItem_Left.itemMsgRef.itemUID);
        if (leftItem != null)
        {
            leftItem.RefreshStrengthenLv(CurSelectionItem_Left.Level);
            CheckStrengthLevel(lastnextLevelUiItem);
        }
    }

    void CheckStrengthLevel(UIItem item)
    {
        if (item == null)
        {
            return;
        }

        if (!item.IsBind)
        {
            return;
        }

        bool needToShow = true;

        int showEquipCount = 0;
        for (int i = 0; i < BagManager.Instance().equipCells.Length; i++)
        {
            if (BagManager.Instance().equipCells[i] != null && BagManager.Instance().equipCells[i].EquipSlot < EquipSlot.ES_RING_R)
            {
                if (BagManager.Instance().equipCells[i].Evaluation != item.Evaluation)
                {
                    needToShow = false;
                }
                showEquipCount++;
            }
        }
    }

    void RefreshStrengthenCurInfo(UIItem item)
    {
        m_accessor.m_str_curInfo.RefreshInfos(CurSelectionItem_Left,false);
    }

    /// <summary>
    /// Hides the item panel, the strengthen button and the last-strengthen marker, and moves the
    /// current-info panel back to its single-panel position.
    /// </summary>
    void SetNullStrengthenMenu()
    {
        m_accessor.m_str_curInfo.transform.localPosition = new Vector3(56, 78, 0);
        GUIHelper.ShowActive(m_accessor.m_StrengthenHasItem, false);
        GUIHelper.ShowActive(m_accessor.m_StrengthenBtn.mTrans, false);
        GUIHelper.ShowActive(m_accessor.m_lastStrengthen, false);
    }

    /// <summary>
    /// With no next-level item, the strengthen button and material panel are hidden and
    /// m_lastStrengthen is shown. Otherwise the layout is chosen by quality and the next-level info
    /// is filled in.
    /// </summary>
    void RefreshStrengthenInfo(UIItem nextLevelItem)
    {
        GUIHelper.ShowActive(m_accessor.m_StrengthenNullItem, false);
        if (nextLevelItem == null)
        {
            m_accessor.m_str_curInfo.transform.localPosition = new Vector3(56, 78, 0);
            GUIHelper.ShowActive(m_accessor.m_StrengthenHasItem, false);
            GUIHelper.ShowActive(m_accessor.m_StrengthenBtn.mTrans, false);
            GUIHelper.ShowActive(m_accessor.m_lastStrengthen, true);
            GUIHelper.ShowActive(m_accessor.m_updateToOrange, false);
        }
        else
        {
            JudgeEquipIsPurple(nextLevelItem);

            GUIHelper.ShowActive(m_accessor.m_StrengthenHasItem, true);
            GUIHelper.ShowActive(m_accessor.m_StrengthenBtn.mTrans, true);
            GUIHelper.ShowActive(m_accessor.m_lastStrengthen, false);

            RefreshStrengthenNextInfo(nextLevelItem);
        }
    }

    void RefreshStrengthenNextInfo(UIItem nextLevelItem)
    {
        m_accessor.m_next_EquipmentInfos.RefreshInfos(nextLevelItem,false);
    }

    Transform m_buyLimitBtn = null;

    /// <summary>
    /// Purple items get a shifted layout and the upgrade-to-orange panel. On a first-day login with
    /// level_limit below 30, a newly loaded buy-limit button is shown with a countdown to
    /// Helper.GetRemainSecondsToZero. Any previous instance is destroyed first, so at most one
    /// exists. Otherwise the orange icon is shown; items of other qualities restore the default
    /// layout.
    /// </summary>
    void JudgeEquipIsPurple(UIItem item)
    {
        if (item == null || item.Cfg == null)
        {
            return;
        }

        if (item.Cfg.quality == (int)ItemTable.eColor.PURPLE)
        {
            m_accessor.m_str_curInfo.transform.localPosition = new Vector3(-100, 108, 0);
            m_accessor.m_next_EquipmentInfos.transform.localPosition = new Vector3(75, 120, 0);
            m_accessor.m_Strength_MiddleRoot.localPosition = new Vector3(-10, 50, 0);
            GUIHelper.ShowActive(m_accessor.m_updateToOrange, true);
            if (BuyLimitManager.Instance().IsFirstDayLogIn && item.Cfg.level_limit < 30)
            {
                GUIHelper.ShowActive(m_accessor.m_buyLimitBtnRoot, true);
                GUIHelper.ShowActive(m_accessor.m_OrangeIconRoot.transform, false);
                if (m_buyLimitBtn != null)
                {
                    Destroy(m_buyLimitBtn.gameObject);
                    m_buyLimitBtn = null;
                }
                Transform BuyLimitBtn = GUIHelper.LoadGUIPrefab("GUIPrefabs/BuyLimitBtn").transform;
                if (BuyLimitBtn == null)
                {
                    GUIHelper.ShowActive(m_accessor.m_buyLimitBtnRoot, false);
                    GUIHelper.ShowActive(m_accessor.m_OrangeIconRoot.transform, true);
                    GUIHelper.FormatEquipView(m_accessor.m_OrangeIconRoot.sprites[0], item, null);
                    return;
                }
                m_buyLimitBtn = BuyLimitBtn;
                BuyLimitBtn.parent = m_accessor.m_buyLimitBtnRoot;
                BuyLimitBtn.GetComponent<UIPanel>().depth = 3;
                BuyLimitBtn.localPosition = Vector3.zero;
                BuyLimitBtn.localScale = Vector3.one;
                UILabel countDownLabel = BuyLimitBtn.GetComponentInChildren<UILabel>();
                if (countDownLabel != null)
                {
                    TimeCoolDown tcd = TimeCoolDown.Begin(countDownLabel, Helper.GetRemainSecondsToZero());
                    tcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                }
                UIEventListener.Get(BuyLimitBtn.gameObject).onClick = BuyLimitBtnOnClick;
                Animator aniamtor = BuyLimitBtn.GetComponentInChildren<Animator>();
                if (aniamtor != null)
                {
                    aniamtor.enabled = false;
                }
            }
            else
            {
                GUIHelper.ShowActive(m_accessor.m_buyLimitBtnRoot, false);
                GUIHelper.ShowActive(m_accessor.m_OrangeIconRoot.transform, true);
                GUIHelper.FormatEquipView(m_accessor.m_OrangeIconRoot.sprites[0], item, null);
            }
        }
        else
        {
            m_accessor.m_str_curInfo.transform.localPosition = new Vector3(-48, 108, 0);
            m_accessor.m_next_EquipmentInfos.transform.localPosition = new Vector3(147, 120, 0);
            m_accessor.m_Strength_MiddleRoot.localPosition = new Vector3(50, 50, 0);
            GUIHelper.ShowActive(m_accessor.m_updateToOrange, false);

        }
    }

    /// <summary>
    /// Cost inputs from the latest RefreshStrengthenDatas, read each time the probability label
    /// refreshes.
    /// </summary>
    private int m_coinBaseCost;
    private int m_coinArg;
    private int m_crystalArg;
    /// <summary>
    /// 初始化强化Slider
    /// </summary>
    void InitStrengthenSlider()
    {
        // Every slider change re-renders the probability, cost and protect state.
        EventDelegate.Add(m_accessor.m_Strengthen_Probability_Slider.onChange, RefreshStrengthenProbabilityLabel);
    }

    /// <summary>
    /// A parValue of 2, or a missing config, picks the first thumb and crystal sprites; any other
    /// value picks the second.
    /// </summary>
    private void InitStrengthenCostCrystalType()
    {
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.STRENGTHEN_COST_CRYSTAL_TYPE);
        bool is1 = cfg != null ? cfg.parValue == 2 : true;
        m_accessor.m_stren_sliderThum.spriteName = is1 ? "qianghuatuodong_1" : "qianghuatuodong_2";
        m_accessor.m_stren_sliderThum.MakePixelPerfect();
        m_accessor.m_stren_costCrystal.spriteName = is1 ? "honglanbaoshi_68" : "lanseshuijing_68";
    }

    /// <summary>
    /// Minimum and maximum probability as fractions, i.e. the percentages times 0.01.
    /// </summary>
    float curMinValue = 0f;
    float curMaxValue = 0f;

    //0.01的倍数
    float numbersOfStep = 0f;

    /// <summary>
    /// 设置最大百分比和初始百分比
    /// </summary>
    /// <param name="_maxValue">最大百分比的整数</param>
    /// <param name="_minValue">初始百分比的整数</param>
    void SetStrengthenSlider(float _maxValue, float _minValue)
    {
        numbersOfStep = (_maxValue - _minValue);

        m_accessor.m_Strengthen_Probability_Slider.thumb.GetComponent<BoxCollider>().enabled = !(numbersOfStep == 0);
        m_accessor.m_Strengthen_maxBtn.isEnabled = !(numbersOfStep == 0);
        _maxValue *= 0.01f;
        _minValue  *= 0.01f;
        if (numbersOfStep == 0)
        {
            m_accessor.m_Strengthen_Probability_Slider.m_maxValue = 0f;
            m_accessor.m_Strengthen_Probability_Slider.m_minValue = 0f;
            m_accessor.m_Strengthen_Probability_Slider.value = 0f;

        }
        else
        {
            m_accessor.m_Strengthen_Probability_Slider.m_maxValue = 1f;
            m_accessor.m_Strengthen_Probability_Slider.m_minValue = 0f;
            m_accessor.m_Strengthen_Probability_Slider.value = 0f;
        }

        ShowStrengthFailTip(!GetStrengthenProtect());
        
        curMinValue = _minValue;
        curMaxValue = _maxValue;
        RefreshStrengthenProbabilityLabel();
    }
  
    /// <summary>
    /// 强化失败时是否会降低等级警告提示
    /// </summary>
    /// <param name="show"></param>
    void ShowStrengthFailTip(bool show)
    {
        checkBagEmpty = false;
        if (show && m_accessor.m_Strengthen_Probability_Slider.value < 1f && m_nextEquip != null)
        {
            if (CurSelectionItem_Left != null)
            {
                EquipLevelupConfig lvUc = EquipConfigManager.Instance().getLevelupConfig((uint)CurSelectionItem_Left.Cfg.quality, CurSelectionItem_Left.Cfg.level_limit, (uint)CurSelectionItem_Left.Level);
                if (lvUc != null)
                {

                    if (lvUc.current_level > lvUc.fail_level)
                    {
                        RefreshVipDemotion(CurSelectionItem_Left);
                    }
                    else
                    {
                        m_accessor.m_lblFailTip.text = string.Empty;
                    }
                }
            }
        }
        else
        {
            m_accessor.m_lblFailTip.text = string.Empty;
        }
    }
    /// <summary>
    ///  刷新降级VIP显示
    /// </summary>
    /// <param name="item"></param>
    void RefreshVipDemotion(UIItem item)
    {
        if (item == null)
        {
            return;
        }
        WorldParConfig cfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.STRENGTHEN_FAILURE_GIVE_ITEM);
        string itemName = string.Empty;
        if (cfg != null)
        {
            ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(cfg.parValue);
            if (itemcfg != null)
            {
                switch (LocalizationRectiflerBase.CurLocaliztionType)
                {
                    case E_LocalizationType.Korean:
                        itemName = itemcfg.name + GUIHelper.ParseStringTable(1050716);
                        break;
                    default:
                        itemName = GUIHelper.ParseStringTable(1050716) + itemcfg.name;
                        break;
                }
            }
        }
        
        int lv = 0;
        bool isVipState = false;
        int curVipLv = (int)VipManager.Instance().VipLevel;
        lv = GetCurFailureLv(item.Level, curVipLv, out isVipState);
        if (lv == 0)
        {
            if (item.Level > 5)
            {
                checkBagEmpty = true;
                if (isVipState)//vip状态
                {
                    int nextVIPlevel = 0;
                    int validVipLv = GetStrengthenVIPValidLv(item.Level, curVipLv, out nextVIPlevel);
                    m_accessor.m_lblFailTip.text = string.Format(GUIHelper.ParseStringTable(1050717), lv, validVipLv, nextVIPlevel) + itemName;
                }
                else
                {
                    EquipLevelupConfig lvUc = EquipConfigManager.Instance().getLevelupConfig((uint)item.Cfg.quality, item.Cfg.level_limit, (uint)item.itemMsgRef.itemLev);
                    lv = (int)lvUc.fail_level;
                    m_accessor.m_lblFailTip.text = string.Format(GUIHelper.ParseStringTable(1050718), lv) + itemName;
                }
            }
            else
            {
                m_accessor.m_lblFailTip.text = string.Empty;
            }
        }
        else
        {
            checkBagEmpty = true;
            m_accessor.m_lblFailTip.text = string.Format(GUIHelper.ParseStringTable(1050719), curVipLv, lv) + itemName;
        }
    }
    
    /// <summary>
    /// 获取有效的Vip等级
    /// </summary>
    /// <param name="curstrengthenLv"></param>
    /// <param name="curVIPLv"></param>
    /// <param name="failureLv"></param>
    /// <returns></returns>
    int GetStrengthenVIPValidLv(int curstrengthenLv, int curVIPLv, out int failureLv)
    {
        int[] vipLvs = VipPlusConfigManager.Instance().GetVipIntDatas(VipPlusConfig.Type.EquipStrengthFailedLevel);
        if (vipLvs == null)
        {
            failureLv = 0;
            return 0;
        }
        for (int i = curVIPLv; i < vipLvs.Length; i++)
        {
            int lv = vipLvs[i];
            if (lv > 0)
            {
                failureLv = lv;
                return i;
            }
        }
        failureLv = 0;
        return 0;
    }
    /// <summary>
    /// 获取当前等级保护已经Vip等级保护
    /// </summary>
    /// <param name="curStrengthenLv"></param>
    /// <param name="vipLv"></param>
    /// <param name="isVipState"></param>
    /// <returns></returns>
    int GetCurFailureLv(int curStrengthenLv, int vipLv, out bool isVipState)
    {
        isVipState = true;
        if (curStrengthenLv == WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.STRENGTHEN_FAILURE_FIRST_PHASE).parValue)//第一期配置
        {
            return VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EquipStrengthFailedLevel, (int)VipManager.Instance().VipLevel);
        }
        else if (curStrengthenLv == WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.STRENGTHEN_FAILURE_SECOND_PHASE).parValue)//第二期配置
        {
            return VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EquipStrengthFailedLevelPlus, (int)VipManager.Instance().VipLevel);
        }
        else
        {
            isVipState = false;
            return 0;
        }
    }

    /// <summary>
    /// 刷新强化几率显示
    /// </summary>
    void RefreshStrengthenProbabilityLabel()
    {
        int curRealProb_int32 = Mathf.RoundToInt(curRealProb * 100);
        int updateProb_int32 = Mathf.RoundToInt(updateProb * 100);

        m_accessor.m_Strengthen_Probability_label.text = curRealProb_int32.ToString() + "%";

        m_accessor.m_Strengthen_ProThum_label.text = updateProb_int32.ToString() + "%";

        RefreshStrengthenCost(m_coinBaseCost, m_crystalArg, m_coinArg);

        float showRate = m_accessor.m_Strengthen_Probability_Slider.value;

        m_accessor.m_strengthen_RealForeForce.fillAmount = showRate;

        if (showRate == 1f && lastProbabilityValue != 1f || showRate != 1f && lastProbabilityValue == 1f)
        {
            lastProbabilityValue = showRate;
            GUIHelper.SetButtonActive(canProtect && showRate < 1f, m_accessor.m_protectVisitor.buttons[0]);
            RefreshStrengthenProtectToggleValue(showRate == 1f ? false : (canProtect ? cacheLastProtectToggle : false));
            ProtectToggleOnChange();
        }
    }

    /// <summary>
    /// Starts at 0, so the first time the slider reaches 1 counts as a crossing.
    /// </summary>
    float lastProbabilityValue = 0;

    /// <summary>
    /// The coin cost is the base cost alone and turns red when gold falls short. The crystal cost
    /// is the added percent points times the crystal argument; for example, 12 points with an
    /// argument of 5 gives 60. It turns red above totalCrystal.
    /// </summary>
    void RefreshStrengthenCost(int _coinPerCost, int _crystalArg, int coinArg)
    {
        int allCoin = _coinPerCost;

        // 添加金币显示的颜色
        m_accessor.m_Strengthen_coin_costLabel.text = allCoin.ToString();

        if (allCoin > MyPlayerInfo.Instance().MyAssetProperty.gold)
        {
            m_accessor.m_Strengthen_coin_costLabel.color = Color.red;
        }
        else
        {
            m_accessor.m_Strengthen_coin_costLabel.color = Color.white;
        }

        int allCrystal = CaculateCrystalCost(_crystalArg);
        m_accessor.m_Strengthen_crystal_costLabel.text = allCrystal.ToString();

        if (allCrystal <= MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            m_accessor.m_Strengthen_crystal_costLabel.color = Color.white;
        }
        else
        {
            m_accessor.m_Strengthen_crystal_costLabel.color = Color.red;
        }
    }

    int CaculateCoinCost(int _perCoin, int coinArg)
    {
        int res = (int)(coinArg * Mathf.Round(updateProb * 100));

        return _perCoin + res;
    }

    int CaculateCrystalCost(int crystalArg)
    {
        return (Mathf.RoundToInt(updateProb * 100)) * crystalArg;
    }

    /// <summary>
    /// With min 0.5, numbersOfStep 30 and slider 0.4, the result is 0.4 * 30 / 100 + 0.5 = 0.62. A
    /// zero range with a zero maximum gives 0, and min and max both 1 give 1.
    /// </summary>
    private float curRealProb
    {
        get
        {
            if (numbersOfStep == 0 && curMaxValue == 0f)
            {
                return 0;
            }
            else if (curMinValue == 1 && curMaxValue == 1)
            {
                return 1;
            }
            return m_accessor.m_Strengthen_Probability_Slider.value * numbersOfStep / 100f + curMinValue;
        }
    }

    /// <summary>
    /// The chance added above the base. With the numbers above it is 0.62 - 0.5 = 0.12; it is 0
    /// whenever the total is 0.
    /// </summary>
    private float updateProb
    {
        get
        {
            if (curRealProb == 0)
                return 0;
            else
                return curRealProb - curMinValue;
        }
    }

    /// <summary>
    /// 强化按钮点击事件
    /// </summary>
    void StrengthenBtnOnClick()
    {
        if (StrengthenManager.Instance().IsStrengthen)
            return;

        if (CurSelectionItem_Left == null)
            return;

        if (checkBagEmpty)
        {
            int Allempty = BagManager.Instance().getAllEmptySlot();
            if (Allempty < 1)
            {
                GUIHelper.CreateForceCleanBagHint(1, delegate
                {
                    Helper.QuickOpenMenu(E_COMMON_UI.BAG);
                });
                return;
            }
        }

        GUIGlobalEventHandler.Instance().StrengthenEquipment(GetStrengthenProtect(), CurSelectionItem_Left, curRealProb);

    }

    /// <summary>
    /// 左箭头按钮点击回调
    /// </summary>
    void StrenthenLefttBtnOnClick()
    {
        float leftValue = m_accessor.m_Strengthen_Probability_Slider.value - 1f / numbersOfStep;

        if (leftValue < 0f)
        {
            m_accessor.m_Strengthen_Probability_Slider.value = 0f;
        }
        else
        {
            m_accessor.m_Strengthen_Probability_Slider.value = leftValue;
        }

        RefreshStrengthenProbabilityLabel();
    }

    /// <summary>
    /// 右箭头按钮点击回调
    /// </summary>
    void StrenthenRightBtnOnClick()
    {
        float rightValue = m_accessor.m_Strengthen_Probability_Slider.value + 1f / numbersOfStep;

        if (rightValue > 1f)
        {
            m_accessor.m_Strengthen_Probability_Slider.value = 1f;
        }
        else
        {
            m_accessor.m_Strengthen_Probability_Slider.value = rightValue;
        }

        RefreshStrengthenProbabilityLabel();
    }

    /// <summary>
    /// 强化上限按钮点击回调
    /// </summary>
    void StrenthenMaxBtnOnClick()
    {
        m_accessor.m_Strengthen_Probability_Slider.value = 1;
        RefreshStrengthenProbabilityLabel();
    }

    #region 强化保护

    /// <summary>
    /// onChange re-checks the failure warning. The click delegate saves the toggle state into
    /// cacheLastProtectToggle, while RefreshStrengthenProtectToggleValue sets the value without
    /// touching that cache.
    /// </summary>
    void RegistProtectToggleEvents()
    {
        EventDelegate.Add(m_accessor.m_protectToggle.onChange, ProtectToggleOnChange);
        m_accessor.m_protectToggle.OnClickDelegate = SaveStrengthenProtectToggleValue;
    }

    void RefreshStrengthenProtectToggleValue(bool pretect)
    {
        m_accessor.m_protectToggle.value = pretect;
    }

    void SaveStrengthenProtectToggleValue()
    {
        cacheLastProtectToggle = m_accessor.m_protectToggle.value;
    }

    bool GetStrengthenProtect()
    {
        return m_accessor.m_protectToggle.value;
    }
    /// <summary>
    /// The remembered protect choice; it starts as true.
    /// </summary>
    bool cacheLastProtectToggle = true;
    void ProtectToggleOnChange()
    {
        ShowStrengthFailTip(!GetStrengthenProtect());
    }

    /// <summary>
    /// 刷新保护消耗物品数量
    /// </summary>
    /// <param name="itemID">强化保护物品id</param>
    /// <param name="strLevel">保护等级限制</param>
    /// <param name="costCount">消耗数量</param>
    /// <param name="allCount">检测到数量</param>
    void RefreshStrenghthenProtectCostCount(UInt32 itemID, int strLevel, int costCount, int allCount)
    {
        canProtect = costCount > 0;
        bool canprotect = costCount <= allCount;
        if (itemID != 0)
        {
            ItemConfig _itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV(itemID);
            if (_itemConfig != null)
            {
                m_accessor.m_protectVisitor.labels[2].text = _itemConfig.name;
                m_accessor.m_protectVisitor.sprites[3].spriteName = _itemConfig.icon;
            }
        }
        else
        {
            m_accessor.m_protectVisitor.sprites[3].spriteName = string.Empty;
            m_accessor.m_protectVisitor.labels[2].text = string.Empty;
        }
        GUIHelper.SetButtonActive(canProtect, m_accessor.m_protectVisitor.buttons[0]);
        
        m_accessor.m_protectVisitor.labels[0].text = canProtect ? GUIHelper.ParseStringTable(1050720) : GUIHelper.ParseStringTable(1050721);
        m_accessor.m_protectVisitor.labels[1].text = canProtect ? allCount.ToString() + "/" + costCount.ToString() : string.Empty;
        if (canProtect)
        {

            RefreshStrengthenProtectToggleValue(cacheLastProtectToggle);
            m_accessor.m_protectVisitor.labels[1].color = canprotect ? Color.green : Color.red;
            RefreshStrengthenProtectToggleValue(GetStrengthenProtect());
        }
        else
        {
            RefreshStrengthenProtectToggleValue(false);
        }
    }
    #endregion

    void UpdateToOrangeBtnOnClick(GameObject go)
    {
        //弹到装备打造界面
        GUIGlobalEventHandler.Instance().OpenMainMenu();
        GUIGlobalEventHandler.Instance().intoCastleUI(1);
        GUIGlobalEventHandler.Instance().OpenCastleFeteDirect();
    }

    void BuyLimitBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().OpenMainMenu();
        GUIGlobalEvent.Instance().BuyLimitBtnOnClick();
    }
    #endregion

    #region 宝石镶嵌与合成
    /// <summary>
    /// 刷新镶嵌栏宝石插槽
    /// </summary>
    void RefreshInlayGemsInfo()
    {
        m_GemSlotHandler.DestroyAllSlots();

        if (CurSelectionItem_Left == null)
            return;

        if (CurSelectionItem_Left.GemSlots == null)
            return;

        int slotCount = CurSelectionItem_Left.GemSlots.Length;

        if (slotCount > 0)
        {
            RePositionGemSlot(slotCount);

            m_GemSlotHandler.Set(4, slotCount);

            uint[] types = GUIHelper.GetGemTypeList(CurSelectionItem_Left);

            for (int i = 0; i < slotCount; i++)
            {
                Transform slot = m_accessor.m_Inlay_GemsTabelEx.Add(string.Empty, false);
                slot.name = "GemSlot_" + i.ToString();

                GUIHelper.RegistButtonEvent(slot.gameObject, OnInlayGemSlotClick);

                bool isUnLocked = CurSelectionItem_Left.GemSlots[i].UnLock;
                StrengthenGemSlot gemSlot = slot.GetComponent<StrengthenGemSlot>();
                bool setGem = false;
                if (isUnLocked && CurSelectionItem_Left.GemSlots[i].GemID != 0)
                {
                    UIItem item = new UIItem();
                    item.Cfg = CurSelectionItem_Left.GemSlots[i].cfg;
                    gemSlot.m_item = item;
                    setGem = true;
                }
                gemSlot.SetSlot(isUnLocked, types[i], setGem);

                m_GemSlotHandler.AddItemSlot(i, gemSlot);
            }

            m_accessor.m_Inlay_GemsTabelEx.repositionNow = true;
        }
    }

    /// <summary>
    /// Centres the table for the slot count. For example, 3 slots give x -95 and cell width 120;
    /// other counts outside 1 to 4 give x 0 and width 150.
    /// </summary>
    void RePositionGemSlot(int count)
    {
        var pos = m_GemSlotTransform.localPosition;
        pos.x = GetX(count);
        m_GemSlotTransform.localPosition = pos;
        m_GemSlotGrid.cellWidth = GetCellWidth(count);
        m_GemSlotGrid.repositionNow = true;
    }

    float GetX(int count)
    {
        switch (count)
        {
            case 1:
                return 26;
            case 2:
                return -48;
            case 3:
                return -95;
            case 4:
                return -130;
            default:
                return 0;
        }
    }

    float GetCellWidth(int count)
    {
        switch (count)
        {
            case 1:
                return 150;
            case 2:
                return 150;
            case 3:
                return 120;
            case 4:
                return 100;
            default:
                return 150;
        }
    }

    /// <summary>
    /// The count is not used; the slots are rebuilt from the selected item.
    /// </summary>
    void RefreshInlayPuncherCount(int puncherCount)
    {
        RefreshInlayGemsInfo();
    }

    /// <summary>
    /// While the equipment bag is open, a slot click only switches to the gem bag. Otherwise the
    /// index after "_" selects the slot: a locked slot is unlocked without auto-buy, a filled slot
    /// has its gem removed, and an empty unlocked slot does nothing.
    /// </summary>
    void OnInlayGemSlotClick(GameObject go)
    {
        if (m_accessor.m_tags.CurTag == 0)
        {
            m_accessor.m_tags.CurTag = 1;
            StrengthenGemTagOnTagClick();
        }
        else
        {
            string[] str = go.name.Split('_');
            if (str.Length <= 1)
                return;

            int index = 0;

            if (int.TryParse(str[1], out index))
            {
                if (!(CurSelectionItem_Left.GemSlots[index].UnLock))
                {
                    UnlockGemSlot(index);
                }
                else if (CurSelectionItem_Left.GemSlots[index].GemID != 0)
                {
                    OnInlayRemoveGem(index, m_GemSlotHandler.GetSlot(index).RealItem);
                }
            }
        }
    }

    /// <summary>
    /// Only gems from the bag region are sent. The gem is recorded without moving the highlight, so
    /// PlayInlayRstVFX knows which slot to flash.
    /// </summary>
    void OnInlayReplaceGem(int gemSlotID, UIItem replaceGem)
    {
        if (replaceGem.itemRegion == E_ITEMOP_REGION_CSharp.BAG)
        {
            GUIGlobalEventHandler.Instance().InlayReplaceGem(CurSelectionItem_Left, gemSlotID, replaceGem);
        }
        
        m_curSelectionGem = replaceGem;
        
    }

    /// <summary>
    /// Sends a removal only for a slot that holds a gem.
    /// </summary>
    void OnInlayRemoveGem(int gemSlotID, UIItem replaceGem)
    {
        if (CurSelectionItem_Left.GemSlots[gemSlotID].GemID != 0)
        {
            GUIGlobalEventHandler.Instance().InlayRemoveGem(CurSelectionItem_Left, gemSlotID);
        }
    }

    public void UnlockGemSlot(int slotIndex, bool autoBuy = false)
    {
        GUIGlobalEventHandler.Instance().InlayUnlockGemslot(CurSelectionItem_Left, slotIndex, autoBuy);
    }

    /// <summary>
    /// Only on the inlay page, for a bag gem: flashes the slot that fits it, if any.
    /// </summary>
    public void PlayInlayVFX(UIItem item)
    {
        if (CurButtonIndex != 1)
            return;

        if (item != null && CurSelectionItem_Left != null && item.itemRegion == E_ITEMOP_REGION_CSharp.BAG)
        {
            StrengthenGemSlot slot = m_GemSlotHandler.GetFitGemSlot(item, CurSelectionItem_Left);
            if (slot != null)
            {
                slot.PlayIsMineVFX();
            }
        }
    }



    /// <summary>
    /// Flashes the slot that fits the gem recorded by OnInlayReplaceGem.
    /// </summary>
    public void PlayInlayRstVFX()
    {
        if (CurButtonIndex != 1)
            return;

        if (m_curSelectionGem != null && CurSelectionItem_Left != null && m_curSelectionGem.itemRegion == E_ITEMOP_REGION_CSharp.BAG)
        {
            StrengthenGemSlot slot = m_GemSlotHandler.GetFitGemSlot(m_curSelectionGem, CurSelectionItem_Left);
            if (slot != null)
            {
                GUIHelper.PlayVFXByName("ui_flash07", slot.transform, new Vector3(100f, 100f, 100f), Vector3.zero, 2f);
            }
        }
    }

    /// <summary>
    /// Switches to inlay, selects the given item (which must have a left cell), and opens the gem
    /// bag. On the first call per opening, the slot table is repositioned after a 0.02 s wait.
    /// </summary>
    public void QuickInlay(UIItem selected)
    {
        if (selected == null)
        { return; }

        CurButtonIndex = 1;
        CurSelectionItem_Left = selected;

        m_accessor.m_tags.CurTag = 1;
        StrengthenGemTagOnTagClick();
        if (firstOpen)
        {
            firstOpen = false;
            StartCoroutine(WaitRespositionInlayGemSlot());
        }
    }

    IEnumerator WaitRespositionInlayGemSlot()
    {
        yield return new WaitForSeconds(0.02f);
        m_accessor.m_Inlay_GemsTabelEx.Reposition();
    }
    /// <summary>
    /// Moves the selection to the previous cell, but only when that cell holds an item.
    /// </summary>
    void InlayLeftArrowOnClick()
    {
        StrengthenEquipmentController.StrengthenEquipmentItem cur = GetLeftEquipmentItem(CurSelectionItem_Left.itemMsgRef.itemUID);
        StrengthenEquipmentController.StrengthenEquipmentItem next = GetLeftEquipmentItem(cur.visitor.Index - 1);
        if (next != null && next.mItem != null)
        {
            CurSelectionItem_Left = next.mItem;
        }
    }
    /// <summary>
    /// Moves the selection to the next cell, but only when that cell holds an item.
    /// </summary>
    void InlayRightArrowOnClick()
    {
        if (CurSelectionItem_Left == null)
        {
            return;
        }
        StrengthenEquipmentController.StrengthenEquipmentItem cur = GetLeftEquipmentItem(CurSelectionItem_Left.itemMsgRef.itemUID);
        StrengthenEquipmentController.StrengthenEquipmentItem next = GetLeftEquipmentItem(cur.visitor.Index + 1);
        if (next != null && next.mItem != null)
        {
            CurSelectionItem_Left = next.mItem;
        }
    }

    /// <summary>
    /// Each arrow is shown only when the neighbouring cell holds an item; cell 0 never shows a left
    /// arrow.
    /// </summary>
    void CheckInlayHasOtherEquipment()
    {
        if (CurButtonIndex != 1)
        { return; }

        if (CurSelectionItem_Left == null)
        {
            GUIHelper.ShowActive(m_accessor.m_inlayleft_Arrow, false);
            GUIHelper.ShowActive(m_accessor.m_inlayright_Arrow, false);
        }
        else
        {
            StrengthenEquipmentController.StrengthenEquipmentItem cur = GetLeftEquipmentItem(CurSelectionItem_Left.itemMsgRef.itemUID);
            if (cur == null)
                return;
            GUIHelper.ShowActive(m_accessor.m_inlayleft_Arrow, JudgeLeftHasEquip(cur.visitor.Index));
            GUIHelper.ShowActive(m_accessor.m_inlayright_Arrow, JudgeRightHasEquip(cur.visitor.Index));
        }
    }

    bool JudgeLeftHasEquip(int curIndex)
    {
        if (curIndex > 0)
        {
            StrengthenEquipmentController.StrengthenEquipmentItem next = GetLeftEquipmentItem(curIndex - 1);
            if (next.mItem != null)
                return true;
            else return false;
        }
        else return false;
    }

    bool JudgeRightHasEquip(int curIndex)
    {
        StrengthenEquipmentController.StrengthenEquipmentItem next = GetLeftEquipmentItem(curIndex + 1);
        if (next.mItem != null)
            return true;
        else return false;
    }

    #endregion

    #region 宝石洗练

    /// <summary>
    /// Clearing lastReforgItem makes the next RefreshReforgItemInfo rebuild all lock toggles.
    /// </summary>
    public void RevertLastReforgItem()
    {
        lastReforgItem = null;
        if (CurButtonIndex != 2)
        {
            CheckRequestInfo();
        }
    }

    /// <summary>
    /// Material count and costs from the latest reforge refresh; LockSlotOnCharge rebuilds the
    /// displayed cost from them.
    /// </summary>
    int curReforgMaterialCount = 0;
    int reforg_materialCost = 0;
    int reforg_crystalCost = 0;
    int reforg_coinCost = 0;
    int[] reforg_Lock_Cost;
    /// <summary>
    /// The locked attribute indexes accepted last time. GetLastLockIndex compares against it to
    /// find the newest tick.
    /// </summary>
    int[] lastReforgLock = null;
    UIItem lastReforgItem = null;
    /// <summary>
    /// The crystal cost, including locks, that is sent with the reforge request.
    /// </summary>
    int m_lockCrystalCost = 0;
    /// <summary>
    /// Stores the costs. When the selected item changed, each toggle has its listener removed
    /// before it is destroyed, so no callbacks fire, and the lock state is forgotten. Each titled
    /// attribute line then gets a reused or new toggle labelled title plus value, with sprite 2
    /// marking a line that has a max string. A value of -1 for AttProMax or AttMax omits that text.
    /// A left item must be selected.
    /// </summary>
    void RefreshReforgItemInfo(int _curMaterialCount, int _materialCost, int _crystalCost, int[] _reforgLockCost, int _goldCost)
    {
        curReforgMaterialCount = _curMaterialCount;
        reforg_materialCost = _materialCost;
        reforg_crystalCost = _crystalCost;
        reforg_Lock_Cost = _reforgLockCost;
        reforg_coinCost = _goldCost;

        bool theSameItem = lastReforgItem == CurSelectionItem_Left;

        if (!theSameItem)
        {
            lastReforgItem = CurSelectionItem_Left;
            if (m_ReforgToggles.Count > 0)
            {
                foreach (var toggle in m_ReforgToggles)
                {
                    EventDelegate.Remove(toggle.onChange, LockSlotOnCharge);
                    Destroy(toggle.gameObject);
                }
                m_ReforgToggles.Clear();
            }
            lastReforgLock = null;

        }
        int attachCount = CurSelectionItem_Left.GetAttachAttrValues().Length;
        if (attachCount > 0)
        {
            string[] titles = CurSelectionItem_Left.GetAttachAttrTitles();
            string[] values = CurSelectionItem_Left.GetAttachAttrValues();
            for (int i = 0; i < attachCount; i++)
            {
                if (string.IsNullOrEmpty(titles[i]))
                {
                    continue;
                }
                UIVisitor visitor;
                // Reused toggles are looked up by the attribute index stored in their visitor. Lines
                // skipped for an empty title create no toggle on the first build.
                UIToggle reused = theSameItem ? m_ReforgToggles.Find(x => x.GetComponent<UIVisitor>().Index == i) : null;
                if (reused != null)
                {
                    visitor = reused.transform.GetComponent<UIVisitor>();
                }
                else
                {
                    Transform slot = m_accessor.m_Reforg_LockSlots.Add(string.Empty, true);
                    visitor = slot.GetComponent<UIVisitor>();
                    visitor.indexStr = "ReforgToggle_";
                    visitor.Index = i;

                    UIToggle toggle = slot.GetComponent<UIToggle>();
                    toggle.value = false;
                    EventDelegate.Add(toggle.onChange, LockSlotOnCharge);
                    m_ReforgToggles.Add(toggle);
                }
                UILabel lblToggle = visitor.labels[0];
                lblToggle.text = titles[i] + values[i];

                visitor.sprites[2].enabled = CurSelectionItem_Left.IsMaxAttProStrs != null ? ( !string.IsNullOrEmpty(CurSelectionItem_Left.IsMaxAttProStrs[i])) : false;
            }

            string attr = string.Empty;
            if (CurSelectionItem_Left.AttProMax != -1f)
            {
                attr += GUIHelper.ParseStringTable(1050722) + CurSelectionItem_Left.AttProMax.ToString() + ")\n"; //(角色属性最大洗练阶数为:
            }
            if (CurSelectionItem_Left.AttMax != -1f)
            {
                attr += GUIHelper.ParseStringTable(1050723) + CurSelectionItem_Left.AttMax.ToString() + ")"; //(角色属性最大洗练数值为:
            }

            m_accessor.m_Reforg_MaxAttValues.text = attr;
        }
        else
        {
            m_accessor.m_Reforg_MaxAttValues.text = string.Empty;
        }

        LockSlotOnCharge();
    }

    /// <summary>
    /// The number of lock slots allowed at the current VIP level.
    /// </summary>
    int MaxLock
    {
        get
        {
            return VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.ResetPropertyLockNum, (int)VipManager.Instance().VipLevel);
        }
    }

    /// <summary>
    /// When the current VIP level gives no more locks than VIP 0, the hint points at the first VIP
    /// level whose count differs. For example, [1,1,2,3] at VIP 1 gives index 2 with 1 extra.
    /// Otherwise it shows the current level and its extra.
    /// </summary>
    void RefreshReforgVipHint()
    {
        int[] array = VipPlusConfigManager.Instance().GetVipIntDatas(VipPlusConfig.Type.ResetPropertyLockNum);
        uint index = VipManager.Instance().VipLevel;
        int current = array[index];
        int vip_0 = array[0];
        int dis = current - vip_0;
        if (dis == 0)
        {
            for (int i = 0; i < array.Length; i++)
			{
			    if (array[i] != vip_0)
			    {
			        index = (uint)i;
                    current = array[i];
			        break;
			    }
			}
            dis = current - vip_0;
        }
        m_accessor.m_Reforg_VIPHint.text = string.Format(GUIHelper.ParseStringTable(1050724), index, dis);
    }

    /// <summary>
    /// With no locks the base cost is shown. Locking every line is refused: a single toggle is
    /// unticked, otherwise the newest tick is reverted. Exceeding MaxLock shows a hint and reverts.
    /// A revert changes the toggle value, which raises onChange and calls this method again with
    /// the smaller set. Otherwise the crystal cost is the base plus reforg_Lock_Cost[count - 1];
    /// two locks with [10, 25] add 25.
    /// </summary>
    void LockSlotOnCharge()
    {
        int[] toggleIndexs = reforgToggleIndex;
        if (toggleIndexs == null || toggleIndexs.Length == 0)
        {
            RefreshReforgCostInfo(curReforgMaterialCount, reforg_materialCost, reforg_crystalCost, reforg_coinCost);
        }
        else
        {
            int length = toggleIndexs.Length;
            int toggleCount = m_ReforgToggles.Count;
            if (toggleCount == length)
            {
                if (toggleCount == 1)
                {
                    m_ReforgToggles[0].value = false;
                }
                else
                {
                    RevertLastRegorgToggle();
                }
                return;
            }
            else if (length > MaxLock)
            {
                Helper.ShowOpHint(1004022);
                RevertLastRegorgToggle();
                return;
            }

            int crystalCost = reforg_crystalCost;

            if (length > 0)
            {
                crystalCost += reforg_Lock_Cost[length - 1];
            }
            lastReforgLock = reforgToggleIndex;
            RefreshReforgCostInfo(curReforgMaterialCount, reforg_materialCost, crystalCost, reforg_coinCost);
        }
    }

    /// <summary>
    /// Unticks the toggle whose index GetLastLockIndex reports, if that index is found.
    /// </summary>
    void RevertLastRegorgToggle()
    {
        int lastIndex = GetLastLockIndex();
        if (lastIndex != -1)
        {
            UIToggle lastToggle = m_ReforgToggles.Find(x => x.GetComponent<UIVisitor>().Index == lastIndex);
            if (lastToggle != null)
            {
                lastToggle.value = false;
            }
        }
        return;
    }

    /// <summary>
    /// 获取最新的一次锁值
    /// </summary>
    /// <returns></returns>
    int GetLastLockIndex()
    {
        int[] indexs = reforgToggleIndex;
        int res = -1;
        for (int i = 0; i < indexs.Length; i++)
        {
            int index = indexs[i];
            bool exists = false;
            if (lastReforgLock != null)
            {
                for (int j = 0; j < lastReforgLock.Length; j++)
                {
                    if (index == lastReforgLock[j])
                    {
                        exists = true;
                    }
                }
            }
            if (!exists)
            {
                res = index;
            }
        }
        return res;
    }

    /// <summary>
    /// The material label uses the same red-when-short rule as strengthen, and the crystal figure
    /// is kept for the reforge request.
    /// </summary>
    void RefreshReforgCostInfo(int _curMaterialCount, int _materialCost, int _crystalCost, int _coinCost)
    {
        string blessLabel = (_materialCost > _curMaterialCount ? "[FF0000]" : "[FFECB4]") + _curMaterialCount.ToString() + "/" + _materialCost.ToString() + "[-]";
        m_accessor.m_Reforg_MaterialCostLabel.text = blessLabel;

        m_accessor.m_Reforg_CrystalCostLabel.text = _crystalCost.ToString();
        m_accessor.m_Reforg_CoinCostLabel.text = _coinCost.ToString();

        m_lockCrystalCost = _crystalCost;
    }

    List<UIToggle> m_ReforgToggles = new List<UIToggle>();


    /// <summary>
    /// Attribute indexes of the ticked toggles in list order. Returns null when there are no
    /// toggles and an empty array when none is ticked.
    /// </summary>
    int[] reforgToggleIndex
    {
        get
        {
            if (m_ReforgToggles == null)
            {
                return null;
            }
            if (m_ReforgToggles.Count > 0)
            {
                List<int> toggles = new List<int>();
                foreach (var toggle in m_ReforgToggles)
                {
                    var visitor = toggle.transform.GetComponent<UIVisitor>();
                    if (toggle.value)
                    {
                        toggles.Add(visitor.Index);
                    }
                }
                return toggles.ToArray();
            }
            return null;
        }
    }

    /// <summary>
    /// Unbound equipment outside a guide needs a dismissible bind confirmation before reforging.
    /// </summary>
    void ReforgingBtnOnClick()
    {
        if (CurSelectionItem_Left != null && !CurSelectionItem_Left.IsBind && !TSingleton<GuideHandler>.Instance().InGuide && !MSGBoxUI.IsIgnore(E_CLI_STREN_MSG.WILL_BIND_BY_REROFG.ToString()))
        {
            Helper.ShowOpMsgWithOkAndCancelIgnore(1004025, delegate
            {
                HandleReforgEquiment();
            }, null, E_CLI_STREN_MSG.WILL_BIND_BY_REROFG.ToString());
        }
        else
        {
            HandleReforgEquiment();
        }
    }

    void HandleReforgEquiment()
    {
        GUIGlobalEventHandler.Instance().ReforgEquipment(CurSelectionItem_Left, reforgToggleIndex, m_lockCrystalCost);
    }

    void HelpBtnOnClick()
    {
        //do nothing
    }

    #endregion

    #region 引导

    /// <summary>
    /// Maps each E_GuideButtons name to the tab transform with the same index. The tabs must
    /// already exist, so InitButtons has to run first.
    /// </summary>
    protected override void InitGuideButtons()
    {
        if (m_guideButtons == null)
            m_guideButtons = new Dictionary<string, Transform>();

        for (int i = 0; i < (int)E_GuideButtons.Size; ++i)
        {
            m_guideButtons[((E_GuideButtons)i).ToString()] =
                m_buttonVisitors.Find(x => x.Index == i).mTrans;
        }
    }
    /// <summary>
    /// 创建禁用按钮的提示
    /// </summary>
    /// <param name="names"></param>
    /// <param name="active"></param>
    public override void ActiveGuideButtons(string[] names, bool active)
    {
        base.ActiveGuideButtons(names, active);
        if (names == null)
        {
            return;
        }
        if (!active)
        {
            for (int i = 0, imax = names.Length; i < imax; i++)
            {
                Transform btn;
                if (m_guideButtons.TryGetValue(names[i], out btn))
                {
                    WorldParConfig cfg = GetWCGByEGuide(names[i]);
                    if (cfg != null)
                    {
                        GUIHelper.CreateDisactiveEXBtnLabel(btn, GUIHelper.ParseStringTable(1000005, cfg.parValue), new Vector3(0, -37, 0));
                    }
                }
            }
        }
    }
    /// <summary>
    /// 关闭提示，打开按钮
    /// </summary>
    /// <param name="name"></param>
    /// <param name="show"></param>
    /// <param name="showbuttonType"></param>
    /// <param name="ac"></param>
    public override void ShowGuideButton(string name, bool show, EShowButtonType showbuttonType, Action ac)
    {
        Transform btn;
        if (show && m_guideButtons.TryGetValue(name, out btn))
        {
            GUIHelper.DetachDisactiveEXBtnLabel(btn);
        }
        base.ShowGuideButton(name, show, showbuttonType, ac);
    }
    /// <summary>
    /// 提示里的等级获取
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    WorldParConfig GetWCGByEGuide(string name)
    {
        E_WORLD_PAR type = E_WORLD_PAR.Unknow;
        if (name == E_GuideButtons.GemSynthesis.ToString())
        {
            type = E_WORLD_PAR.GEM_SYNTHESIS_OPEN;
        }
        else if (name == E_GuideButtons.Inlay.ToString())
        {
            type = E_WORLD_PAR.INLAY_OPEN;
        }
        else if (name == E_GuideButtons.Reforg.ToString())
        {
            type = E_WORLD_PAR.BAPTIZE_OPEN;
        }
        else if (name == E_GuideButtons.Strengthen.ToString())
        {
            type = E_WORLD_PAR.STREN_OPEN;
        }
        if (type != E_WORLD_PAR.Unknow)
        {
            return WorldParConfigManager.Instance().getParConfig(type);
        }
        return null;
    }

    #endregion
    // 引导获取
    public Transform GetGreenEquipment()
    {
        if (m_leftEquiptItems.Count > 0)
        {
            for (int i = 0, imax = m_leftEquiptItems.Count; i < imax; i++)
            {
                UIItem item = m_leftEquiptItems[i].mItem;
                if (item != null && item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP && item.Cfg.type != (int)ItemTable.eType.JEWELRY)
                {
                    return m_leftEquiptItems[i].visitor.mTrans;
                }
            }
        }
        return null;
    }
    // 引导获取
    public GameObject GetValidGemSlot()
    {
        if (m_GemBag != null && CurSelectionItem_Left != null && CurSelectionItem_Left.GemSlots != null && CurSelectionItem_Left.GemSlots.Length > 0)
        {
            uint[] gemTypes = GUIHelper.GetGemTypeList(CurSelectionItem_Left);
            uint currentType = 0;
            for (int i = 0, imax = gemTypes.Length; i < imax; i++)
            {
                if (!CurSelectionItem_Left.GemSlots[i].UnLock)
                {
                    continue;
                }
                currentType = gemTypes[i];
                break;
            }
            if (currentType != (uint)0)
            {
                GUIBagItemSlot cell = m_GemBag.GetSlot(5u, currentType);
                if (cell != null)
                {
                    return cell.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Goes through the setter, so the full synthesis switch runs.
    /// </summary>
    public void OpenGemSynthesis()
    {
        CurButtonIndex = 2;
    }

    #region StrengthenGemBagAndSelection

    /// <summary>
    /// Unlike SetFitGemsInSlots, this does not filter or pack: each gem goes to the slot at its own
    /// Index.
    /// </summary>
    void RefreshAllGems()
    {
        if (m_gemCaches != null)
        {
            ClearHasGemSlot();
            for (int i = 0, imax = m_gemCaches.Length; i < imax; i++)
            {
                if (m_gemCaches[i] == null)
                {
                    continue;
                }
                AddItemToGemBag(m_gemCaches[i].Index, m_gemCaches[i]);
                AddHasGemSlot(m_gemCaches[i].Index);
            }
        }
    }

    /// <summary>
    /// Returns the first non-null cached gem, or null.
    /// </summary>
    UIItem GetGemFirstItem()
    {
        if (m_gemCaches != null)
        {
            for (int i = 0, imax = m_gemCaches.Length; i < imax; i++)
            {
                if (m_gemCaches[i] != null)
                {
                    return m_gemCaches[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Also handles OnRefreshGemCompositeSuccess. Selects the gem and shows its synthesis result
    /// when a composite recipe exists; without a recipe it shows the gem alone. If the result
    /// config is missing, the preview is not updated.
    /// </summary>
    void SetGemRoot(UIItem item, bool playFX)
    {
        CurSelectionGem = item;
        if (item == null)
        {
            m_accessor.m_gemRoot.SetInfo(item, null, playFX);
            return;
        }
        StoneCompositeConfig compositeCfg = EquipConfigManager.Instance().GetStoneCompositeConfigFromCSV(item.Cfg.id);
        if (compositeCfg == null)
        {
            m_accessor.m_gemRoot.SetInfo(item, null, playFX);
        }
        else
        {
            ItemConfig result = ItemConfigManager.Instance().GetItemConfigFromCSV(compositeCfg.high_stone_id);
            if (result != null)
            {
                UIItem aimItem = new UIItem();
                aimItem.Cfg = result;
                m_accessor.m_gemRoot.SetInfo(item, aimItem, playFX);
            }
        }
    }

    /// <summary>
    /// Ignored while the preview animation plays; the bath toggle state is sent as longlive.
    /// </summary>
    public void GemSynthesisBtnOnClick()
    {
        if (!m_accessor.m_gemRoot.isPlaying)
        {
            bool longlive = m_accessor.m_gemRoot.m_BathToggle.value;
            GUIGlobalEventHandler.Instance().SyntheticGem(CurSelectionGem, longlive);
        }
    }

    void GemToggleOnClick(GameObject go)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("BathToggleOnClick");
        }
        m_accessor.m_gemRoot.BathToggleOnClick(go);
    }
    void showItemMallBtn(bool isShow)
    {
        GUIHelper.ShowActive(m_accessor.m_itemMallBtn.transform, isShow);
    }
    /// <summary>
    /// Sets the gem synthesis mark before opening the store.
    /// </summary>
    void ItemMallBtnOnClick()
    {
        GameInfo.Instance().OpenGemSynthesisUIMark = true;
        GUIGlobalEventHandler.Instance().OpenMainMenu();
        GUIGlobalEventHandler.Instance().OpenStoreMenu();
    }


    /// <summary>
    /// 设置强化评价提示
    /// </summary>
    /// <param name="visible"></param>
    private void SetRefreshStrengthTip(bool visible)
    {
        m_buttonVisitors[1].sprites[1].enabled = visible;
    }
    #endregion
}
