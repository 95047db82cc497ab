/*
 * Keeps the local player's skills on two pages, turns skill UI events into server requests, and
 * applies the server replies to the skill lists, the equip slots, the remaining points and the
 * passive property bonuses. OnEnter subscribes the UI handlers and shows the skill UI; when no
 * list is loaded, requestAllSkill subscribes the reply handlers and asks the server for
 * everything. Each request handler records pending state (m_curSkill, m_unequipSlot, the swap
 * slots, m_changePage) that its matching reply handler reads back, so each reply is only
 * meaningful after its own request. Passive bonuses live in the PSKILL property item through
 * addToProperty: the old level's bonus is removed before a config changes and the new one is added
 * after. OnReset unsubscribes the reply handlers and drops the singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Games.ActorPolicy;

/// <summary>
/// 用于主管技能的基础数据：
/// 提供技能被点数 查看被点数情况 装备 脱装备 查看已装备技能
/// </summary>
public class SkillManager : ICommonManager
{        
    /// <summary>
    /// Each page's list holds 12 entries: indices 0 to 5 are active skills and 6 to 11 are passive
    /// skills. cleanSkillProperty and switchSkillPageAddProperty start at SKILL_ACTIVE_NUM so that
    /// they walk only the passive skills.
    /// </summary>
    private const int SKILL_ACTIVE_NUM = 6;
    private const int SKILL_PASSIVE_NUM = 6;
    /// <summary>
    /// Sizes each page's equip array; slot numbers from the server and the UI index that array
    /// directly.
    /// </summary>
    private const int EQUIP_SKILL_SLOT = 3;
    /// <summary>
    /// Number of pages. init allocates this many and LevelUp adds points to every one of them.
    /// </summary>
    private const int SKILL_MAX_PAGE = 2;
    /// <summary>
    /// The skill a pending equip, upgrade or unlock request is about. Its reply handler reads it
    /// and dereferences it on success.
    /// </summary>
    private SkillInfo m_curSkill;

    /// <summary>
    /// Reads through the current page, so changing m_skillPage changes what every method here works
    /// on. It stays null until HandleOnGetPlayerAllSkillInfo fills the page.
    /// </summary>
    public SkillInfo[] m_skillList
    {
        get
        {
            return m_pageDatas[m_skillPage].m_skillList;
        }
    }

    /// <summary>
    /// 当前装备的
    /// </summary>
    public SkillInfo[] m_equipedSkill
    {
        get
        {
            return m_pageDatas[m_skillPage].m_equipedSkill;
        }
    }

    /// <summary>
    /// 剩余点数
    /// </summary>
    public int RemainPoint
    {
        get
        {
            return m_pageDatas[m_skillPage].remainPoint;
        }
        // The tip event is raised only when the stored value actually changes, so writing the same
        // count again does not notify the UI.
        private set
        {
            if( m_pageDatas[m_skillPage].remainPoint != value )
            {
                m_pageDatas[m_skillPage].remainPoint = value;
                GUIGlobalEvent.Instance().SetSkillPointTip(m_pageDatas[m_skillPage].remainPoint);
            }
        }
    }
    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool m_inited = false;
    /// <summary>
    /// 当前技能页
    /// </summary>
    private int m_skillPage = 0;
    /// <summary>
    /// Pending-request state, -1 until a request sets it. The unequip, swap and page-switch reply
    /// handlers index arrays or pick the page from these values, not from the reply.
    /// </summary>
    private int m_unequipSlot = -1;
    private int m_swapFromSlot = -1;
    private int m_swapToSlot = -1;
    private int m_changePage = -1;
    /// <summary>
    /// 技能页数据
    /// </summary>
    private SkillPageData[] m_pageDatas;

    public int SkillPage
    {
        get
        {
            return m_skillPage;
        }
    }

    public SkillInfo[] skillList
    {
        get
        {
            return m_skillList;
        }
    }

    public SkillInfo[] activeEquipedSkills
    {
        get
        {
            return m_equipedSkill;
        }
    }

    /// <summary>
    /// 已装备的技能列表(装备槽序号-->技能ID)
    /// 未装备的槽 0
    /// </summary>
    public uint[] EquipedSkills
    {
        // Returns one id per equip position: each listed skill with a non-negative equipmentIndex
        // writes its id at that index, and other positions stay 0. For example, a skill with id
        // 1001 at slot 2 gives result[2] = 1001.
        get
        {
            uint[] skillIds = new uint[(int)Games.ActorPolicy.E_EQUIPMENTPOS.skill5 + 1];
            if (m_skillList != null)
            {
                for (int i = 0; i < m_skillList.Length; i++)
                {
                    SkillInfo info = m_skillList[i];
                    if (info != null && info.equipmentIndex >= 0)
                    {
                        skillIds[info.equipmentIndex] = (uint)info.id;
                    }
                }
            }
            return skillIds;
        }
    }

    /// <summary>
    /// 已装备的主动技能数
    /// </summary>
    public int GetEquipActiveSkillCount()
    {
        // Counts equipped active skills and leaves out the normal attack.
        int idx = 0;
        if(m_skillList != null)
        {
            for (int i = 0; i < m_skillList.Length; i++)
            {
                SkillInfo info = m_skillList[i];
                if (info != null && info.equipmentIndex >= 0 && info.isActive && !info.cfg.IsNormalAttack)
                {
                    ++idx;
                }
            }
        }
        return idx;
    }

    public uint[] skillsForPower
    {
        get
        {
            // Holds 9 ids. Matching ids are packed from index 0 in list order, and the unused tail
            // stays 0.
            uint[] skillIds = new uint[6+2+1];
            if (m_skillList != null)
            {
                int idx = 0;
                for (int i = 0; i < m_skillList.Length; i++)
                {
                    SkillInfo info = m_skillList[i];
                    if(info != null && info.equipmentIndex >= 0)
                    {
                        skillIds[idx] = (uint)info.id;
                        ++idx;
                    }
                    // A passive skill is added when its base points plus attached points are above
                    // zero, whether or not it is equipped.
                    if (info != null && info.cfg.SkillType == (uint)E_SKILLTYPE.E_ST_PASSIVE && info.skillPoint + info.skillAttachedPoint > 0)
                    {
                        skillIds[idx] = (uint)info.id;
                        ++idx;                        
                    }
                }
            }
            return skillIds;
        }
    }
    

    private static SkillManager m_instance;

	///---------------------------------------------------------------------------------------------------
	/// 获取单件实例
    public static SkillManager Instance()
    {
        // Created lazily. OnReset clears m_instance, so the next call builds a fresh instance
        // whose pages have no skill lists.
        if (m_instance == null)
        {
            m_instance = new SkillManager();
        }
        return m_instance;
    }
	
	///---------------------------------------------------------------------------------------------------
	/// 构造函数
    private SkillManager()
    {
        init();
    }

    
	///---------------------------------------------------------------------------------------------------
	/// 增加技能点
    /// <param name="increLev">增加的点数</param>
	public void LevelUp(int increLev = 1)
    {
        // Both pages gain the points, but only the current page's count is copied to the asset
        // property and sent to the UI.
        for (int i = 0; i < SKILL_MAX_PAGE; ++i)
        {
            m_pageDatas[i].remainPoint += increLev;
        }
        MyPlayerInfo.Instance().MyAssetProperty.skill_point = (uint)RemainPoint;
        // The point event is raised only while the skill UI is showing.
        if (ComponentSingleton<SkillUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().PlayerSKillPoint(RemainPoint);
        }
        // The player's level may have risen, so lock states are checked again.
        checkLevelUnlock();
    }
    bool m_skillPage2Opened = false;

    public bool isSkillPage2Opened
    {
        get { return m_skillPage2Opened; }
    }

    /// <summary>
    /// 检查等级是否能解锁一些技能
    /// </summary>
    private void checkLevelUnlock()
    {
        // Clears isLock, and never sets it, when SkillLock is nonzero and the level has reached
        // it, or when the skill has at most 1 point and the level has reached Learn_Level. For
        // example, at level 20 a skill with SkillLock 15 is unlocked.
        int lv = MyPlayerInfo.Instance().Level;
        SkillInfo[] skillList = null;
        for (int i = 0; i < SKILL_MAX_PAGE; ++i )
        {
            skillList = m_pageDatas[i].m_skillList;
            if (skillList == null)
            {
                // A page without a list ends the whole check, so later pages are skipped as well.
                return;
            }
            int size = skillList.Length;
            SkillInfo info = null;
            for (int idx = 0; idx < size; idx++)
            {
                info = skillList[idx];
                if (info != null && info.cfg.SkillLock != 0 && lv >= info.cfg.SkillLock)
                {
                    info.isLock = false;
                }
                if (info != null && info.skillPoint + info.skillAttachedPoint <= 1 && lv >= info.cfg.Learn_Level)
                {
                    info.isLock = false;
                }
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void init()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("[SkillManager Init]");
        }
        // Allocates the pages and their equip arrays. The skill lists are left null until server
        // data arrives.
        m_pageDatas = new SkillPageData[SKILL_MAX_PAGE];
        for (int i = 0; i < SKILL_MAX_PAGE; ++i)
        {
            m_pageDatas[i] = new SkillPageData();
            m_pageDatas[i].m_equipedSkill = new SkillInfo[EQUIP_SKILL_SLOT];
        }
    }

    ///---------------------------------------------------------------------------------------------------
    /// 申请玩家信息（技能）
    public void requestAllSkill()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("[SkillManager requestAllSkill]");
        }
        GlobalEvent ge = GlobalEvent.Instance();

        // Each reply handler is added only when the matching check call returns true.
        if (ge.checkGetPlayerAllSkillInfoNull())
        {
            ge.OnGetPlayerAllSkillInfo += HandleOnGetPlayerAllSkillInfo;
        }
        if (ge.checkEquipSkillNull())
        {
            ge.OnEquipSkill += HandleOnEquipSkill;
        }
        if (ge.checkSkillUpgradeNull())
        {
            ge.OnSkillUpgrade += HandleOnSkillUpgrade;
        }
        if (ge.checkClearSkillPointNull())
        {
            ge.OnClearSkillPoint += HandleOnClearSkillPoint;
        }
        if (ge.checkUnlockSkillNull())
        {
            ge.OnUnlockSkill += HandleOnUnlockSkill;
        }
        if (ge.checkUnequipSkillReqNull())
        {
            ge.OnUnequipSkillReq += HandleOnUnequipSkillReq;
        }
        if (ge.checkSwapSkillResNull())
        {
            ge.OnSwapSkillRes += HandleOnSwapSkillRes;
        }
        // Removing before adding leaves this handler subscribed once even when requestAllSkill
        // runs again.
        ge.OnGetPlayerCurSkillPageInfo -= HandleOnGetPlayerCurSkillPageInfo;
        ge.OnGetPlayerCurSkillPageInfo += HandleOnGetPlayerCurSkillPageInfo;

        ge.OnActiveSkillPageRst -= HandleOnActiveSkillPageRst;
        ge.OnActiveSkillPageRst += HandleOnActiveSkillPageRst;

        ge.OnSwitchSkillPageRst -= HandleOnSwitchSkillPageRst;
        ge.OnSwitchSkillPageRst += HandleOnSwitchSkillPageRst;

        // The request goes out after the subscriptions so that the reply handler is already in
        // place.
        CGGetPlayerAllSkillInfo msg = new CGGetPlayerAllSkillInfo();
        NetworkProxy.SendMsg(msg);
    }

    bool m_firstGetPageInfo = false;

    private bool CheckHasEquipSkill()
    {
        // True when any slot holds a skill whose equipmentIndex is set.
        return m_equipedSkill.Any(x => x != null && x.equipmentIndex != -1);
    }

    #region -GUI相关事件--------------------------
    /// <summary>
    /// The slot must hold a skill, because its originCfg is read. The slot is kept for
    /// HandleOnUnequipSkillReq.
    /// </summary>
    void HandleOnRequestUnloadSkill(int slotID)
    {
        CGUnequipSkillReq msg = new CGUnequipSkillReq();
        msg.position = (uint)slotID;
        SkillInfo si = m_equipedSkill[slotID];
        msg.skillID = si.originCfg.ID;
        msg.skillPage = (byte)m_skillPage;
        m_unequipSlot = slotID;
        NetworkProxy.SendMsg(msg, true);
    }

    /// <summary>
    /// The source slot must be occupied. An empty destination is sent as skill id 0.
    /// </summary>
    void HandleOnRequestCoverSkill(int srcPos, int desPos)
    {
        CGSwapSkillReq msg = new CGSwapSkillReq();
        msg.position_from = (uint)srcPos;
        msg.position_to = (uint)desPos;
        SkillInfo si = m_equipedSkill[srcPos];
        msg.skillID_from = si.originCfg.ID;
        
        si = m_equipedSkill[desPos];
        msg.skillID_to = si == null ? 0 : si.originCfg.ID;

        msg.skillPage = (byte)m_skillPage;

        // HandleOnSwapSkillRes indexes the equip array with these recorded slots.
        m_swapFromSlot = srcPos;
        m_swapToSlot = desPos;
        NetworkProxy.SendMsg(msg, true);
    }

    /// <summary>
    /// 请求装备技能
    /// </summary>
    /// <param name="position">装备栏中的位置</param>
    /// <param name="slotID">技能栏中的位置</param>
    void HandleOnRequestEquipSkill(int position, int slotID)
    {
        // The first argument indexes the skill list and the second is sent as the equip slot.
        SkillInfo info = m_skillList[position];
        CGEquipSkill msg = new CGEquipSkill();
        msg.skillID = info.originCfg.ID;
        msg.position = (uint)slotID;
        // m_curSkill is the skill the equip reply will place; the auto-equip path below sets it
        // from the skill id it sends.
        m_curSkill = info;
        msg.skillPage = (byte)m_skillPage;
        NetworkProxy.SendMsg(msg, true);
    }

    void HandleOnRequestEquipSkillAuto(uint skillID, uint slotID)
    {
        CGEquipSkill msg = new CGEquipSkill();
        msg.skillID = skillID;
        msg.position = slotID;
        // Finds the listed skill whose originCfg ID matches. If none matches, m_curSkill keeps its
        // previous value.
        if (m_skillList != null)
        {
            for (int i = 0; i < m_skillList.Length; i++)
            {
                if (m_skillList[i] != null && m_skillList[i].originCfg != null && m_skillList[i].originCfg.ID == skillID)
                {
                    m_curSkill = m_skillList[i];
                    break;
                }
            }
        }
        msg.skillPage = (byte)m_skillPage;
        NetworkProxy.SendMsg(msg, true);
    }

    void HandleOnNextSkillInfo(int position)
    {
        if (m_skillList == null)
        {
            return;
        }
        SkillInfo info = m_skillList[position];
        if (info == null)
        {
            return;
        }
        if (info.cfg == null)
        {
            return;
        }

        // Looks up the next level under ClearSkillID at base plus attached points plus one. For
        // example, 2 base points and 1 attached point give level 4.
        ReactSkillConfig rsc = SkillConfigManager.Instance().GetSkillConfigByLevel(info.cfg.ClearSkillID, (int)(info.skillPoint + info.skillAttachedPoint + 1));

        // When no next-level config exists, nothing is raised to the UI.
        if (rsc == null)
        {
            return;
        }
        if (rsc != null)
        {
            // Builds a preview object that is passed to the UI and is not stored in the list. Only
            // skillPoint is advanced.
            SkillInfo si = new SkillInfo();
            si.position = info.position;
            si.id = (int)rsc.ID;
            si.isActive = info.isActive;
            si.isLock = info.isLock;
            si.skillPoint = info.skillPoint + 1;
            si.skillAttachedPoint = info.skillAttachedPoint;
            si.cfg = rsc;
            GUIGlobalEvent.Instance().NextLevelSkillInfo(si);
        }
        else
        {
            GUIGlobalEvent.Instance().NextLevelSkillInfo(null);
        }
    }

    void HandleOnRequestSkillUpgrade(int position)
    {
        // With no points left, a failed result is reported and nothing is sent.
        if (RemainPoint == 0)
        {
            GUIGlobalEvent.Instance().SkillUpdateRst(false);
            return;
        }

        SkillInfo info = m_skillList[position];

        if (info != null)
        {
            // The skill can be upgraded only if its originCfg has an UpgradeID config. Otherwise
            // the method returns silently.
            ReactSkillConfig rsc = SkillConfigManager.Instance().GetSkillConfig(info.originCfg.UpgradeID);
            if (rsc == null)
            {
                return;
            }

            CGSkillUpgrade msg = new CGSkillUpgrade();
            // Sends the origin config's id, which does not include the attached points.
            msg.skillID = info.originCfg.ID;
            msg.skillType = info.originCfg.SkillType;
            m_curSkill = info;
            msg.skillPage = (byte)m_skillPage;
            NetworkProxy.SendMsg(msg, true);
        }
    }

    /// <summary>
    /// 请求重置技能点
    /// </summary>
    void HandleOnRequestClearPoint()
    {
        CGClearSkillPoint msg = new CGClearSkillPoint();
        msg.skillPage = (byte)m_skillPage;
        NetworkProxy.SendMsg(msg, true);
        // When no skill is pending, the first entry is used so that the reply handler has a skill
        // to refresh.
        if (m_curSkill == null && m_skillList != null)
        {
            m_curSkill = m_skillList[0];
        }
    }

    void HandleOnRequestUnLockSkill(SkillInfo skillInfo)
    {
        CGUnlockSkill msg = new CGUnlockSkill();
        msg.skillID = skillInfo.originCfg.ID;
        msg.skillType = skillInfo.originCfg.SkillType;
        // Unlock requests always ask to pay with ruby.
        msg.useRuby = true;
        msg.skillPage = (byte)m_skillPage;
        m_curSkill = skillInfo;
        NetworkProxy.SendMsg(msg, true);
    }

    void HandleOnJudgeSkillEquip()
    {
        // With no equipped skill, a confirmation message is shown and the main menu opens only on
        // OK. Otherwise the menu opens directly.
        if (!CheckHasEquipSkill())
        {
            Helper.ShowOpMsgWithOkAndCancel(1005004,
                new System.Action(()=>
                {
                    GUIGlobalEventHandler.Instance().OpenMainMenu();
                }),
                null);
        }
        else
        {
            GUIGlobalEventHandler.Instance().OpenMainMenu();
        }
    }

    void HandleOnSelectSkillPage(int pageIndex)
    {
        CGSwitchSkillPageReq msg = new CGSwitchSkillPageReq();
        msg.skillPage = (byte)pageIndex;
        // Kept for HandleOnSwitchSkillPageRst, which switches to this page on success.
        m_changePage = pageIndex;
        NetworkProxy.SendMsg(msg, true);
    }

    void HandleOnActiveSkillPageReq()
    {
        CGActiveSkillPageReq msg = new CGActiveSkillPageReq();
        // Activation is always requested for page index 1, the second page.
        msg.skillPage = (byte)(1);
        NetworkProxy.SendMsg(msg, true);
    }

    #endregion

    #region 消息回调

    void HandleOnUnlockSkill(int result)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        {
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // On success the pending skill is unlocked and redrawn at its list position.
                    // Either way the UI receives the result.
                    m_curSkill.isLock = false;                    
                    GUIGlobalEvent.Instance().RefreshSkill(m_curSkill, m_curSkill.position);
                    GUIGlobalEvent.Instance().UnlockSkillRst(m_curSkill, true);
                }
                break;
            default:
                {
                    GUIGlobalEvent.Instance().UnlockSkillRst(m_curSkill, false);
                    Helper.ShowOpFeedback(result);
                }
                break;
        }
    }

    void HandleOnSwapSkillRes(int result, uint position_from, uint skillID_from, uint position_to, uint skillID_to, int skillPage)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        { 
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // Moves the two slot entries and updates their equipmentIndex. For example, a
                    // swap from slot 0 to an empty slot 2 leaves slot 0 null and gives the skill
                    // equipmentIndex 2.
                    SkillInfo si = m_equipedSkill[m_swapFromSlot];
                    si.equipmentIndex = (int)position_to;
                    SkillInfo si2 = m_equipedSkill[m_swapToSlot];
                    if (si2 != null)
                    {
                        si2.equipmentIndex = (int)position_from;
                    }
                    m_equipedSkill[m_swapFromSlot] = si2;
                    m_equipedSkill[m_swapToSlot] = si;

                    if (si2 != null && si.cfg.ClearSkillID == si2.cfg.ClearSkillID)
                    {
                        GUIGlobalEvent.Instance().UnloadSkill(m_swapFromSlot);
                    }

                    GUIGlobalEvent.Instance().ExchangeSkill(si, m_swapFromSlot, si2, m_swapToSlot);
                }
                break;
            default:
                {

                    // On failure ExchangeSkill is still raised for the two recorded slots, with
                    // null skills.
                    GUIGlobalEvent.Instance().ExchangeSkill(null, m_swapFromSlot, null, m_swapToSlot);
                    Helper.ShowOpFeedback(result);
                }
                break;
        }

    }

    void HandleOnUnequipSkillReq(int result)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        {
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // On success the skill leaves its slot and is marked unequipped, and the UI
                    // unloads that slot.
                    SkillInfo si = m_equipedSkill[m_unequipSlot];
                    si.equip = false;
                    si.equipmentIndex = -1;
                    m_equipedSkill[m_unequipSlot] = null;

                    GUIGlobalEvent.Instance().UnloadSkill(m_unequipSlot);
                }
                break;
            default:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
        }
    }

    void HandleOnClearSkillPoint(int result, uint remainPoint,int skillPage)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        { 
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // The server's remaining count is applied first. clearSkill then resets the
                    // list, and the PSKILL extend values are cleared before properties are
                    // recomputed at the current level.
                    RemainPoint = (int)remainPoint;

                    clearSkill();

                    GUIGlobalEvent.Instance().InitSkillInfo(m_skillList);
                    MyPlayerInfo.Instance().MyAssetProperty.skill_point = (uint)RemainPoint;
                    GUIGlobalEvent.Instance().PlayerSKillPoint(RemainPoint);
                    GUIGlobalEvent.Instance().ClearPoint();
                    MyPlayerInfo.Instance().Property.getPropertyItem(E_PROPERTY_ITEM_TYPE.PSKILL).clearExtend();
                    MyPlayerInfo.Instance().Property.upgradeLevel(MyPlayerInfo.Instance().Level, 1.0f);
                    if (m_curSkill != null)
                    {
                        // clearSkill may have put a new object at this position, so the pending
                        // skill is fetched again from the list.
                        m_curSkill = m_skillList[m_curSkill.position];
                    }
                    GUIGlobalEvent.Instance().RefreshSkill(m_curSkill, m_curSkill.position);
                }
                break;
            default:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
        }
    }

    /// <summary>
    /// For every entry it removes the passive bonus (zeroing each attribute) and rebuilds the entry
    /// at ClearSkillID with 0 base points, keeping its attached points. The bonus is added back
    /// only when attached points remain. Every entry gets the base config as originCfg and is
    /// unequipped. For example, a level-3 entry with 1 attached point becomes a config at level 1.
    /// </summary>
    void clearSkill()
    {
        int size = m_skillList.Length;
        SkillInfo si = null;
        ReactSkillConfig rsc = null;
        for (int i = 0; i < size; ++i)
        {
            si = m_skillList[i];
            if (si != null)
            {
                addToProperty(si.cfg, MyPlayerInfo.Instance().Property, false, true);
                rsc = SkillConfigManager.Instance().GetSkillConfig(si.cfg.ClearSkillID);
                if (si.id != si.cfg.ClearSkillID)
                {
                    si = genSkillInfo(i, si.cfg.ClearSkillID, 0, si.isActive, si.isLock, si.skillAttachedPoint);
                    m_skillList[i] = si;
                    if (si.skillAttachedPoint > 0)
                    {
                        addToProperty(si.cfg, MyPlayerInfo.Instance().Property, true);
                    }
                }
                else if(si.cfg.ClearSkillID == si.originCfg.ID)
                {
                    si.skillPoint = 0;
                }
                si.originCfg = rsc;
                si.equip = false;
                si.equipmentIndex = -1;
            }
        }
        // All equip slots of the current page are emptied, matching the unequipped entries above.
        for (int i = 0; i < m_equipedSkill.Length; ++i)
        {
            m_equipedSkill[i] = null;
        }
    }

    void HandleOnSkillUpgrade(int result)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        {
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // The skill is updated before the events so that the UI sees the new config.
                    updateSkill();
                    GUIGlobalEvent.Instance().SkillUpdateRst(true);
                    GUIGlobalEvent.Instance().RefreshSkill(m_curSkill, m_curSkill.position);
                    HandleOnNextSkillInfo(m_curSkill.position);
                    // The point is spent locally on success. This reply carries no remaining
                    // count.
                    RemainPoint--;
                    MyPlayerInfo.Instance().MyAssetProperty.skill_point = (uint)RemainPoint;
                    GUIGlobalEvent.Instance().ShowUpdateArrow(m_curSkill);
                    GUIGlobalEvent.Instance().RefreshPlayerSkillPoint(RemainPoint);
                }
                break;
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_FAIL:
                {
                    Helper.ShowOpFeedback(result);
                    // On this failure the local data is reset and the full skill data is requested
                    // again.
                    clearSkill();
                    requestAllSkill();
                }
                break;
            default:
                {
                    GUIGlobalEvent.Instance().SkillUpdateRst(false);
                    Helper.ShowOpFeedback(result);
                }
                break;
        }
    }

    /// <summary>
    /// For the first point, the config moves to level 1 plus attached points and the object is
    /// kept. For later points, the old bonus is removed and a new object is built from UpgradeID
    /// with points plus one. It takes over the equip state and an originCfg advanced by its own
    /// UpgradeID, then replaces the list and slot entries. The new config's bonus is added at the
    /// end.
    /// </summary>
    void updateSkill()
    {
        // 未升级的技能
        if (m_curSkill.skillPoint == 0)
        {
            m_curSkill.skillPoint = 1;
            ReactSkillConfig rsc = SkillConfigManager.Instance().GetSkillConfigByLevel(m_curSkill.cfg.ClearSkillID, (int)(m_curSkill.skillPoint + m_curSkill.skillAttachedPoint));
            m_curSkill.cfg = rsc;            
        }
        else
        {
            ReactSkillConfig rsc = SkillConfigManager.Instance().GetSkillConfig(m_curSkill.cfg.UpgradeID);
            ReactSkillConfig origRsc = SkillConfigManager.Instance().GetSkillConfig(m_curSkill.originCfg.UpgradeID);
            // Without a next config the method returns before any property change.
            if (rsc == null)
            {
                return;
            }
            
            addToProperty(m_curSkill.cfg, MyPlayerInfo.Instance().Property, false);
            // genSkillInfo resolves the config again by level under ClearSkillID when level plus
            // attached is above 0. For example, 3 points and 1 attached give the level-5 config,
            // not necessarily rsc.
            SkillInfo si = genSkillInfo(m_curSkill.position, rsc.ID, (int)(m_curSkill.skillPoint + 1), m_curSkill.isActive, m_curSkill.isLock, m_curSkill.skillAttachedPoint);
            si.equip = m_curSkill.equip;
            si.equipmentIndex = m_curSkill.equipmentIndex;
            si.originCfg = origRsc;
            m_skillList[m_curSkill.position] = si;            
            m_curSkill = si;
            if (si.equipmentIndex >= 0)
            {
                // The equip slot is pointed at the new object, since the old one is no longer in
                // the list.
                m_equipedSkill[si.equipmentIndex] = si;
            }
        }        
        addToProperty(m_curSkill.cfg, MyPlayerInfo.Instance().Property, true);
    }

    void HandleOnEquipSkill(int result, uint equipSkillPos, uint equipSkillID,int skillPage)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        { 
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // The slot's previous occupant is unequipped. If the pending skill already sat
                    // in another slot, that slot is emptied and unloaded before the skill takes
                    // the new one. For example, moving from slot 0 to slot 2 leaves slot 0 null.
                    SkillInfo si = m_equipedSkill[equipSkillPos];
                    // 撤掉以前装备的技能
                    if(si != null)
                    {
                        si.equip = false;
                        si.equipmentIndex = -1;
                    }
                    // 撤掉被换掉的技能装备位置
                    if (m_curSkill.equipmentIndex >= 0)
                    {
                        GUIGlobalEvent.Instance().UnloadSkill(m_curSkill.equipmentIndex);
                        m_equipedSkill[m_curSkill.equipmentIndex] = null;
                    }

                    m_curSkill.equip = true;
                    m_curSkill.equipmentIndex = (int)equipSkillPos;
                    m_equipedSkill[equipSkillPos] = m_curSkill;
                    GUIGlobalEvent.Instance().RefreshSkill(m_curSkill, m_curSkill.position);
                    GUIGlobalEvent.Instance().EquipSkillRst(true, (int)equipSkillPos);
                    
                }
                break;
            default:
                {
                    GUIGlobalEvent.Instance().EquipSkillRst(false, (int)equipSkillPos);
                }
                break;
        }
    }

    /// <summary>
    /// 获取玩家所有的技能信息
    /// </summary>
    /// <param name="initiativeSkills">主动技能, 长6</param>
    /// <param name="passiveSkills">被动技能, 长6</param>
    void HandleOnGetPlayerAllSkillInfo(int skillPage, uint[] curEquipSkills, SkillForMobile[] initiativeSkills, SkillForMobile[] passiveSkills, uint remainPoint, int result)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("[HandleOnGetPlayerAllSkillInfo] initiativeSkills");
        }
        SkillForMobile sfm = null;

        // The server's page becomes current before filling, so m_skillList and m_equipedSkill
        // refer to that page.
        m_skillPage = skillPage;
        int len = initiativeSkills.Length;

        // A new 12-entry list. genInitSkillInfo returns null for an id without config, so entries
        // can be null.
        m_pageDatas[m_skillPage].m_skillList = new SkillInfo[SKILL_ACTIVE_NUM + SKILL_PASSIVE_NUM];

        for (int i = 0; i < SKILL_ACTIVE_NUM; ++i)
        {
            sfm = initiativeSkills[i];
            if (i < len)
            {
                m_skillList[i] = genInitSkillInfo(i, sfm.skillID, (int)sfm.skillLevel, true, sfm.isLock,(int)sfm.attachSkillPoint);                
            }
            else
            {
                m_skillList[i] = null;
            }
        }

        len = passiveSkills.Length;
        int idxLen = SKILL_ACTIVE_NUM + SKILL_PASSIVE_NUM;
        SkillInfo skillInfo = null;
        // Reads passiveSkills at indices 0 to 5, so the reply needs at least SKILL_PASSIVE_NUM
        // passive entries.
        for (int i = SKILL_ACTIVE_NUM; i < idxLen; ++i)
        {
            sfm = passiveSkills[i - SKILL_ACTIVE_NUM];
            skillInfo = genInitSkillInfo(i, sfm.skillID, (int)sfm.skillLevel, false, sfm.isLock, (int)sfm.attachSkillPoint);
            m_skillList[i] = skillInfo;
        }

        len = m_skillList.Length;
        for (int i = 0; i < len; ++i)
        {
            skillInfo = m_skillList[i];
            if (skillInfo != null)
            {
                sfm = null;
                // Only active entries are matched against curEquipSkills by server skill id. The
                // index of the match becomes the equip slot, so passive skills get none.
                if (i < SKILL_ACTIVE_NUM)
                {
                    sfm = initiativeSkills[i];
                }
                for (int z = 0; z < curEquipSkills.Length; ++z)
                {
                    if (sfm != null && sfm.skillID == curEquipSkills[z])
                    {
                        skillInfo.equip = true;
                        skillInfo.equipmentIndex = z;
                        m_equipedSkill[z] = skillInfo;                        
                    }
                }
            }
        }
        RemainPoint = (int)remainPoint;
        m_inited = true;
        // Reapplies the stored attached points and passive bonuses locally without changing the
        // dictionary.
        setEquipAttachedSkillPoint(0, 0, true, true);
    }

    void HandleOnGetPlayerCurSkillPageInfo(int curSkillPage, bool isSkillPage2Open)
    {
        // skill_point is copied from the page that is current before curSkillPage is applied.
        MyPlayerInfo.Instance().MyAssetProperty.skill_point = (uint)RemainPoint;
        m_skillPage = curSkillPage;
        m_skillPage2Opened = isSkillPage2Open;
        // Passive bonuses are added only on the first page-info message after creation or reset.
        // Later page changes are applied by the switch reply.
        if (!m_firstGetPageInfo)
        {
            switchSkillPageAddProperty();
            m_firstGetPageInfo = true;
        }
        MyPlayerInfo.Instance().Property.upgradeLevel(MyPlayerInfo.Instance().Level, 1.0f);
        checkInited();
        checkLevelUnlock();
    }

    #endregion
    void checkInited()
    {
        GUIGlobalEvent.Instance().InitSkillInfo(m_skillList);
        GUIGlobalEvent.Instance().PlayerSKillPoint(RemainPoint);
    }

    void HandleOnSwitchSkillPageRst(int result)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        { 
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    // cleanSkillProperty must run while m_skillPage still names the old page,
                    // because it reads that page's list to remove its passive bonuses before the
                    // new page's are added.
                    cleanSkillProperty();
                    m_skillPage = m_changePage;
                    setEquipAttachedSkillPoint(0, 0, true, true);

                    switchSkillPageAddProperty();

                    checkInited();
                }
                break;
            case PlayerSkillControlResult.PLAYER_SKILL_PAGE_NO_ACTIVE:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_FAIL:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
            default:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
        }
    }

    void HandleOnActiveSkillPageRst(int result)
    {
        PlayerSkillControlResult res = (PlayerSkillControlResult)result;
        switch (res)
        {
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS:
                {
                    GUIGlobalEvent.Instance().ActiveSkillPageRst();
                }
                break;
            case PlayerSkillControlResult.PLAYER_SKILL_PAGE_ALREADY_ACTIVE:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
            case PlayerSkillControlResult.PLAYER_SKILL_CONTROL_FAIL:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
            case PlayerSkillControlResult.PLAYER_SKILL_PAGE_ACTIVE_NOTENOUGH_MONEY:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
            default:
                {
                    Helper.ShowOpFeedback(result);
                }
                break;
        }
    }

    /// <summary>
    /// 进入技能界面
    /// </summary>    
    public void OnEnter()
    {
        // Each call adds another subscription to every UI event, so each OnEnter is paired with an
        // OnExit that removes them.
        GUIGlobalEventHandler geh = GUIGlobalEventHandler.Instance();
        geh.OnRequestSkillUpgrade += HandleOnRequestSkillUpgrade;
        geh.OnNextSkillInfo += HandleOnNextSkillInfo;
        geh.OnRequestClearPoint += HandleOnRequestClearPoint;
        geh.OnRequestEquipSkill += HandleOnRequestEquipSkill;
        geh.OnRequestEquipSkillAuto += HandleOnRequestEquipSkillAuto;
        geh.OnRequestUnloadSkill += HandleOnRequestUnloadSkill;
        geh.OnRequestUnLockSkill += HandleOnRequestUnLockSkill;
        geh.OnRequestCoverSkill += HandleOnRequestCoverSkill;
        geh.OnJudgeSkillEquip += HandleOnJudgeSkillEquip;
        geh.OnSelectSkillPage += HandleOnSelectSkillPage;
        geh.OnActiveSkillPageReq += HandleOnActiveSkillPageReq;
        ComponentSingleton<SkillUI>.Ins.Show();
        // Without a loaded list the data is fetched. Otherwise the UI is filled from the cached
        // page and the attached points are reapplied.
        if (m_skillList == null)
        {
            requestAllSkill();
        }else
        {
            checkInited();
            setEquipAttachedSkillPoint(0, 0, true, true);
        }
           
    }
    public void OnExit()
    {
        GUIGlobalEventHandler geh = GUIGlobalEventHandler.Instance();
        geh.OnRequestSkillUpgrade -= HandleOnRequestSkillUpgrade;
        geh.OnNextSkillInfo -= HandleOnNextSkillInfo;
        geh.OnRequestClearPoint -= HandleOnRequestClearPoint;
        geh.OnRequestEquipSkill -= HandleOnRequestEquipSkill;
        geh.OnRequestEquipSkillAuto -= HandleOnRequestEquipSkillAuto;
        geh.OnRequestUnloadSkill -= HandleOnRequestUnloadSkill;
        geh.OnRequestUnLockSkill -= HandleOnRequestUnLockSkill;
        geh.OnRequestCoverSkill -= HandleOnRequestCoverSkill;
        geh.OnJudgeSkillEquip -= HandleOnJudgeSkillEquip;
        geh.OnSelectSkillPage -= HandleOnSelectSkillPage;
        geh.OnActiveSkillPageReq -= HandleOnActiveSkillPageReq;
        ComponentSingleton<SkillUI>.Ins.Hide(CommonUIManager.DestroySystemMenu);
        PlayerProperty pp = MyPlayerInfo.Instance().Property;
        // Player properties are recomputed when the skill UI closes.
        pp.relcaculateAll(1.0f);
    }

    public void OnReset()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnGetPlayerAllSkillInfo -= HandleOnGetPlayerAllSkillInfo;
        ge.OnEquipSkill -= HandleOnEquipSkill;
        ge.OnSkillUpgrade -= HandleOnSkillUpgrade;
        ge.OnClearSkillPoint -= HandleOnClearSkillPoint;
        ge.OnUnlockSkill -= HandleOnUnlockSkill;
        ge.OnUnequipSkillReq -= HandleOnUnequipSkillReq;
        ge.OnSwapSkillRes -= HandleOnSwapSkillRes;
        ge.OnGetPlayerCurSkillPageInfo -= HandleOnGetPlayerCurSkillPageInfo;
        ge.OnActiveSkillPageRst -= HandleOnActiveSkillPageRst;
        ge.OnSwitchSkillPageRst -= HandleOnSwitchSkillPageRst;

        m_firstGetPageInfo = false;

        // Only the reply handlers are removed here. The UI handlers are removed in OnExit.
        m_instance = null;
        if (MyPlayerInfo.Instance().Property != null)
        {
            MyPlayerInfo.Instance().Property.getPropertyItem(E_PROPERTY_ITEM_TYPE.PSKILL).clearExtend();
        }
    }

    /// <summary>
    /// 生成技能
    /// </summary>
    /// <param name="pos">位置</param>
    /// <param name="skillID">技能ID</param>
    /// <param name="level">等级</param>
    /// <param name="isActive">是否为主动技能, 是为true, 被动技能为false</param>
    /// <param name="isLock">是否解锁</param>
    /// <returns></returns>
    SkillInfo genInitSkillInfo(int pos, uint skillID, int level, bool isActive, bool isLock,int attachedPoint)
    {
        // originCfg keeps the config for the id the server sent. cfg is the level config under
        // ClearSkillID at level plus attached points. For example, level 2 with 1 attached gives
        // level 3, and with 0 and 0 cfg stays the sent id's config.
        ReactSkillConfig rsc = SkillConfigManager.Instance().GetSkillConfig(skillID);
        if (rsc == null)
        {
            return null;
        }

        SkillInfo si = new SkillInfo();
        si.originCfg = rsc;
        if (level + attachedPoint > 0)
        {
            rsc = SkillConfigManager.Instance().GetSkillConfigByLevel(rsc.ClearSkillID, (int)(level + attachedPoint));
        }
        si.position = pos;
        si.id = (int)rsc.ID;
        si.isActive = isActive;
        si.isLock = isLock;
        si.skillPoint = level;
        si.skillAttachedPoint = attachedPoint;
        si.cfg = rsc;
        return si;
    }

    /// <summary>
    /// Resolves the config the same way as genInitSkillInfo but leaves originCfg unset, so callers
    /// assign it themselves.
    /// </summary>
    SkillInfo genSkillInfo(int pos, uint skillID, int level, bool isActive,bool isLock,int attachedPoint)
    {
        ReactSkillConfig rsc = SkillConfigManager.Instance().GetSkillConfig(skillID);
        if (rsc == null)
        {
            return null;
        }
        if (level + attachedPoint > 0)
        {
            rsc = SkillConfigManager.Instance().GetSkillConfigByLevel(rsc.ClearSkillID, (int)(level + attachedPoint));
        }
        SkillInfo si = new SkillInfo() {
            position = pos,
            id = (int)rsc.ID,
            isActive = isActive,
            isLock = isLock,
            skillPoint = level,
            skillAttachedPoint = attachedPoint,
            cfg = rsc
        };
        return si;
    }


    /// <summary>
    /// Extra points keyed by skill id. The reapply loop looks them up by each skill's ClearSkillID.
    /// </summary>
    Dictionary<uint, int> m_attachedSkillPointDict;

    /// <summary>
    /// 设置额外的技能点数
    /// </summary>
    /// <param name="addOrRemove">true 增加 false 减少</param>
    public void setEquipAttachedSkillPoint(uint skillId, int skillVal,bool addOrRemove,bool isLocal = false)
    {
        if (m_attachedSkillPointDict == null)
        {
            m_attachedSkillPointDict = new Dictionary<uint, int>();
        }
        int c = m_skillList.Length;
        SkillInfo si = null;
        ReactSkillConfig rsc = null;
        PlayerProperty pp = MyPlayerInfo.Instance().Property;
        // With isLocal set, the dictionary is left alone and only the reapply loop runs. A removal
        // is clamped at 0 (for example, 3 minus 5 stores 0), and removing an absent key does
        // nothing.
        if (!isLocal)
        {
            if (addOrRemove)
            {
                if (!m_attachedSkillPointDict.ContainsKey(skillId))
                {
                    m_attachedSkillPointDict.Add(skillId, skillVal);
                }
                else
                {
                    int val = m_attachedSkillPointDict[skillId];
                    m_attachedSkillPointDict[skillId] = val + skillVal;
                }
            }
            else
            {
                if (m_attachedSkillPointDict.ContainsKey(skillId))
                {
                    int val = m_attachedSkillPointDict[skillId];
                    val -= skillVal;
                    if (val < 0)
                    {
                        val = 0;
                    }
                    m_attachedSkillPointDict[skillId] = val;
                }
            }
        }
        uint curSkillID = 0;
        for (int i = 0; i < c; ++i)
        {
            si = m_skillList[i];
            if (si != null)
            {
                // For each skill, the bonus at its current level is removed, attached points are
                // taken from the dictionary (0 when absent) and the bonus at the new level is
                // added. For example, 2 points with 1 stored gives level 3, and cfg falls back to
                // the base config when no level config exists.
                rsc = SkillConfigManager.Instance().GetSkillConfigByLevel(si.cfg.ClearSkillID, si.skillPoint + si.skillAttachedPoint);
                addToProperty(rsc, pp, false);
                
                curSkillID = (uint)si.id;
                int atv = 0;
                if (m_attachedSkillPointDict.ContainsKey(si.cfg.ClearSkillID))
                {
                    atv = m_attachedSkillPointDict[si.cfg.ClearSkillID];
                    si.skillAttachedPoint = atv;
                }else
                {
                    si.skillAttachedPoint = 0;
                }
                rsc =SkillConfigManager.Instance().GetSkillConfigByLevel(si.cfg.ClearSkillID, si.skillPoint + si.skillAttachedPoint);
                addToProperty(rsc, pp, true);
                if (rsc == null)
                {
                    rsc = SkillConfigManager.Instance().GetSkillConfig(si.cfg.ClearSkillID);
                }
                si.cfg = rsc;
            }
        }
        // Lock states are rechecked only for additions.
        if (addOrRemove)
        {
            checkLevelUnlock();
        }
    }

    /// <summary>
    /// 清除以前的额外点数
    /// </summary>
    public void clearAttachedSkillPoint()
    {
        if (m_attachedSkillPointDict != null)
        {
            m_attachedSkillPointDict.Clear();
        }
    }

    /// <summary>
    /// 取消装备时刷新额外技能点
    /// </summary>
    void refreshEquipAttachedSkillPoint(bool addOrRemove)
    {
        if(m_attachedSkillPointDict == null)
        {
            return;
        }
        List<KeyValuePair<uint, int>> list = new List<KeyValuePair<uint, int>>();
        foreach(KeyValuePair<uint, int> kv in  m_attachedSkillPointDict)
        {
            list.Add(kv);
        }
        // An empty dictionary still triggers one local reapply. Otherwise there is one reapply per
        // entry, each local, so the dictionary is not changed.
        if(list.Count <= 0)
        {
            setEquipAttachedSkillPoint(0, 0, addOrRemove, true);
        }else
        {
            KeyValuePair<uint, int> kv;
            for (int i = 0; i < list.Count;++i)
            {
                kv = list[i];
                setEquipAttachedSkillPoint(kv.Key, kv.Value, addOrRemove, true);
            }
        }
    }

    /// <summary>
    /// 为玩家设置技能属性
    /// </summary>
    public void addToProperty(ReactSkillConfig rsc, PlayerProperty ap, bool addOrRemove, bool isClear = false)
    {
        // Active or null configs are ignored. For each attribute other than NONE in PSkillAttrs,
        // the value at the same index in PSkillAttrVals is added to or subtracted from the PSKILL
        // item, so the two arrays run in parallel.
        if (rsc == null || rsc.SkillType == (uint)E_SKILLTYPE.E_ST_ACTIVE)
        {
            return;
        }

        int len = (int)rsc.PSkillAttrs.Length;
        E_PROPERTY ptProp;
        float curPropVal = 0;
        float lev1 = 0;
        float lev2 = 0;
        float leg3 = 0;
        for (int i = 0; i < len; ++i)
        {
            
            ptProp = rsc.PSkillAttrs[i];
            int typ = (int)ptProp;
            if (ptProp == E_PROPERTY.NONE)
            {
                continue;
            }
            curPropVal = ap.getProperty(E_PROPERTY_ITEM_TYPE.PSKILL, ptProp);
            
            if (addOrRemove)
            {
                ap.setProperty(E_PROPERTY_ITEM_TYPE.PSKILL, ptProp, curPropVal + rsc.PSkillAttrVals[i], true);
            }
            else
            {                
                if (!isClear)
                {
                    ap.setProperty(E_PROPERTY_ITEM_TYPE.PSKILL, ptProp, curPropVal - rsc.PSkillAttrVals[i], true);
                }else
                {
                    // With isClear the attribute is set to 0, which also drops what other skills
                    // contributed to it.
                    ap.setProperty(E_PROPERTY_ITEM_TYPE.PSKILL, ptProp, 0, true);
                }
                
            }
        }
        // Speed is copied to the local player only for the own player's property, while the city
        // state and the local player exist.
        if (GameStateCity.Instance() != null && ActorManager.Instance().LocalPlayer != null && ap == MyPlayerInfo.Instance().Property)
        {
            ActorManager.Instance().LocalPlayer.ActorData.Speed = ap.getFinalProperty(E_PROPERTY.SPEED);
        }
        
    }

    /// <summary>
    /// 根据技能添加他人技能属性
    /// </summary>
    public void updateCustomSkillProperty(uint[] skills, PlayerProperty pp)
    {
        // Adds the bonus of each nonzero id in the given array to another player's property. Ids
        // without config are skipped.
        if (skills == null)
        {
            return;
        }
        int size = (int)skills.Length;
        uint skillId = 0;
        ReactSkillConfig rsc = null;
        for (int i = 0; i < size; ++i)
        {
            skillId = skills[i];
            if (skillId == 0)
            {
                continue;
            }
            rsc = SkillConfigManager.Instance().GetSkillConfig(skillId);
            if (rsc != null)
            {
                addToProperty(rsc, pp, true);
            }            
        }
    }

    /// <summary>
    /// 取消被动技能属性
    /// </summary>
    void cleanSkillProperty()
    {
        PlayerProperty ap = MyPlayerInfo.Instance().Property;
        SkillInfo[] listForClean = m_skillList;
        int size = m_skillList.Length;
        SkillInfo si = null;
        ReactSkillConfig rsc = null;
        // Walks only the passive entries and zeroes every attribute they use.
        for (int i = SKILL_ACTIVE_NUM; i < size; ++i)
        {
            si = listForClean[i];
            if (si != null)
            {
                addToProperty(si.cfg, ap, false, true);
            }
        }
    }
    void switchSkillPageAddProperty()
    {
        SkillInfo[] listForClean = m_skillList;
        PlayerProperty ap = MyPlayerInfo.Instance().Property;
        int size = m_skillList.Length;
        SkillInfo si = null;
        ReactSkillConfig rsc = null;
        for (int i = SKILL_ACTIVE_NUM; i < size; ++i)
        {
            si = listForClean[i];
            // Adds bonuses for passive entries with at least one base point. isClear has no effect
            // when adding.
            if (si != null && si.skillPoint > 0)
            {
                addToProperty(si.cfg, ap, true, true);
            }
        }
    }
}
