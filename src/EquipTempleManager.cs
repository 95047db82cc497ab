/*
 * Keeps the client-side state of the equipment sets ("temple"): for each set it holds the
 * equipment, per-item and full-set bonuses, reward flags and the selected skill, and it folds
 * those bonuses into the player's TEMPLE, SCALE_TEMPLE and TEMPLE_EXT property items. The
 * constructor subscribes to server replies for the manager's lifetime. init asks for base info,
 * which may arrive in pages and builds m_templeDataList. Per-set equipment replies then fill each
 * set and count up to SET_NUM. OnEnter and OnExit attach and detach the UI request handlers, which
 * send requests with UI positions translated to server set indices. m_curSetIndex, m_isMoving,
 * m_isEquipFull, m_from and m_to carry a pending item move from its request to
 * HandleOnMoveItemRes.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

public class EquipTempleManager : ICommonManager
{
    /// <summary>
    /// Slots per set, so a temple slot is set index * 5 + position. It also serves as the lowest
    /// strength level whose full-set row addToProperty counts, and SLOT_NUM + 2 sizes each
    /// arrHasGot array.
    /// </summary>
    public const int SLOT_NUM = 5;
    /// <summary>
    /// Number of reward flag bits decoded from pickRewardFlags. This fills exactly the SLOT_NUM + 2
    /// = 7 entries of arrHasGot.
    /// </summary>
    public const int PROP_LVL = 7;
    //龙筋设置的索引偏移
    private const int ROLE_ID_MASK = 400;

    //初始设置
    public static int SET_NUM = 20;
    /// <summary>
    /// One display per UI set position, sized to SET_NUM in the constructor. HandleOnCreateRoleById
    /// fills entries lazily, and OnExit and HandleOnDeleteRoleById clear them.
    /// </summary>
    private RoleDisplay[] m_displayList = null;

    /// <summary>
    /// Latest base info from the server. It is assigned in the same handler that builds
    /// m_templeDataList, so code that checks m_templeDataList for null can read defaultSkillId from
    /// it.
    /// </summary>
    private DBEquipGatherInfo m_myInfo;
    /// <summary>
    /// Selected skill. Zero means none, which lets equip info and move replies auto-pick the set's
    /// skill.
    /// </summary>
    private uint m_curSkillID;
    /// <summary>
    /// Selected set as a position in m_templeDataList (UI order); getServerSetIndex turns it into
    /// the server's set index for requests.
    /// </summary>
    private int m_curSetIndex;
    private SingleEquipGatherData m_curGatherData;
    /// <summary>
    /// Counts per-set equipment replies since the last base info page; when it reaches SET_NUM the
    /// whole list is pushed to the UI.
    /// </summary>
    private int m_totalSet = 0;
    /// <summary>
    /// Item being moved; for an equip it is the bag item, for an unequip the temple hole item.
    /// </summary>
    private UIItem m_from;
    /// <summary>
    /// Item expected to come back to the bag in place of m_from; null when the target hole was
    /// empty or when unequipping.
    /// </summary>
    private UIItem m_to;
    private int m_curStrenLevel;
    private int m_equipCount;
    /// <summary>
    /// True from sending a move request until HandleOnMoveItemRes. Move replies arriving while
    /// false are ignored, and data-change replies skip their refresh while it is true.
    /// </summary>
    private bool m_isMoving = false;
    /// <summary>
    /// Whether the current set's full-set bonus is counted as applied. It guards removeFullSetBonus
    /// so the bonus is not subtracted twice when a data-change reply and a move reply both arrive
    /// for one move.
    /// </summary>
    private bool m_isEquipFull = false;
    /// <summary>
    /// Only ever set to true, in OnEnter, when the world parameter config exists and its value is
    /// 1.
    /// </summary>
    private bool m_isVipEquipOpen = false;
    private int[] m_S2CIndexMap;
    private static EquipTempleManager m_instance;
    /// <summary>
    /// When nonzero, overrides m_curSkillID in curSkill.
    /// </summary>
    private uint m_customSkill;
    /// <summary>
    /// Gems that equipping strips from the bag item; shown in a popup after a successful equip and
    /// then cleared.
    /// </summary>
    private List<UIItem> m_offGemList = null;

    /// <summary>
    /// Sets in UI order after resortEquipTempleData; each entry keeps its server index in setIndex
    /// and its array position in uiIndex.
    /// </summary>
    private EquipTempleData[] m_templeDataList;

    /// <summary>
    /// Accumulates sets across paged base info replies until the page marked isEnd turns it into
    /// m_templeDataList.
    /// </summary>
    private List<EquipTempleData> m_tempTempleDataList = null;

    /// <summary>
    /// 服务器的技能id
    /// </summary>
    private uint m_defaultSkill;

    /// <summary>
    /// True when the server reports set index 255 for the selection; the UI is then given -1 as the
    /// selected set.
    /// </summary>
    private bool m_isDefault = false;


    #region 总体逻辑

    /// <summary>
    /// Private so that Instance is the only way to build the manager. Protocol subscriptions made
    /// here last until OnReset, so server data keeps updating while the UI is closed.
    /// </summary>
    private EquipTempleManager()
    {
        // Placeholder item used for an empty target hole in equip requests and for empty slots
        // when building role displays.
        m_emptyItemInMsg = new ItemInMsg_CSharp();

        //协议
        GlobalEvent.Instance().OnEquipGatherBaseInfoRst += HandleOnEquipGatherBaseInfoRst;
        GlobalEvent.Instance().OnEquipGatherSelectSkillRst += HandleOnEquipGatherSelectSkillRst;
        GlobalEvent.Instance().OnEquipGatherExerciseRst += HandleOnEquipGatherExerciseRst;
        GlobalEvent.Instance().OnEquipGatherDataChangeRst += HandleOnEquipGatherDataChangeRst;
        GlobalEvent.Instance().OnEquipGatherEquipInfoRst += HandleOnEquipGatherEquipInfoRst;
        GlobalEvent.Instance().OnEquipGatherPickRewardRst += HandleOnEquipGatherPickRewardRst;

        //通知
        GUIGlobalEventHandler.Instance().OnEquipGatherEquipReq += HandleOnEquipGatherEquipReq;

        GatherConfigManager.Instance();
        // SET_NUM is static, so each new manager and each init overwrites it with the configured
        // maximum before the display array is sized.
        SET_NUM = GatherConfigManager.Instance().GetMaxSet();
        m_displayList = new RoleDisplay[SET_NUM];
    }

    public EquipTempleData[] TemplateDataList
    {
        get { return m_templeDataList; }
    }



    /// <summary>
    /// Lazily builds the single manager. OnReset nulls m_instance, so the next call builds a fresh
    /// one and subscribes again.
    /// </summary>
    public static EquipTempleManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new EquipTempleManager();
        }

        return m_instance;
    }

    /// <summary>
    /// The reply arrives in HandleOnEquipGatherBaseInfoRst. HandleOnMoveItemRes also calls this
    /// after a failed move to ask for the server state again.
    /// </summary>
    public void init()
    {
        SET_NUM = GatherConfigManager.Instance().GetMaxSet();
        //发送请求,请服务器把数据发过来.
        CGMobileEquipGatherBaseInfoReq req = new CGMobileEquipGatherBaseInfoReq();
        NetworkProxy.SendMsg(req, false, false);
    }

    /// <summary>
    /// Pairs with OnExit: it subscribes the UI-driven handlers and shows the UI. If the base info
    /// has already arrived, the sets are sorted and pushed to the UI straight away; otherwise the
    /// base info or equip info handlers do that later.
    /// </summary>
    public void OnEnter()
    {
        // A missing config or any value other than 1 leaves the flag as it was.
        WorldParConfig parcfg = WorldParConfigManager.Instance().getParConfig(330u);
        if (parcfg != null)
        {
            if (parcfg.parValue == 1)
            {
                m_isVipEquipOpen = true;
            }
        }
        //事件
        GlobalEvent.Instance().OnMoveItemRes += HandleOnMoveItemRes;
        GUIGlobalEventHandler.Instance().OnEquipGatherSelectSkillReq += HandleOnEquipGatherSelectSkillReq;
        GUIGlobalEventHandler.Instance().OnEquipGatherExerciseReq += HandleOnEquipGatherExerciseReq;
        GUIGlobalEventHandler.Instance().OnEquipGatherUnEquipReq += HandleOnEquipGatherUnEquipReq;
        GUIGlobalEventHandler.Instance().OnNoticeRoomSetIndex += HandleOnNoticeRoomSetIndex;
        GUIGlobalEventHandler.Instance().OnCreateRoleById += HandleOnCreateRoleById;
        GUIGlobalEventHandler.Instance().OnDeleteRoleById += HandleOnDeleteRoleById;
        GUIGlobalEventHandler.Instance().OnBuyMallGoodsRequest += HandleBuyMallGoodsRequest;
        GUIGlobalEventHandler.Instance().OnEquipGatherPickRewardReq += HandleOnEquipGatherPickRewardReq;

        ComponentSingleton<EquipTempleUI>.Ins.Show();

        if (null != m_templeDataList)
        {
            // Passes -1 as the selected set when the selection is the default one.
            InitEquipTempleData(m_templeDataList, m_isDefault ? -1 : m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);
        }
    }

    /// <summary>
    /// The parameters are not read: the method sorts m_templeDataList in place and sends the fields
    /// to the UI event.
    /// </summary>
    private void InitEquipTempleData(EquipTempleData[] arrData, int selectSetIndex, int selectedSkillId, int defaultSkillId)
    {
        resortEquipTempleData(m_templeDataList);

        GUIGlobalEvent.Instance().InitEquipTempleData(m_templeDataList, m_isDefault ? -1 : m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);

    }

    /// <summary>
    /// 龙珠套装数据的冒泡排序[V]
    /// </summary>
    /// <param name="templeDataList"></param>
    private void resortEquipTempleData(EquipTempleData[] templeDataList)
    {
        int arrLen = templeDataList.Length;
        EquipTempleData first;
        EquipTempleData second;


        for (int i = 0; i < arrLen; i++)
        {
            first = templeDataList[i];

            for (int k = i + 1; k < arrLen; k++)
            {
                second = templeDataList[k];
                //满足vip排在后全vip
                if (second.isVip && !first.isVip)
                {
                    templeDataList[i] = second;
                    second.uiIndex = i;
                    templeDataList[k] = first;
                    first.uiIndex = k;
                    // The swapped-in entry becomes the new comparison base for the rest of the
                    // scan at position i.
                    first = second;
                    // Skips the open-level test for this pair, because the VIP swap has already
                    // settled it.
                    continue;
                }
                //根据开启等级重新排序
                if (first.open_level > second.open_level)
                {
                    templeDataList[i] = second;
                    second.uiIndex = i;
                    templeDataList[k] = first;
                    first.uiIndex = k;
                    first = second;
                }
            }
        }
    }

    /// <summary>
    /// 把传入的UI相关索引转换为服务器的设置索引.
    /// </summary>
    /// <param name="uiSetIndex"></param>
    /// <returns></returns>
    private int getServerSetIndex(int uiSetIndex)
    {
        int cnt = m_templeDataList.Length;
        EquipTempleData curData = m_templeDataList[uiSetIndex];
        return curData.setIndex;
    }

    /// <summary>
    /// Linear search for the entry whose server index matches. Returns -1 when none does, for
    /// example for the 255 default marker.
    /// </summary>
    private int getUISetIndex(int svrSetIndex)
    {
        int cnt = m_templeDataList.Length;
        EquipTempleData curData = null;
        for (int i = 0; i < cnt; i++)
        {
            curData = m_templeDataList[i];
            if (curData.setIndex == svrSetIndex)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Undoes OnEnter. Clearing m_isMoving makes a move reply that arrives after closing be
    /// ignored. Protocol subscriptions stay, so the set data keeps updating while the UI is closed.
    /// </summary>
    public void OnExit()
    {
        //事件
        GlobalEvent.Instance().OnMoveItemRes -= HandleOnMoveItemRes;
        GUIGlobalEventHandler.Instance().OnEquipGatherSelectSkillReq -= HandleOnEquipGatherSelectSkillReq;
        GUIGlobalEventHandler.Instance().OnEquipGatherExerciseReq -= HandleOnEquipGatherExerciseReq;
        GUIGlobalEventHandler.Instance().OnEquipGatherUnEquipReq -= HandleOnEquipGatherUnEquipReq;
        GUIGlobalEventHandler.Instance().OnNoticeRoomSetIndex -= HandleOnNoticeRoomSetIndex;
        GUIGlobalEventHandler.Instance().OnCreateRoleById -= HandleOnCreateRoleById;
        GUIGlobalEventHandler.Instance().OnDeleteRoleById -= HandleOnDeleteRoleById;
        GUIGlobalEventHandler.Instance().OnBuyMallGoodsRequest -= HandleBuyMallGoodsRequest;
        GUIGlobalEventHandler.Instance().OnEquipGatherPickRewardReq -= HandleOnEquipGatherPickRewardReq;


        m_isMoving = false;

        ComponentSingleton<EquipTempleUI>.Ins.Hide(CommonUIManager.DestroySystemMenu);


        // Releases each created role display and empties its slot so HandleOnCreateRoleById builds
        // a new one next time.
        for (int i = 0; i < m_displayList.Length; i++)
        {
            if (null != m_displayList[i])
            {
                m_displayList[i].Clear();
                m_displayList[i] = null;
            }
        }
    }

    /// <summary>
    /// Full teardown: drops the protocol subscriptions and all set data, then nulls the singleton
    /// so the next Instance starts from nothing. The UI subscriptions are dropped by OnExit.
    /// </summary>
    public void OnReset()
    {
        //协议注销
        GlobalEvent.Instance().OnEquipGatherBaseInfoRst -= HandleOnEquipGatherBaseInfoRst;
        GlobalEvent.Instance().OnEquipGatherSelectSkillRst -= HandleOnEquipGatherSelectSkillRst;
        GlobalEvent.Instance().OnEquipGatherExerciseRst -= HandleOnEquipGatherExerciseRst;
        GlobalEvent.Instance().OnEquipGatherDataChangeRst -= HandleOnEquipGatherDataChangeRst;
        GlobalEvent.Instance().OnEquipGatherEquipInfoRst -= HandleOnEquipGatherEquipInfoRst;
        GlobalEvent.Instance().OnEquipGatherPickRewardRst -= HandleOnEquipGatherPickRewardRst;


        GUIGlobalEventHandler.Instance().OnEquipGatherEquipReq -= HandleOnEquipGatherEquipReq;

        if (null != m_tempTempleDataList)
        {
            m_tempTempleDataList.Clear();
        }
        m_templeDataList = null;
        m_instance = null;
    }

    public uint curSkill
    {
        get
        {
            // A nonzero custom skill takes priority; otherwise the server-selected skill is used.
            return CustomSkill == 0 ? m_curSkillID : CustomSkill;
        }
    }
    public uint CustomSkill
    {
        get { return m_customSkill; }
        set { m_customSkill = value; }
    }
    
    /// <summary>
    /// setIndex is stored as a UI position, because checkEquipFull indexes m_templeDataList with
    /// m_curSetIndex.
    /// </summary>
    private void HandleOnNoticeRoomSetIndex(int setIndex)
    {
        m_curSetIndex = setIndex;
        m_isEquipFull = checkEquipFull();
    }

    /// <summary>
    /// Moves an item from the current set's temple slot to an empty bag slot. The state saved
    /// before sending lets HandleOnMoveItemRes take the item out of the set.
    /// </summary>
    private void HandleOnEquipGatherUnEquipReq(UIItem equipHole)
    {
        if (null == equipHole)
        {
            return;
        }
        CGMoveItemRequest req = new CGMoveItemRequest();
        req.rgnSrc = (byte)E_ITEMOP_REGION_CSharp.TEMPLE;
        //设置索引偏移计算规则为: 设置索引*5+装备位置
        req.slotSrc = (byte)(equipHole.Index + SLOT_NUM * getServerSetIndex(m_curSetIndex));
        req.itemSrc = equipHole.itemMsgRef;
        req.rgnTgt = (byte)E_ITEMOP_REGION_CSharp.BAG;
        int emptySlot = BagManager.Instance().getEmptySlot();
        req.slotTgt = (byte)emptySlot;
        req.bagType = 0;

        m_from = equipHole;
        // No item comes back into the temple on an unequip.
        m_to = null;
        m_isMoving = true;
        NetworkProxy.SendMsg(req, true, false);
    }

    private void HandleOnEquipGatherExerciseReq(int setIndex, int costJade, bool[] lockInfo)
    {
        CGMobileEquipGatherExerciseReq req = new CGMobileEquipGatherExerciseReq();
        req.costJade = (uint)costJade;
        // The UI sends its position; the server expects its own set index.
        req.setIndex = (byte)getServerSetIndex(setIndex);
        req.lockInfo = lockInfo;

        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Subscribed in the constructor rather than OnEnter, so it responds even while the temple UI
    /// is closed. It records the gems on the bag item for the popup, then asks to move the item
    /// into the temple slot that matches its equipment position in the current set.
    /// </summary>
    private void HandleOnEquipGatherEquipReq(UIItem fromBag, UIItem toEquipHole)
    {
        if (m_offGemList == null)
        {
            m_offGemList = new List<UIItem>(3);
        }
        else
        {
            // Reused per request, so gems from an earlier equip that never got a success reply are
            // dropped here.
            m_offGemList.Clear();
        }

        //穿戴神器后，宝石会被摘下来，需要把摘下来的宝石放到背包中
        if (fromBag.GemSlots != null)
        {
            int gemSlotNum = fromBag.GemSlots.Length;
            UIGemSlot gemSlot = null;
            for (int i = 0; i < gemSlotNum; i++)
            {
                gemSlot = fromBag.GemSlots[i];
                if (gemSlot != null && gemSlot.GemID > 0)
                {
                    // Built locally for the popup only, with count 1 and the gem id as item type.
                    ItemInMsg_CSharp itemMsg = new ItemInMsg_CSharp();
                    itemMsg.itemDurableOrNum = 1;
                    itemMsg.itemType = (ushort)gemSlot.GemID;
                    UIItem offGem = new UIItem();
                    offGem.itemMsgRef = itemMsg;
                    offGem.bagType = BagType.Bag_Ruby;
                    offGem.Level = itemMsg.itemLev;
                    offGem.Count = (int)itemMsg.itemDurableOrNum;
                    offGem.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(itemMsg.itemType);
                    m_offGemList.Add(offGem);
                }
            }
        }

        CGMoveItemRequest req = new CGMoveItemRequest();
        req.rgnSrc = (byte)E_ITEMOP_REGION_CSharp.BAG;
        req.slotSrc = (byte)fromBag.Index;
        req.itemSrc = fromBag.itemMsgRef;
        req.rgnTgt = (byte)E_ITEMOP_REGION_CSharp.TEMPLE;
        int emptySlot = BagManager.Instance().getEmptySlot();
        // The target slot comes from the item's configured equipment position, not from the hole
        // the item was dropped on.
        req.slotTgt = (byte)equipSlotToTempleSlot(fromBag.Cfg.equip_pos, getServerSetIndex(m_curSetIndex));

        if (null == toEquipHole)
        {
            // An empty target hole is sent as the blank placeholder item.
            req.itemTgt = m_emptyItemInMsg;
        }
        else
        {
            req.itemTgt = toEquipHole.itemMsgRef;
        }
        req.bagType = 0;

        m_from = fromBag;
        m_to = toEquipHole;
        m_isMoving = true;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Maps a 1-based configured equipment position to a temple slot in the given set. Positions
    /// outside the five handled types give 0 with no set offset. HandleOnMoveItemRes passes set 0
    /// to get the position within a set.
    /// </summary>
    private int equipSlotToTempleSlot(int equipSlot, int setIndex)
    {
        E_UI_ITEM_CFG_EQUIP equipType = (E_UI_ITEM_CFG_EQUIP)(equipSlot - 1);
        // Same offset rule as SLOT_NUM * set index, written with the literal.
        int setOffset = setIndex * 5;
        int templeSlotCell = 0;
        switch (equipType)
        {
            case E_UI_ITEM_CFG_EQUIP.HELMET:
                templeSlotCell = (int)E_UI_ITEMS_EQUIP.Head + setOffset;
                break;
            case E_UI_ITEM_CFG_EQUIP.CHEST:
                templeSlotCell = (int)E_UI_ITEMS_EQUIP.Clothes + setOffset;
                break;
            case E_UI_ITEM_CFG_EQUIP.WEAPON:
                templeSlotCell = (int)E_UI_ITEMS_EQUIP.Weapon + setOffset;
                break;
            case E_UI_ITEM_CFG_EQUIP.GLOVE:
                templeSlotCell = (int)E_UI_ITEMS_EQUIP.Gloves + setOffset;
                break;
            case E_UI_ITEM_CFG_EQUIP.SHOE:
                templeSlotCell = (int)E_UI_ITEMS_EQUIP.Shoes + setOffset;
                break;
        }
        return templeSlotCell;
    }

    private void HandleOnEquipGatherSelectSkillReq(int setIndex, int skillId)
    {
        CGMobileEquipGatherSelectSkillReq req = new CGMobileEquipGatherSelectSkillReq();
        req.setIndex = (byte)getServerSetIndex(setIndex);
        req.skillId = (ushort)skillId;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Role id minus ROLE_ID_MASK is the UI set position, for example 402 gives index 2 in both
    /// m_displayList and m_templeDataList. An existing display only replays its show animation.
    /// Otherwise a display is built from the set's equipment, with the job's default equipment
    /// filling empty slots.
    /// </summary>
    private void HandleOnCreateRoleById(int roleId)
    {
        //uid减掉一个偏移offset=400,作为索引来使用
        int uid = roleId;
        int idx = roleId - ROLE_ID_MASK;

        RoleDisplay display = m_displayList[idx];
        if (null == display)
        {
            EquipTempleData curData = m_templeDataList[idx];

            UIItem[] arrEquip = curData.arrEquip;
            if (null == arrEquip)
            {
                // Equipment for this set has not arrived yet, so nothing is cached and a later
                // call tries again.
                return;
            }
            display = new RoleDisplay();
            RoleDisplayConfig config = new RoleDisplayConfig();
            // Read by index 0 to 4 as weapon, head, clothes, gloves and shoes defaults, in that
            // order.
            int[] arrJobEquipList = GatherEquipConfigManager.Instance().getJobEquipList(curData.equip_limit_level, (E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
            ItemInMsg_CSharp msgInWork = arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon] == null ? m_emptyItemInMsg : arrEquip[(int)E_UI_ITEMS_EQUIP.Weapon].itemMsgRef;
            // Item type 0 means an empty slot, whether from a null hole or from the placeholder,
            // so the job default is shown instead.
            config.weaponID = msgInWork.itemType == 0 ? arrJobEquipList[0] : msgInWork.itemType;
            config.weaponLevel = msgInWork.itemLev;
            msgInWork = arrEquip[(int)E_UI_ITEMS_EQUIP.Head] == null ? m_emptyItemInMsg : arrEquip[(int)E_UI_ITEMS_EQUIP.Head].itemMsgRef;
            config.headID = msgInWork.itemType == 0 ? arrJobEquipList[1] : msgInWork.itemType;
            config.headLevel = msgInWork.itemLev;
            msgInWork = arrEquip[(int)E_UI_ITEMS_EQUIP.Clothes] == null ? m_emptyItemInMsg : arrEquip[(int)E_UI_ITEMS_EQUIP.Clothes].itemMsgRef;
            config.clothID = msgInWork.itemType == 0 ? arrJobEquipList[2] : msgInWork.itemType;
            config.clothLevel = msgInWork.itemLev;
            msgInWork = arrEquip[(int)E_UI_ITEMS_EQUIP.Gloves] == null ? m_emptyItemInMsg : arrEquip[(int)E_UI_ITEMS_EQUIP.Gloves].itemMsgRef;
            config.glovesID = msgInWork.itemType == 0 ? arrJobEquipList[3] : msgInWork.itemType;
            config.glovesLevel = msgInWork.itemLev;
            msgInWork = arrEquip[(int)E_UI_ITEMS_EQUIP.Shoes] == null ? m_emptyItemInMsg : arrEquip[(int)E_UI_ITEMS_EQUIP.Shoes].itemMsgRef;
            config.shoesID = msgInWork.itemType == 0 ? arrJobEquipList[4] : msgInWork.itemType;
            config.shoesLevel = msgInWork.itemLev;
            display.uid = (ulong)uid;
            int resId = MyPlayerInfo.Instance().getRoleClass(MyPlayerInfo.Instance().RoleID);
            display.CreateActor(resId + 1, (ulong)uid, config, RoleUI.DisplayType.Temple);
            m_displayList[idx] = display;
        }
        else
        {
            display.PlayShowAnim(false);
        }
    }
    /// <summary>
    /// Destroys the actor's game object if one exists. The slot is nulled even when no display was
    /// there.
    /// </summary>
    private void HandleOnDeleteRoleById(int roleId)
    {
        int idx = roleId - ROLE_ID_MASK;
        RoleDisplay display = m_displayList[idx];
        if (null != display)
        {
            display.Clear();
            if (null != display.Actor)
            {
                GameObject.DestroyObject(display.Actor.gameObject);
            }
        }
        m_displayList[idx] = null;
    }
    #endregion

    #region 购买响应
    /// <summary>
    /// Passes the purchase straight to the server; it is only handled while the temple UI is
    /// entered.
    /// </summary>
    private void HandleBuyMallGoodsRequest(uint goodsId, uint goodsCount, uint itemID, uint cost, bool isAutoBuy)
    {
        CGMobileBuyMallGoodsReq request = new CGMobileBuyMallGoodsReq();

        request.goodsId = goodsId;
        request.goodsCount = goodsCount;

        request.itemId = itemID;
        request.totalCost = cost;

        //added for auto buy
        request.autoBuyGoods = isAutoBuy;

        NetworkProxy.SendMsg(request, true, false);
    }

    private void HandleOnEquipGatherPickRewardReq(int setIndex, int level)
    {
        CGMobileEquipGatherPickRewardReq req = new CGMobileEquipGatherPickRewardReq();
        req.level = (byte)level;
        // Converted from the UI position to the server set index, like the other requests.
        req.setIndex = (byte)getServerSetIndex(setIndex);
        NetworkProxy.SendMsg(req, true, false);
    }
    #endregion
    #region 协议处理
    /// <summary>
    /// Base info may arrive in pages. Each page appends sets up to SET_NUM in total, and the page
    /// marked isEnd turns them into m_templeDataList. The sets are sorted and pushed to the UI at
    /// that point only if it is showing; otherwise OnEnter does it.
    /// </summary>
    private void HandleOnEquipGatherBaseInfoRst(DBEquipGatherInfo baseInfo, int pageIndex, bool isEnd)
    {
        if (null == baseInfo)
        {
            return;
        }
        m_myInfo = baseInfo;

        m_curSkillID = baseInfo.selectedSkillId;
        int rawSetIndex = baseInfo.selectSetIndex;
        // 255 marks a default selection; m_curSetIndex then keeps its earlier value.
        if (rawSetIndex != 255)
        {
            m_curSetIndex = rawSetIndex;
        }
        else
        {
            m_isDefault = true;
        }


        //部分一次性下发过来,需要自己进行切分
        if (null == m_tempTempleDataList)
        {
            m_tempTempleDataList = new List<EquipTempleData>();
        }
        int arrLen = m_myInfo.gatherSet.Length;
        EquipTempleData etd = null;

        for (int i = 0; i < arrLen; i++)
        {
            // The cap counts all pages together, so sets past SET_NUM are dropped.
            if (m_tempTempleDataList.Count >= SET_NUM)
            {
                break;
            }
            // The running count becomes the set's server index, so sets are numbered in arrival
            // order.
            etd = genTempleData(m_myInfo.gatherSet[i], m_tempTempleDataList.Count);
            m_tempTempleDataList.Add(etd);
            // Decodes the same flags genTempleData already decoded. Example: flag 5 (binary 101)
            // gives arrHasGot[0] and [2] true and the rest false.
            etd.arrHasGot = new bool[SLOT_NUM + 2];
            //把收到的flag变为数字,和客户端一致.
            byte flag = baseInfo.gatherSet[i].pickRewardFlags;
            int bitCnt = PROP_LVL;
            for (int idx = 0; idx < bitCnt; idx++)
            {
                etd.arrHasGot[idx] = ((flag >> idx) & 1) == 1 ? true : false;
            }
        }

        // Reset on every page, so equipment replies are counted afresh after new base info.
        m_totalSet = 0;
        if (true == isEnd)
        {
            m_templeDataList = m_tempTempleDataList.ToArray();
            m_tempTempleDataList.Clear();

            if (ComponentSingleton<EquipTempleUI>.Ins.IsShow)
            {
                resortEquipTempleData(m_templeDataList);
                // Turns the raw server index into a UI position after sorting; 255 finds no match
                // and gives -1.
                m_curSetIndex = getUISetIndex(rawSetIndex);

                GUIGlobalEvent.Instance().InitEquipTempleData(m_templeDataList, m_isDefault ? -1 : m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);
            }
        }



    }

    /// <summary>
    /// Builds one set from server data. Each attribute is a ushort with the type in the high byte
    /// and the value in the low byte, for example 0x0312 gives type 3 and value 18. arrEquip stays
    /// null until that set's equipment reply arrives.
    /// </summary>
    private EquipTempleData genTempleData(SingleEquipGatherData gatherData, int idx)
    {
        EquipTempleData etd = new EquipTempleData();
        etd.arrEquip = null;
        int ArrLen = gatherData.attrs.Length;
        etd.arrProperty = new EquipTempleProperty[ArrLen];
        EquipTempleProperty property = null;
        int svrLvl = gatherData.currentLevel;
        for (int i = 0; i < ArrLen; i++)
        {
            property = new EquipTempleProperty();
            ushort dp = gatherData.attrs[i];
            int type = (dp >> 8) & 0xff;
            int val = dp & 0xff;
            property.eProperty = EquipConfigManager.Instance().changeAttachAttrTypeToProp((uint)type);
            property.value = val;
            property.level = svrLvl;
            etd.arrProperty[i] = property;
        }

        //套装领奖的状态在对应属性的位置保存
        etd.arrHasGot = new bool[SLOT_NUM + 2];
        //把收到的flag变为数字,和客户端一致.
        byte flag = gatherData.pickRewardFlags;
        int bitCnt = PROP_LVL;
        for (int i = 0; i < bitCnt; i++)
        {
            etd.arrHasGot[i] = ((flag >> i) & 1) == 1 ? true : false;
        }

        // Takes the whole first packed attribute entry, not its low byte; attrs must not be empty.
        etd.stars = gatherData.attrs[0];
        // Set ids in the config are 1-based, hence idx + 1; the level argument is 5.
        GatherConfig conf = GatherConfigManager.Instance().GetGatherConfigFromCSV(idx + 1, 5);
        if (conf != null)
        {
            etd.open_level = conf.openLevel;
            etd.equip_limit_level = conf.levelLimit;

            etd.isVip = conf.isVip;
        }

        ArrLen = gatherData.angerSkills.Length;
        etd.lstAngry = new List<ReactSkillConfig>();
        ReactSkillConfig sk = null;
        for (int i = 0; i < ArrLen; i++)
        {
            if (gatherData.angerSkills[i] != 0)
            {
                sk = SkillConfigManager.Instance().GetSkillConfig(gatherData.angerSkills[i]);
                etd.lstAngry.Add(sk);
            }
            else
            {
                // Zero skill ids stay as null entries so list positions match the server's skill
                // slots.
                etd.lstAngry.Add(null);
            }
        }

        etd.setIndex = idx;

        etd.uiIndex = idx;
        return etd;
    }

    /// <summary>
    /// The selection fields are updated before the result is checked, so they change even on
    /// failure. Set index 255 marks the default skill and is sent to the UI as -1.
    /// </summary>
    private void HandleOnEquipGatherSelectSkillRst(int rst, byte setIndex, uint skillId)
    {
        m_curSkillID = skillId;
        m_isDefault = false;
        if (setIndex != 255)
        {
            m_curSetIndex = getUISetIndex(setIndex);
            m_isDefault = false;
        }
        else
        {
            m_defaultSkill = skillId;
            m_isDefault = true;
        }
        EMobileEquipGatherRst errCode = (EMobileEquipGatherRst)rst;
        switch (errCode)
        {
            case EMobileEquipGatherRst.E_MOBILE_EQUIP_GATHER_OK:

                GUIGlobalEvent.Instance().EquipGatherSelectSkillRst(m_isDefault ? -1 : m_curSetIndex, (int)m_curSkillID, true);
                break;
            default:
                GUIGlobalEvent.Instance().EquipGatherSelectSkillRst(m_isDefault ? -1 : m_curSetIndex, (int)m_curSkillID, false);
                Helper.ShowOpFeedback(rst);
                break;

        }
    }

    /// <summary>
    /// The server's set index is turned into a UI position before the UI is told.
    /// </summary>
    private void HandleOnEquipGatherExerciseRst(int rst, byte setIndex)
    {
        m_curSetIndex = getUISetIndex(setIndex);
        EMobileEquipGatherRst errCode = (EMobileEquipGatherRst)rst;
        switch (errCode)
        {
            case EMobileEquipGatherRst.E_MOBILE_EQUIP_GATHER_OK:

                GUIGlobalEvent.Instance().EquipGatherExerciseRst(m_curSetIndex, true);

                break;
            default:
                GUIGlobalEvent.Instance().EquipGatherExerciseRst(m_curSetIndex, false);
                Helper.ShowOpFeedback(rst);
                break;
        }
    }

    /// <summary>
    /// 当有装备增减的时候发送通知.
    /// 当修炼以后发送通知.
    /// </summary>
    /// <param name="setIndex"></param>
    /// <param name="data"></param>
    private void HandleOnEquipGatherDataChangeRst(byte setIndex, SingleEquipGatherData data)
    {
        m_curGatherData = data;
        // setIndex is the server index; m_curSetIndex stores the UI position.
        m_curSetIndex = getUISetIndex(setIndex);
        m_isEquipFull = checkEquipFull();
        // The old entry is read before it is replaced, so its equipment and levels are available
        // for the bonus removal.
        EquipTempleData eqTempleData = m_templeDataList[m_curSetIndex];
        UIItem[] arrUI = eqTempleData.arrEquip;

        if (m_isEquipFull)
        {
            removeFullSetBonus(eqTempleData, getMinimumLevel(eqTempleData));
            // While a move is pending, the move reply decides whether the bonus applies again.
            m_isEquipFull = !m_isMoving;
        }


        // genTempleData receives the server index, so etd.setIndex stays the server index while
        // uiIndex is set to the UI position.
        EquipTempleData etd = genTempleData(data, setIndex);
        m_templeDataList[m_curSetIndex] = etd;
        etd.uiIndex = m_curSetIndex;
        etd.stars = data.attrs[0];

        // The change data carries no equipment, so the existing array is carried over.
        etd.arrEquip = arrUI;
        // Per-item entries are rebuilt here, but this method does not add them to or remove them
        // from the player totals.
        etd.arrEquipProp = CalculatePropertyByEquip(setIndex, etd);

        if (!m_isMoving && m_isEquipFull)
        {
            etd.strengthLevel = getMinimumLevel(etd);
            addToProperty(etd, true);
            calcuEquipAttachAttrs(etd, null);
        }
        // 当有装备增减的时候,在移动包的response中进行通知.
        if (m_isMoving)
        {
            // During a move, the move reply sends the refresh.
            return;
        }
        GUIGlobalEvent.Instance().RefreshEquipTempleData(etd);
    }

    /// <summary>
    /// 收到设置中1套神器装备的信息
    /// 转化后直接显示到UI
    /// </summary>
    /// <param name="setIndex"></param>
    /// <param name="equipList"></param>
    private void HandleOnEquipGatherEquipInfoRst(byte setIndex, ItemInMsg_CSharp[] equipList)
    {
        // setIndex is the server index; values past the configured set count are ignored.
        if (setIndex >= SET_NUM)
        {
            return;
        }
        int finalIdx = getUISetIndex(setIndex);
        EquipTempleData etd = m_templeDataList[finalIdx];
        int ArrLen = equipList.Length;
        etd.arrEquip = new UIItem[ArrLen];
        UIItem ui = null;
        ItemInMsg_CSharp msg;
        int minimumLevel = 0;
        bool isEquipFull = true;
        for (int i = 0; i < ArrLen; i++)
        {
            msg = equipList[i];
            // A slot counts as filled only when both the item type and the unique id are nonzero.
            if (msg.itemType != 0 && msg.itemUID != 0)
            {
                ui = genUIItem(msg, i);
                etd.arrEquip[i] = ui;
                // 0 marks "no minimum yet". Example: levels 8, 6, 9, 7, 6 give 6; one empty slot
                // also makes the set not full.
                if (minimumLevel == 0)
                {
                    minimumLevel = ui.Level;
                }
                else
                {
                    if (minimumLevel > ui.Level)
                    {
                        minimumLevel = ui.Level;
                    }
                }
            }
            else
            {
                etd.arrEquip[i] = null;
                isEquipFull = false;
            }
        }

        if (isEquipFull)
        {
            etd.strengthLevel = minimumLevel;
        }
        else
        {
            // A set that is not full gets strength level 0 for the config lookup below.
            etd.strengthLevel = 0;
        }

        GatherConfig gatherConf = GatherConfigManager.Instance().GetGatherConfigFromCSV(etd.setIndex + 1, etd.strengthLevel);
        // A skill is picked only when none is selected; if the level has no skill of its own, the
        // previous level's skill is used.
        if (isEquipFull && m_curSkillID == 0)
        {
            if (gatherConf.skillId > 0)
            {
                m_curSkillID = (uint)gatherConf.skillId;
            }
            else
            {
                //当前套装的神技ID为空时 默认为上一级
                m_curSkillID = (uint)gatherConf.prevSkillId;
            }
        }
        // Per-item bonuses apply even when the set is not full. The full-set bonus needs every
        // slot filled and a lowest level of at least SLOT_NUM, the first level addToProperty counts.
        etd.arrEquipProp = CalculatePropertyByEquip(setIndex, etd);
        for (int i = 0; i < etd.arrEquipProp.Length; i++)
        {
            addToPropertySingle(etd.arrEquipProp[i], true);
        }

        // Example: lowest level 7 adds the full-set rows for levels 7, 6 and 5; lowest level 4
        // adds none.
        if (minimumLevel >= SLOT_NUM && isEquipFull)
        {
            addToProperty(etd, true);
            calcuEquipAttachAttrs(etd, gatherConf);
        }

        m_totalSet++;
        if (m_totalSet == EquipTempleManager.SET_NUM)
        {
            if (ComponentSingleton<EquipTempleUI>.Ins.IsShow)
            {
                // InitEquipTempleData sorts the list again before the UI event.
                InitEquipTempleData(m_templeDataList, m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);
            }
            GUIGlobalEvent.Instance().InitEquipTempleNotification(m_templeDataList);

        }
    }

    /// <summary>
    /// One entry per slot, null for an empty slot. When there is no equipment at all it returns
    /// SLOT_NUM nulls.
    /// </summary>
    private EquipTempleProperty[] CalculatePropertyByEquip(int setIndex, EquipTempleData etd)
    {
        if (null == etd || null == etd.arrEquip)
        {
            return new EquipTempleProperty[SLOT_NUM];
        }
        int ArrLen = etd.arrEquip.Length;
        EquipTempleProperty[] arrPropeties = new EquipTempleProperty[ArrLen];
        for (int i = 0; i < ArrLen; i++)
        {
            arrPropeties[i] = genEtpByUItem(setIndex, etd.arrEquip[i], i);
        }
        return arrPropeties;
    }

    /// <summary>
    /// Looks up the set config for the item's level and picks the attribute for its slot position.
    /// A null item or a missing config gives null, which addToPropertySingle skips.
    /// </summary>
    private EquipTempleProperty genEtpByUItem(int setIndex, UIItem item, int pos)
    {
        if (null != item)
        {
            EquipTempleProperty etp = new EquipTempleProperty();
            GatherConfig conf = GatherConfigManager.Instance().GetGatherConfigFromCSV(setIndex + 1, item.Level);
            if (null == conf)
            {
                return null;
            }
            E_PROPERTY eProprety = E_PROPERTY.NONE;
            int value = 0;
            switch (pos)
            {
                case (int)E_UI_ITEMS_EQUIP.Head:
                    eProprety = EquipConfigManager.Instance().changeAttachAttrTypeToProp((uint)conf.head_attr);
                    value = conf.head_attr_value;
                    break;
                case (int)E_UI_ITEMS_EQUIP.Weapon:
                    eProprety = EquipConfigManager.Instance().changeAttachAttrTypeToProp((uint)conf.weap_attr);
                    value = conf.weap_attr_value;
                    break;
                case (int)E_UI_ITEMS_EQUIP.Clothes:
                    eProprety = EquipConfigManager.Instance().changeAttachAttrTypeToProp((uint)conf.cloth_attr);
                    value = conf.cloth_attr_value;
                    break;
                case (int)E_UI_ITEMS_EQUIP.Gloves:
                    eProprety = EquipConfigManager.Instance().changeAttachAttrTypeToProp((uint)conf.hand_attr);
                    value = conf.hand_attr_value;
                    break;
                case (int)E_UI_ITEMS_EQUIP.Shoes:
                    eProprety = EquipConfigManager.Instance().changeAttachAttrTypeToProp((uint)conf.shoe_attr);
                    value = conf.shoe_attr_value;
                    break;
            }
            etp.eProperty = eProprety;
            etp.value = value;
            etp.level = item.Level;
            // Quality feeds the HUMAN2 tuning and scaling in addToPropertySingle.
            etp.quality = item.Cfg.quality;
            return etp;
        }
        return null;
    }

    /// <summary>
    /// Count is always 1. Stones and attaches are refreshed so that calcuEquipAttachAttrs can read
    /// Attaches.
    /// </summary>
    private UIItem genUIItem(ItemInMsg_CSharp itemMsg, int idx)
    {
        UIItem uiItem = new UIItem();

        uiItem.itemMsgRef = itemMsg;
        uiItem.Index = idx;
        uiItem.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(itemMsg.itemType);
        uiItem.Count = 1;
        uiItem.Level = itemMsg.itemLev;
        uiItem.refreshStones();
        uiItem.refreshAttaches();
        uiItem.EquipSlot = BagManager.GetItemEquipSlot(uiItem.Cfg, 0, BagType.Bag_Normal);
        return uiItem;
    }

    /// <summary>
    /// 移动物品的回应.建立套装的代码也要放在这里.
    /// </summary>
    /// <param name="response"></param>
    private void HandleOnMoveItemRes(int response, int bagType, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt, int rgnSrc, int rgnTgt, byte slotSrc, byte slotTgt)
    {
        if (!m_isMoving)
        {
            return;
        }
        RunItemErrorCode_CSharp errCode = (RunItemErrorCode_CSharp)response;
        ///显示在  哪个套装 中的装备
        EquipTempleData curTemplateData = m_templeDataList[m_curSetIndex];
        if (errCode == RunItemErrorCode_CSharp.TYPE_SUCCESS)
        {
            GatherConfig gatherCfg;
            E_ITEMOP_REGION_CSharp region_target = (E_ITEMOP_REGION_CSharp)rgnTgt;
            if (region_target == E_ITEMOP_REGION_CSharp.STORAGE)
            {
                // Recorded before the swap, because removal must use the level the bonus was added
                // with: with lowest level 6, rows 6 and 5 were added and must be subtracted.
                int currMinLvl = getMinimumLevel(curTemplateData);
                // Set 0 gives the position within a set rather than a global temple slot.
                int toSlot = equipSlotToTempleSlot(m_from.Cfg.equip_pos, 0);
                int oldIndex = m_from.Index;
                m_from.Index = toSlot;
                m_from.itemMsgRef = itemSrc;
                m_from.refreshStones();
                m_from.checkBind();
                bool isFullBeforeWear = checkEquipFull();
                // Skipped when a data-change reply for this move has already removed the bonus and
                // cleared m_isEquipFull.
                if (isFullBeforeWear && m_isEquipFull)
                {
                    removeFullSetBonus(curTemplateData, currMinLvl);
                }
                // Subtracts the bonus of the item being replaced before the new item's bonus is
                // added.
                addToPropertySingle(curTemplateData.arrEquipProp[toSlot], false);
                curTemplateData.arrEquip[toSlot] = m_from;
                //计算被替换上去的装备生成的temple属性.
                curTemplateData.arrEquipProp[toSlot] = genEtpByUItem(curTemplateData.setIndex, m_from, toSlot);
                addToPropertySingle(curTemplateData.arrEquipProp[toSlot], true);
                if (m_to != null)
                {
                    m_to.Index = oldIndex;
                    // The swapped-out item takes the bag cell the equipped item left.
                    BagManager.Instance().bagCells[oldIndex] = m_to;
                    m_to.itemMsgRef = itemTgt;
                    m_to.refreshStones();
                    m_to.checkBind();
                }
                else
                {
                    BagManager.Instance().bagCells[oldIndex] = null;
                }
                m_isEquipFull = checkEquipFull();

                if (m_isEquipFull)
                {
                    curTemplateData.strengthLevel = getMinimumLevel(curTemplateData);
                    //属性修改
                    addToProperty(curTemplateData, true);
                    calcuEquipAttachAttrs(curTemplateData, null);
                    GUIGlobalEvent.Instance().RefreshEquipTempleData(curTemplateData);
                    // With no skill selected, the set's skill for its lowest level is chosen and
                    // sent to the server as the selection.
                    if (m_curSkillID == 0)
                    {
                        int minLvl = getMinimumLevel(curTemplateData);
                        gatherCfg = GatherConfigManager.Instance().GetGatherConfigHaveSkill(curTemplateData.setIndex + 1, minLvl);

                        if (null != gatherCfg)
                        {
                            if (gatherCfg.skillId > 0)
                            {
                                m_curSkillID = (uint)gatherCfg.skillId;
                            }
                            else
                            {
                                //当前套装的神技ID为空时 默认为上一级
                                m_curSkillID = (uint)gatherCfg.prevSkillId;
                            }
                        }
                        HandleOnEquipGatherSelectSkillReq(m_curSetIndex, (int)m_curSkillID);
                        if (ComponentSingleton<EquipTempleUI>.Ins.IsShow)
                        {
                            GUIGlobalEvent.Instance().InitEquipTempleData(m_templeDataList, m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);
                        }
                    }
                }
                else
                {
                    GUIGlobalEvent.Instance().RefreshEquipTempleData(curTemplateData);
                    //卸掉神技
                    if (isFullBeforeWear)
                    {
                        gatherCfg = GatherConfigManager.Instance().GetGatherConfigFromCSV(curTemplateData.setIndex + 1, currMinLvl);
                        if (m_curSkillID == gatherCfg.skillId)
                        {
                            m_curSkillID = 0;
                            if (ComponentSingleton<EquipTempleUI>.Ins.IsShow)
                            {
                                GUIGlobalEvent.Instance().InitEquipTempleData(m_templeDataList, m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);
                            }
                        }
                    }
                }

                if (m_offGemList != null && m_offGemList.Count > 0)
                {
                    GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(m_offGemList.ToArray());
                    GUIGlobalEvent.Instance().SetGetItemPopupTitle(GUIHelper.ParseStringTable(1050135));
                    m_offGemList.Clear();
                }
            }
            else
            {
                // In this branch m_from is the temple hole item, so its Index is the position
                // within the set and slotTgt is the bag slot it lands in.
                int currMinLvl = getMinimumLevel(curTemplateData);
                bool isFullBeforeUnWear = checkEquipFull();
                int bagPos = m_from.Index;
                m_from.Index = (int)slotTgt;
                curTemplateData.arrEquip[bagPos] = null;
                addToPropertySingle(curTemplateData.arrEquipProp[bagPos], false);
                curTemplateData.arrEquipProp[bagPos] = null;
                m_from.itemMsgRef.itemFlags = itemSrc.itemFlags;
                m_from.checkBind();
                // The bag gets a new UI item built from the server's copy; m_from is not reused as
                // the bag cell.
                UIItem ui = BagManager.Instance().genUIItem(itemSrc, (uint)m_from.Index, 0);
                BagManager.Instance().bagCells[m_from.Index] = ui;
                // The full-set bonus is removed here unless a DataChangeRst that came first has
                // already removed it.
                if (isFullBeforeUnWear && m_isEquipFull)
                {
                    removeFullSetBonus(curTemplateData, currMinLvl);
                }
                // An unequip always leaves the set not full.
                m_isEquipFull = false;

                if (isFullBeforeUnWear)
                {
                    gatherCfg = GatherConfigManager.Instance().GetGatherConfigFromCSV(curTemplateData.setIndex + 1, currMinLvl);
                    if (m_curSkillID == gatherCfg.skillId)
                    {
                        m_curSkillID = 0;
                        if (ComponentSingleton<EquipTempleUI>.Ins.IsShow)
                        {
                            GUIGlobalEvent.Instance().InitEquipTempleData(m_templeDataList, m_curSetIndex, (int)m_curSkillID, (int)m_myInfo.defaultSkillId);
                        }
                    }
                }
                GUIGlobalEvent.Instance().RefreshEquipTempleData(curTemplateData);
                GUIGlobalEvent.Instance().AddItemToBag(m_from.Index, BagType.Bag_Normal, ui);
            }

            GUIGlobalEvent.Instance().RefreshEquipTempleNotification();
        }
        else
        {

            Helper.ShowOpFeedback(response);
            //回滚之前清空属性和神技.
            cleanProperty();
            init();
        }
        // Cleared on both outcomes so the next move reply is accepted only for a new request.
        m_isMoving = false;
    }

    /// <summary>
    /// Checks the current UI set. An arrEquip with every slot set, including a zero-length one,
    /// counts as full; the set's arrEquip must not be null.
    /// </summary>
    private bool checkEquipFull()
    {
        if (null == m_templeDataList)
        {
            Logger.LogError("checkEquipFull m_templeDataList is Null");
            return false;
        }
        EquipTempleData etd = m_templeDataList[m_curSetIndex];
        if (etd == null)
        {
            return false;
        }
        int ArrLen = etd.arrEquip.Length;
        UIItem cell = null;
        for (int i = 0; i < ArrLen; i++)
        {
            cell = etd.arrEquip[i];
            if (null == cell)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 取得合成套装中装备的神器等级最小的那一个.
    /// </summary>
    /// <returns></returns>
    public int getMinimumLevel(EquipTempleData etd)
    {
        int ArrLen = etd.arrEquip.Length;
        UIItem cell = null;
        int minimumLevel = 0;
        for (int i = 0; i < ArrLen; i++)
        {
            cell = etd.arrEquip[i];
            if (null != cell)
            {
                if (minimumLevel == 0)
                {
                    minimumLevel = cell.Level;
                }
                else
                {
                    if (minimumLevel > cell.Level)
                    {
                        minimumLevel = cell.Level;
                    }
                }
            }
        }
        return minimumLevel;
    }

    private void HandleOnEquipGatherPickRewardRst(int rst, byte level, byte setIndex)
    {
        EMobileEquipGatherRst errCode = (EMobileEquipGatherRst)rst;
        switch (errCode)
        {
            case EMobileEquipGatherRst.E_MOBILE_EQUIP_GATHER_OK:
                GUIGlobalEvent.Instance().EquipGatherPickRewardRst(true, setIndex, level);
                break;
            default:
                // Failure shows a message only; the UI event fires on success alone.
                Helper.showOpMsg(rst);
                break;
        }
    }
    #endregion

    #region 属性存储和显示区域.
    /// <summary>
    /// 将满神器以后产生的套装属性加入到总属性当中,
    /// </summary>
    /// <param name="addOrRemove">true 即为 加入总属性,false 为剔除.</param>
    private void addToProperty(EquipTempleData etd, bool addOrRemove)
    {
        PlayerProperty mypro = MyPlayerInfo.Instance().Property;
        E_PROPERTY pro = E_PROPERTY.NONE;
        float prVal = 0;
        float prScaleVal = 0;
        float value = 0;
        float scaleVal = 0;
        float scaleVal2 = 0;
        int strLevel = etd.strengthLevel;
        GatherConfig gc = null;
        for (int i = strLevel; i >= SLOT_NUM; i--)
        {
            gc = GatherConfigManager.Instance().GetGatherConfigFromCSV(etd.setIndex + 1, i);
            // Levels whose row has no attribute type add nothing.
            if (gc.full_add_attr_type != E_PROPERTY.NONE)
            {
                pro = gc.full_add_attr_type;
                value = gc.full_add_attr;
                prVal = mypro.getProperty(E_PROPERTY_ITEM_TYPE.TEMPLE, pro);
                prScaleVal = mypro.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE, pro);
                scaleVal = PropertyForShow.tuneProperty(value, E_PropertyScaleType.HUMAN, (uint)pro);
                scaleVal2 = PropertyForShow.scaleProperty(value, E_PropertyScaleType.HUMAN, (uint)pro);

                if (addOrRemove)
                {
                    mypro.setProperty(E_PROPERTY_ITEM_TYPE.TEMPLE, pro, prVal + scaleVal, true);
                    mypro.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE, pro, prScaleVal + scaleVal2);
                }
                else
                {
                    mypro.setProperty(E_PROPERTY_ITEM_TYPE.TEMPLE, pro, prVal - scaleVal, true);
                    mypro.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE, pro, prScaleVal - scaleVal2);
                }

            }
        }
    }

    /// <summary>
    /// 当有装备的穿脱操作的时候.
    /// </summary>
    /// <param name="etp"></param>
    /// <param name="addOrRemove"></param>
    private void addToPropertySingle(EquipTempleProperty etp, bool addOrRemove)
    {
        if (null == etp)
        {
            return;
        }
        PlayerProperty mypro = MyPlayerInfo.Instance().Property;

        float prVal = 0;
        float prScaleVal = 0;
        float scaleVal = 0;
        float scaleVal2 = 0;
        E_PROPERTY property = etp.eProperty;
        float value = etp.value;

        prVal = mypro.getProperty(E_PROPERTY_ITEM_TYPE.TEMPLE, property);
        prScaleVal = mypro.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE, property);
        scaleVal = PropertyForShow.tuneProperty(value, E_PropertyScaleType.HUMAN2, (uint)property, etp.quality);
        scaleVal2 = PropertyForShow.scaleProperty(value, E_PropertyScaleType.HUMAN2, (uint)property, etp.quality);

        if (addOrRemove)
        {
            mypro.setProperty(E_PROPERTY_ITEM_TYPE.TEMPLE, property, prVal + scaleVal, true);
            mypro.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE, property, prScaleVal + scaleVal2);
        }
        else
        {
            mypro.setProperty(E_PROPERTY_ITEM_TYPE.TEMPLE, property, prVal - scaleVal, true);
            mypro.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE, property, prScaleVal - scaleVal2);
        }
    }

    /// <summary>
    /// Clears only the TEMPLE and SCALE_TEMPLE extended values; TEMPLE_EXT and each set's stored
    /// attribute arrays stay as they are.
    /// </summary>
    private void cleanProperty()
    {
        PlayerProperty pp = MyPlayerInfo.Instance().Property;
        pp.getPropertyItem(E_PROPERTY_ITEM_TYPE.TEMPLE).clearExtend();
        pp.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE).clearExtend();
    }

    /// <summary>
    /// Recomputes one full set's refined attachment totals. Each attachment's tuned and scaled
    /// value is multiplied by the return coefficient and summed per attribute type into the set's
    /// own arrays. Then TEMPLE_EXT is rebuilt from every set. Every slot must be filled, because
    /// each item's Attaches is read.
    /// </summary>
    private void calcuEquipAttachAttrs(EquipTempleData etd, GatherConfig gatherCfg)
    {
        if (m_refinedAttrList == null)
        {
            // Used only to copy TEMPLE_EXT for the log output.
            m_refinedAttrList = new float[68];
        }
        int starts = etd.stars;
        PlayerProperty mythPro = MyPlayerInfo.Instance().Property;
        //获取syncAttr实例，清空所有属性，重新计算
        ActorPropertyItem syncAttr = mythPro.getPropertyItem(E_PROPERTY_ITEM_TYPE.TEMPLE_EXT);
        if (gatherCfg == null)
        {
            gatherCfg = GatherConfigManager.Instance().GetGatherConfigFromCSV(etd.setIndex + 1, etd.strengthLevel);
        }
        // Example: full_return_percent 20 and exercise_add_percent 2 with 3 stars give (20 + 2 *
        // 3) / 100 = 0.26.
        float returnCoeff = (gatherCfg.full_return_percent + gatherCfg.exercise_add_percent * starts) / 100f;
        if (etd.attachAttrList == null)
        {
            //重置总神器附加属性值
            etd.attachAttrList = new float[68];
            etd.scaleAttachAttrList = new float[68];
        }
        // Cleared before summing so a recompute replaces the set's totals instead of adding to
        // them.
        Array.Clear(etd.attachAttrList, 0, etd.attachAttrList.Length);
        Array.Clear(etd.scaleAttachAttrList, 0, etd.scaleAttachAttrList.Length);

        UIItem[] arrUI = etd.arrEquip;
        UIItem ui = null;
        ItemAttach itemAtt = null;
        //重新计算附加属性,只有装备穿戴完整时才会附加
        float tempVal, scaleFloat, fTuneVal, fScaleVal;
        E_PROPERTY attrAttType;
        EquipAttachAttrSetConfig itemConfig = null;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("calcu temple_ext");
        }
        string text = string.Empty;
        for (int i = 0; i < arrUI.Length; i++)
        {
            ui = arrUI[i];
            //每个神器的附加属性加到总的附加属性里面
            ItemAttach[] attaches = ui.Attaches;
            for (int j = 0; j < attaches.Length; j++)
            {
                itemAtt = attaches[j];
                if (null == itemAtt)
                {
                    continue;
                }
                attrAttType = itemAtt.attachType;
                itemConfig = EquipConfigManager.Instance().GetAttachAttrConfigFromCSV(ui.Cfg.attach_attr_set_id, itemAtt.attachID);
                tempVal = mythPro.getProperty(E_PROPERTY_ITEM_TYPE.TEMPLE_EXT, attrAttType);
                scaleFloat = mythPro.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE_EXT, attrAttType);
                text += "\n" + attrAttType + " val:" + itemAtt.attachValue;
                fTuneVal = PropertyForShow.tuneProperty(itemAtt.attachValue, E_PropertyScaleType.REFINE, (uint)attrAttType, ui.Cfg.quality, ui.Cfg.attach_level);
                fScaleVal = PropertyForShow.scaleProperty(itemAtt.attachValue, E_PropertyScaleType.REFINE, (uint)attrAttType, ui.Cfg.quality, ui.Cfg.attach_level);
                text += " tune:" + fTuneVal + " rtn:";
                fTuneVal = fTuneVal * returnCoeff;
                text += fTuneVal;
                fScaleVal = fScaleVal * returnCoeff;
                // Summed, so items that share an attribute type all count.
                etd.attachAttrList[(int)attrAttType] += fTuneVal;
                etd.scaleAttachAttrList[(int)attrAttType] += fScaleVal;

            }
        }
        //重新计算总和 调用一次relcaculate
        recalcuProperty(-1, true);
        // Everything below only builds log text; it changes no property values.
        if (Logger.ms_bEnabled)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("calcu temple_ext val:\n" + text);
            // Copies the rebuilt TEMPLE_EXT values into m_refinedAttrList for logging.
            syncAttr.clonedList(m_refinedAttrList);;
            text = string.Empty;
            for (int i = 1; i < m_refinedAttrList.Length; i++)
            {
                text += "\n" + ((E_PROPERTY)i) + " val:" + m_refinedAttrList[i];
            }
            if (Logger.ms_bEnabled)
                Logger.Log("calcu temple_ext final:\n" + text);;
        }
    }

    /// <summary>
    /// Takes a full set's bonus off: the bonus rows up to the given lowest strength level and the
    /// refined attributes.
    /// </summary>
    private void removeFullSetBonus(EquipTempleData etd, int minimumLevel)
    {
        // Restores the level the bonus was added with, so addToProperty subtracts the same rows.
        etd.strengthLevel = minimumLevel;
        addToProperty(etd, false);
        cleanRefinedAttrList(etd, true);
    }

    /// <summary>
    /// Rebuilds TEMPLE_EXT from every other set, then zeroes this set's arrays so later rebuilds
    /// also leave it out. Index 0 is skipped, as in recalcuProperty.
    /// </summary>
    private void cleanRefinedAttrList(EquipTempleData etd, bool isRecalcu = false)
    {
        PlayerProperty mythPro = MyPlayerInfo.Instance().Property;
        //移除其他套装刷出来的属性
        recalcuProperty(etd.setIndex, true);
        //最后移除自身
        if (null != etd.attachAttrList)
        {

            for (int j = 1; j < etd.attachAttrList.Length; j++)
            {
                etd.attachAttrList[j] = 0;
                etd.scaleAttachAttrList[j] = 0;
            }
        }
    }

    /// <summary>
    /// 重新计算套装的单系附加属性
    /// </summary>
    /// <param name="excludeIdx">不参与计算的套装索引</param>
    private void recalcuProperty(int excludeIdx, bool isRecalcu = false)
    {
        PlayerProperty mythPro = MyPlayerInfo.Instance().Property;
        ActorPropertyItem syncAttr = mythPro.getPropertyItem(E_PROPERTY_ITEM_TYPE.TEMPLE_EXT);
        syncAttr.clearExtend();
        ActorPropertyItem scaleSyncAttr = mythPro.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_TEMPLE_EXT);
        scaleSyncAttr.clearExtend();
        EquipTempleData etd = null;
        E_PROPERTY prop = E_PROPERTY.NONE;
        for (int k = 0; k < m_templeDataList.Length; k++)
        {
            etd = m_templeDataList[k];
            if (etd != null && etd.attachAttrList != null && etd.setIndex != excludeIdx)
            {
                for (int i = 1; i < etd.attachAttrList.Length; ++i)
                {
                    prop = (E_PROPERTY)i;
                    syncAttr.setProperty(prop, syncAttr.getProperty(prop) + etd.attachAttrList[i]);
                    scaleSyncAttr.setProperty(prop, scaleSyncAttr.getProperty(prop) + etd.scaleAttachAttrList[i]);
                }
            }
        }

        if (isRecalcu)
        {
            mythPro.relcaculateAll();
        }
    }
    #endregion
    //初始化一个空白背包格.
    private ItemInMsg_CSharp m_emptyItemInMsg;
    /// <summary>
    /// Scratch buffer of 68 values, filled only for logging in calcuEquipAttachAttrs.
    /// </summary>
    private float[] m_refinedAttrList;
}
