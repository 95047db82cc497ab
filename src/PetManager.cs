/*
 * Holds the local player's pet state on the client: the roster, the PET_FIGHTING_NUM fighting
 * slots, soul and soul-fragment counts, and the draw and plunder counters. The singleton
 * subscribes to GlobalEvent, GamePlayEvent and GUIGlobalEventHandler in its constructor. init
 * sizes the arrays and requests pet info, and HandleOnPetInfo builds the roster and slot arrays
 * that later server results patch in place. OnEnter and OnExit attach and detach UI request
 * handlers, which check local limits and send network requests. Result handlers update state,
 * re-apply fighting-pet bonuses to the player's property, and push refreshes to GUIGlobalEvent and
 * the tip delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物管理器
/// </summary>
public class PetManager : ICommonManager
{
    
    #region static field

    /// <summary>
    /// Number of soul tiers (low, middle, high). It sizes m_souls, m_soulStartStatus,
    /// m_leftDrawCount and m_lowFragment, and bounds the per-tier loops in HandleOnPetInfo and
    /// HandleOnRequestRefreshDragonSoul.
    /// </summary>
    private const int SOUL_TYPE = 3;
    private const int PET_NUM = 4;//页面显示的的数量
    /// <summary>
    /// Counted through BagManager.getItemTotalNum and compared with cfg.cost_exp_item before any
    /// training request. It is also the item handed to autoBuyOne when the bag holds too few.
    /// </summary>
    private const uint PET_PILL = 12007;         //宠物经验丹ID
    /// <summary>
    /// A tier offset of 0, 1 or 2 is added to this base to get the soul item id. That id is used
    /// for composite config lookups, for the gain animation and for the WAITING_SOUL_ID match, so
    /// all three paths must use the same offsets.
    /// </summary>
    private const int SOUL_MARK = 12004;        //因为低中高龙魂在背包里的id是在12004的基础上增加的 
    //特殊道具的id
    private const uint ID_RED_CRYSTAL = 65529;
    /// <summary>
    /// HandleOnRequestUnlockDragon compares both ids with cfg.activate_item to choose the balance
    /// that must cover activate_item_num: totalCrystal for the red id and blue_crystal for the blue
    /// id. Any other item id ends in an error box.
    /// </summary>
    private const uint ID_BLUE_CRYSTAL = 65534;

    /// <summary>
    /// 同一个玩家挑战的时间间隔，默认为6秒钟
    /// </summary>
    private const int CHALLENGE_SPAN = 6;

    /// <summary>
    /// 龙魂奖励默认关卡Id
    /// </summary>
    private const int FIGHT_LEVEL_ID = 7;

    /// <summary>
    /// Fighting-slot count, reset to 3 in the constructor. It sizes m_fightingList,
    /// m_uiFightingList, m_petOneDataList, m_propertyList and each pet's skill arrays. It also
    /// sizes the middle and high fragment arrays as PET_FIGHTING_NUM+1 and +2, which
    /// HandleOnPetInfo must match with its literal 3/4/5 split.
    /// </summary>
    private static uint PET_FIGHTING_NUM = 3;

    public static uint PET_REVENAGE_LIST_MAX_LEN = 30;

    #endregion

    #region 回调
    /// <summary>
    /// Raised by SetRobDataForTip with the left rob count, the per-tier started flags and the
    /// per-tier left draw counts. The arrays passed are this manager's own arrays, so a listener
    /// sees later changes to them.
    /// </summary>
    public System.Action<int, bool[], int[]> OnPetRobDataForTipDelegate;
    /// <summary>
    /// Raised by SetPetSoulDataForTip with the soul counts per tier and the whole roster array.
    /// </summary>
    public System.Action<int[], DragonData[]> OnPetSoulDataForTipDelegate;
    /// <summary>
    /// Parameterless notice raised by SetBattlePetDataForTip after pet info loads and after each
    /// handled base-operation result.
    /// </summary>
    public System.Action OnPetBattleForTipDelegate;

    #endregion

    /// <summary>
    /// Slot index into m_petOneDataList and m_propertyList for the pet currently in battle, with -1
    /// meaning none chosen. A death moves it forward past empty slots. Relife and resetActiveIndex
    /// rescan from slot 0. When it reaches the list length, ActivePet returns null.
    /// </summary>
    private int m_activeIndex = -1;     //当前出战的宠物
    /// <summary>
    /// 按战力排序的列表
    /// </summary>
    private List<DragonData> dragListByForce = new List<DragonData>();

    /// <summary>
    /// Read from the VIP config on every access, so a VIP level change alters the total without any
    /// cached value to refresh.
    /// </summary>
    private int ALL_ROB_TIMES
    {
        get
        {
            return GetPlunderTotalTimes();
        }
    }
    /// <summary>
    /// 申明指向函数的代理变量
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    /// <returns>bool</returns>
    private delegate bool FuncSorter(DragonData left, DragonData right);

    /// <summary>
    /// A fragment index is cast to this enum to print its letter in the gained-item name. For
    /// example, index 2 prints "C" through the enum's ToString.
    /// </summary>
    enum ESoulFragmentAlphabet
    {
        A,
        B,
        C,
        D,
        E
    }

    #region field
    /// <summary>
    /// Roster size, taken from PetConfigManager.MAX_PET_GROUP in init. It sizes m_petList and
    /// bounds the loops over petInfo.pets, so init must run before pet info is handled.
    /// </summary>
    public static uint PET_NUM_MAX;

    /// <summary>
    /// DB 宠物数据
    /// </summary>
    private DBPetInfo m_dbPetInfo;

    /// <summary>
    /// One DragonData per roster slot, indexed by uiIndex. Roster slots the player has not acquired
    /// (petType 0) hold a first-level config with isLock set to true.
    /// </summary>
    private DragonData[] m_petList;

    //出战列表的id
    private uint[] m_fightingList;

    /// <summary>
    /// Pet targeted by the latest activate, fight, train or level-up request. UnlockDragonMsg,
    /// sendManueUpgradeMsg and HandleOnPetLevelUpRst read it because the request or reply carries
    /// only an index.
    /// </summary>
    private DragonData m_curPet;      //当前宠物数据
    /// <summary>
    /// Parallel to m_uiFightingList and m_propertyList. Slot i holds the battle view of the pet in
    /// fighting slot i, or null when that slot is empty.
    /// </summary>
    private PetOneData[] m_petOneDataList; //界面显示的出战PET
    /// <summary>
    /// Per-slot equipment view of the fighting pets. HandleOnRefreshLastPetEquipDatas replaces the
    /// whole array with the UI's proposed arrangement.
    /// </summary>
    private PetEquipItem[] m_uiFightingList;  //界面的出战槽位 逻辑显示的
    /// <summary>
    /// Restarted when revenge page 0 arrives and appended on each later page, then handed to the UI
    /// on the last page.
    /// </summary>
    private List<PetRevengeData> m_petRevengeList;
    //当前玩家第几个被抢
    private int m_curPlayerIdx;

    //龙魂碎片 三种各有不同数量的碎片
    private int[] m_totalDrawCount = new int[] { 10, 10, 10 };
    /// <summary>
    /// Fragment counts per tier: 3 low, PET_FIGHTING_NUM+1 middle and PET_FIGHTING_NUM+2 high.
    /// HandleOnPetInfo fills them from one flat array, and HandleOnPetSoulChangeNtf overwrites one
    /// tier at a time.
    /// </summary>
    private int[] m_lowFragment;
    private int[] m_midFragment;
    private int[] m_highFragment;

    /// <summary>
    /// 三种龙魂的数量
    /// </summary>
    private int[] m_souls;


    //抢夺共计次数
    private int m_plunderCount;
    //小龙是否开启
    private bool[] m_soulStartStatus;
    //剩余小龙次数
    private int[] m_leftDrawCount;

    /// <summary>
    /// 剩余抢夺次数
    /// </summary>
    private int m_leftRobCount;

    /// <summary>
    /// 当前出战的宠物属性，所有数值都以攻防血暴击比较合适
    /// </summary>
    private PetProperty m_activePetProperty;
    /// <summary>
    /// Per fighting slot, this holds the same PetProperty object the roster's DragonData.property
    /// refers to. Recalculating either one therefore changes both.
    /// </summary>
    private PetProperty[] m_propertyList;

    //历史记录【低中高，1，2，3】
    private E_DragonSoulType m_soulType;

    /// <summary>
    /// First-level pet configs indexed by roster slot. They give the placeholder type for roster
    /// slots the player has not acquired.
    /// </summary>
    private List<PetConfig> m_firstLevelCfgs;
    /// <summary>
    /// Flipped by each auto-train request. It is cleared on leaving the train menu, on exit, on
    /// cancel and when pills run short during a purchase.
    /// </summary>
    private bool m_autoUpgrade;

    //抢夺间隔
    private float m_prevRobTime;

    /// <summary>
    /// Set at the end of HandleOnPetInfo. OnEnter refreshes properties and panels only once this is
    /// true, because refreshUI indexes m_petList.
    /// </summary>
    private bool m_inited;

    //是否需要镜头等待，等指定镜头过去以后在弹Panel
    private bool m_isPanelPending = false;

    //死亡的index
    private int m_petDeadIndex;
    /// <summary>
    /// Asset bundle path of the opponent's fighting pet. enterFightLevel sets it and OnEnter clears
    /// it.
    /// </summary>
    private string m_fightingPetUrl;
    /// <summary>
    /// Asset bundle path of the active pet's model, refreshed whenever the fighting arrangement is
    /// rebuilt.
    /// </summary>
    private string m_myPetUrl;

    //解锁方式 1:晶钻解锁
    private int m_unlockDragonType;

    /// <summary>
    /// Public pair set from outside. When a soul change notice arrives for the soul item id stored
    /// in WAITING_SOUL_ID, HandleOnPetSoulChangeNtf runs OnUnlockByCrstal and clears the flag.
    /// </summary>
    public bool m_isWaitingGoods;
    public uint WAITING_SOUL_ID;

    //抢夺匹配的对象列表
    private PetSoulPlunderTargetInfo[] m_plunderMatchList;
    #endregion

    /// <summary>
    /// Position of the shown pet within dragListByForce. HandleOnLastOrNextPetDataReq steps it and
    /// wraps at both ends.
    /// </summary>
    private int m_curShowIndex = 0;

    /// <summary>
    /// Runs once per instance through Instance(). Every handler attached here is removed again in
    /// OnReset, which also drops the instance, so the next Instance() call subscribes a fresh
    /// object.
    /// </summary>
    private PetManager()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnPetInfo += HandleOnPetInfo;
        ge.OnPetBaseRstHandler += HandleOnPetBaseRstHandler;
        ge.OnPetSoulChangeNtf += HandleOnPetSoulChangeNtf;
        ge.OnPetSoulCompositeRst += HandleOnPetSoulCompositeRst;
        ge.OnPetSoulDrawRst += HandleOnPetSoulDrawRst;
        ge.OnPetSoulPlunderMatchRst += HandleOnPetSoulPlunderMatchRst;
        ge.OnPetSoulPlunderRst += HandleOnPetSoulPlunderRst;
        ge.OnPetSoulStartRst += HandleOnPetSoulStartRst;
        ge.OnPetLevelUpRst += HandleOnPetLevelUpRst;
        ge.OnPetRevengeListRst += HandleOnPetRevengeListRst;
        ge.OnPetSoulQuickRobRst += HandleOnPetQuickRobRst;
        ge.OnPetNewFighting += HandlePetNewFighting;
        GamePlayEvent.Instance().OnRemotePlayerPetList += HandleOnRemotePlayerPetList;

        //VIP等级改变
        ge.OnVipLevelChangeDelegate += PetManager_OnVipLevelChangeDelegate;

        GUIGlobalEventHandler gge = GUIGlobalEventHandler.Instance();
        gge.OnNoticePetDead += HandleOnNoticePetDead;
        gge.OnNoticePlayerRelifeEnd += HandleOnNoticePlayerRelifeEnd;
        gge.OnRefreshPetActiveOrEvolutionTip += HandleRefreshPetActiveOrEvolutionTip;
        gge.OnPetShowEvolutionSort += HandlePetShowEvolutionSort;

        // Set before init runs so that init and the info handler size their arrays for 3 slots.
        PET_FIGHTING_NUM = 3;
    }

    #region 属性
    /// <summary>
    /// 剩余龙魂都
    /// </summary>
    public int[] Souls
    {
        get 
        {
            // Returns the field's array itself, so callers see later updates and any writes they
            // make change this manager's counts.
            return m_souls;
        }
    }

    public int LeftRobCount
    {
        // Recomputed as total minus used on VIP change and on pet info. It is taken from the
        // server on a successful plunder and lowered by one locally on a failed plunder or an
        // accepted quick rob.
        get { return m_leftRobCount; }
    }
    /// <summary>
    /// Same live VIP-based total as ALL_ROB_TIMES.
    /// </summary>
    public int MaxRobCount
    {
        get { return GetPlunderTotalTimes(); }
    }
  
    /// <summary>
    /// Adds the left draws only for tiers that have been started. For example, started {true,
    /// false, true} with left {4, 10, 7} gives 11. It indexes m_soulStartStatus with the same
    /// index, and init gives both arrays SOUL_TYPE entries.
    /// </summary>
    public int AllLeftDrawCount
    {
        get
        {
            int leftDrawCount = 0;
            if (m_leftDrawCount != null)
            {
                for (int i = 0, count = m_leftDrawCount.Length; i < count; i++)
                {
                    leftDrawCount += m_soulStartStatus[i] ? m_leftDrawCount[i] : 0;
                }
            }
            return leftDrawCount;
        }
    }

    /// <summary>
    /// Counts 10 draws per started tier, the same figure each m_totalDrawCount entry holds. Two
    /// started tiers give 20, and 0 is returned before init.
    /// </summary>
    public int AllMaxDrawCount
    {
        get 
        {
            int maxDrawCount = 0;
            if (m_soulStartStatus != null)
            {
                maxDrawCount += m_soulStartStatus[0] ? 10 : 0;
                maxDrawCount += m_soulStartStatus[1] ? 10 : 0;
                maxDrawCount += m_soulStartStatus[2] ? 10 : 0;
            }
            return maxDrawCount;
        }
    }
    /// <summary>
    /// VIP等级改变特殊处理
    /// </summary>
    /// <param name="obj"></param>
    void PetManager_OnVipLevelChangeDelegate(uint obj)
    {
        // The total plunder count depends on VIP level, so the remaining count is rebuilt from the
        // server's used count. For example, a total that rises from 5 to 8 with 3 used gives 5
        // left. The soul panel and tip are then refreshed.
        m_leftRobCount = GetPlunderTotalTimes() - m_plunderCount;
        //设置抢夺信息
        HandleOnRequestRefreshDragonSoul();
    }

    /// <summary>
    /// Picks the first occupied slot as active. The list is rebuilt from m_fightingList if it does
    /// not exist yet. When every slot is empty the index ends at the list length and no relife
    /// notice is sent.
    /// </summary>
    void HandleOnNoticePlayerRelifeEnd()
    {
        m_activeIndex = 0;
        PetOneData petOneData = null;
        if (m_petOneDataList == null) checkPetOneDataList();
        while (m_activeIndex < m_petOneDataList.Length)
        {
            petOneData = m_petOneDataList[m_activeIndex];
            if (petOneData != null)
            {
                break;
            }
            m_activeIndex++;
        }
        if (petOneData != null)
        {
            GlobalEvent.Instance().CliNoticePetRelife(petOneData);
        }
    }

    /// <summary>
    /// Moves to the next occupied slot after the one that died, refills its HP and announces it.
    /// For example, slots {A, null, C} with A dying step 0→1→2 and revive C. When no slot is left
    /// the index equals the length and ActivePet and ActivePetProperty return null.
    /// </summary>
    void HandleOnNoticePetDead()
    {
        //死亡的是人 不处理
        if (ActorManager.Instance() != null
            && ActorManager.Instance().LocalPlayer != null
            && !ActorManager.Instance().LocalPlayer.IsAlive)
        {
            return;
        }

        m_activeIndex++;
        PetOneData petOneData = null;
        if (m_petOneDataList == null) checkPetOneDataList();
        while (m_activeIndex < m_petOneDataList.Length)
        {
            petOneData = m_petOneDataList[m_activeIndex];
            if (petOneData != null)
            {
                break;
            }
            m_activeIndex++;
        }
        if (petOneData != null)
        {
            // The revived pet starts at full health, taken from its final MAX_HP property.
            petOneData.maxHp = (uint)petOneData.property.getFinalProperty(E_PROPERTY.MAX_HP);
            petOneData.currHp = petOneData.maxHp;
            GlobalEvent.Instance().CliNoticePetRelife(petOneData);
        }
    }

    /// <summary>
    /// Does nothing before the slot list exists. Otherwise it selects the first occupied slot and
    /// broadcasts it. That broadcast carries null when all slots are empty, because ActivePet
    /// rejects an index equal to the length.
    /// </summary>
    public void resetActiveIndex()
    {
        if (m_petOneDataList == null)
        {
            return;
        }

        m_activeIndex = 0;
        while (m_activeIndex < m_petOneDataList.Length)
        {
            if (m_petOneDataList[m_activeIndex] != null)
            {
                break;
            }
            m_activeIndex++;
        }
        GlobalEvent.Instance().ActivatedPet(ActivePet);
    }

    public PetProperty ActivePetProperty
    {
        get
        {
            // Returns null before the data arrives and after the last pet has died.
            if (m_activeIndex < 0 || m_propertyList == null || m_activeIndex >= m_propertyList.Length) return null;
            return m_propertyList[m_activeIndex];
        }
    }

    /// <summary>
    /// Returns null when the list is missing or the index is -1 or past the end. The second case
    /// happens after every fighting pet has died.
    /// </summary>
    public PetOneData ActivePet
    {
        get
        {
            if (m_petOneDataList == null) return null;
            if (m_activeIndex < 0 || m_activeIndex >= m_petOneDataList.Length) return null;
            return m_petOneDataList[m_activeIndex];
        }
    }

    /// <summary>
    /// Scans backward from the last slot to the active one and stops at the first occupied slot
    /// found. It is true only when that slot holds the active pet. For example, slots {A, B, null}
    /// with active 1 check slot 2 (empty), then B, which matches, giving true.
    /// </summary>
    public bool isActivePetLast
    {
        get {
            PetOneData tempData = null;
            PetOneData actData = ActivePet;
            for (int i = m_petOneDataList.Length - 1; i >= m_activeIndex; i--)
            {
                tempData = m_petOneDataList[i];
                if (tempData != null) {
                    if (actData != null
                        && actData.uiIndex == tempData.uiIndex) 
                    {
                        return true;
                    }
                    break;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the live slot array that the handlers in this class replace or patch.
    /// </summary>
    public PetOneData[] PetOneDataList
    {
        get
        {
            return m_petOneDataList;
        }
    }

    /// <summary>
    /// 等待镜头需要显示的界面
    /// </summary>
    public bool isPanelPending
    {
        get { return m_isPanelPending; }
    }
    #endregion

    #region ICommonManager 实现

    /// <summary>
    /// Also assigned from outside this class. OnEnter resets it to null, and enterFightLevel fills
    /// it.
    /// </summary>
    public string fightingPetUrl
    {
        get { return m_fightingPetUrl; }
        set { m_fightingPetUrl = value; }
    }

    public string myPetUrl
    {
        get { return m_myPetUrl; }
    }

    //单实例
    private static PetManager m_instance;
    /// <summary>
    /// Lazily builds the singleton. Because the constructor subscribes to global events, the first
    /// call starts listening even before init runs.
    /// </summary>
    public static PetManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new PetManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Allocates the arrays that HandleOnPetInfo writes into, then requests pet info. It must run
    /// before that reply is handled. With 3 fighting slots the fragment arrays get 3, 4 and 5
    /// entries, which matches the flat 12-entry split in HandleOnPetInfo.
    /// </summary>
    public void init()
    {
        m_souls = new int[SOUL_TYPE];
        m_lowFragment = new int[SOUL_TYPE];
        m_midFragment = new int[PET_FIGHTING_NUM + 1];
        m_highFragment = new int[PET_FIGHTING_NUM + 2];
        m_soulStartStatus = new bool[SOUL_TYPE];
        m_leftDrawCount = new int[SOUL_TYPE];
        m_leftRobCount = 0;

        m_firstLevelCfgs = PetConfigManager.Instance().GetAllPetFirstLevel();
        PET_NUM_MAX = PetConfigManager.Instance().MAX_PET_GROUP;

        requestPetInfo();
    }

    public void requestPetInfo()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("---------------Time:" + DateTime.Now.ToString("MM/dd HH:mm:ss:fff") + " 请求宠物信息 requestPetInfo");
        }
        CGMobilePetInfoReq req = new CGMobilePetInfoReq();
        // The reply arrives through GlobalEvent.OnPetInfo and is handled by HandleOnPetInfo, which
        // rebuilds all pet state.
        NetworkProxy.SendMsg(req, true, true);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    void refreshUI()
    {
        // Updates force on every roster pet. It pushes the main, skill and train panels for the
        // configured default pet only when that pet is still locked. When no such pet exists, it
        // pushes every pet's panels in roster order. It then hides the full view by sending null.
        // m_petList must be filled first.
        GUIGlobalEvent ui = GUIGlobalEvent.Instance();
        DragonData dd = null;
        int pillNum = BagManager.Instance().getItemTotalNum(PET_PILL);
        uint defaultPetId = WorldParConfigManager.Instance().getParConfig(
            (uint)E_WORLD_PAR.DEFAULT_SHOW_DRAGON).parValue;    //默认展开宠物

        bool findDefaultPet = false;
        for (int i = 0; i < PET_NUM_MAX; i++)
        {
            dd = m_petList[i];
            dd.UpdateForce();       //更新战力信息
            //默认进来先展开第一条龙
            if (dd.cfg.id == defaultPetId && dd.isLock == true)
            {
                findDefaultPet = true;
                ui.RefreshDragonMainInfo(dd);
                ui.RefreshDragonSkillInfo(dd);
                // genNextDragon previews the pet's next level. It is null when no config exists
                // for nextId.
                ui.RefreshDragonTrain(dd, genNextDragon(dd));
            }
        }

        //如果没找到就默认0 
        if (!findDefaultPet)
        {
            for (int i = 0; i < PET_NUM_MAX; i++)
            {
                dd = m_petList[i];
                ui.RefreshDragonMainInfo(dd);
                ui.RefreshDragonSkillInfo(dd);
                ui.RefreshDragonTrain(dd, genNextDragon(dd));
            }
        }
        ui.RefreshDragonMainInfo(null);         //隐藏全图显示的Panel
        GUIGlobalEvent.Instance().RefreshDragonPill(pillNum);
        GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);
        GUIGlobalEvent.Instance().RefreshPetBattleSlot(m_uiFightingList);

        //刷新出战宠物是否能激活和进化提示
        HandleRefreshPetActiveOrEvolutionTip();
    }

    /// <summary>
    /// Attaches the UI request handlers only while the pet panel is open, so each one must be
    /// removed again in OnExit. Properties and panels are refreshed only when pet info has already
    /// arrived.
    /// </summary>
    public void OnEnter()
    {
        GUIGlobalEventHandler gge = GUIGlobalEventHandler.Instance();

        //请求吸收龙魂
        gge.OnRequestAbsorptionDragonSoul += HandleOnRequestAbsorptionDragonSoul;
        //请求自动训练
        gge.OnRequestAutoUpgradeDragon += HandleOnRequestAutoUpgradeDragon;

        //请求抽取龙魂
        gge.OnRequestExtractDragonSoulChip += HandleOnRequestExtractDragonSoul;
        //手动提升宠物等级
        gge.OnRequestUpgradePetTrain += HandleOnRequestManulUpgradeDragon;
        //请求刷新龙魂小龙图标
        gge.OnRequestRefreshChipDragonSoul += HandleOnRequestRefreshDragonSoul;
        //请求合成龙魂
        gge.OnRequestSynthesisDragonSoul += HandleOnRequestSynthesisDragonSoul;
        //请求解锁宠物
        gge.OnRequestUnlockDragon += HandleOnRequestUnlockDragon;
        //请求解除龙魂图标锁定
        gge.OnRequestUnlockDragonSoulChip += HandleOnRequestUnlockDragonSoul;
        //请求宠物出战
        gge.OnRequestActiveBattle += HandleOnRequestActiveBattle;
        //主动抢夺
        gge.OnRequestRobPlayers += HandleOnRequestRobPlayers;
        //请求抢夺对象的逻辑
        gge.OnRequestRobPlayer += HandleOnRequestRobPlayer;
        //通知逻辑更改了Menu
        gge.OnNoticLogicPetMenuChange += HandleOnNoticLogicPetMenuChange;
        //请求取消自动训练
        gge.OnRequestCancelPetTrainAuto += HandleOnRequestCancelPetTrainAuto;

        //进化
        gge.OnPetEvolutionRequest += HandleOnPetEvolutionRequest;
        gge.OnPetLevelUpRequest += HandleOnPetLevelUpRequest;
        gge.OnRefreshLastPetEquipDatas += HandleOnRefreshLastPetEquipDatas;
        gge.OnLastOrNextPetDataReq += HandleOnLastOrNextPetDataReq;
        //快速抢夺请求
        gge.OnRequestQuickRobPetSoul += HandleRequestQuickPetSoul;
        m_isPanelPending = false;
        ComponentSingleton<PetUI>.Ins.Show();
        // Clears the opponent pet path so a stale bundle from an earlier plunder fight is not
        // reused.
        m_fightingPetUrl = null;

        if (m_inited)
        {
            // Properties are recomputed from the current master property before the panels read
            // them, so force and HP shown match the player's present stats.
            updatePetProperty();
            refreshUI();
        }

        GUIGlobalEventHandler.Instance().ExcuteOpenPetUI();
    }

    /// <summary>
    /// Stops auto-training so no further level-up requests are chained after the panel closes, then
    /// detaches the handlers attached in OnEnter and hides the panel.
    /// </summary>
    public void OnExit()
    {
        m_autoUpgrade = false;
        GUIGlobalEventHandler gge = GUIGlobalEventHandler.Instance();
        gge.OnRequestAbsorptionDragonSoul -= HandleOnRequestAbsorptionDragonSoul;
        gge.OnRequestAutoUpgradeDragon -= HandleOnRequestAutoUpgradeDragon;

        gge.OnRequestExtractDragonSoulChip -= HandleOnRequestExtractDragonSoul;
        gge.OnRequestUpgradePetTrain -= HandleOnRequestManulUpgradeDragon;

        gge.OnRequestRefreshChipDragonSoul -= HandleOnRequestRefreshDragonSoul;
        gge.OnRequestSynthesisDragonSoul -= HandleOnRequestSynthesisDragonSoul;
        gge.OnRequestUnlockDragon -= HandleOnRequestUnlockDragon;

        gge.OnRequestUnlockDragonSoulChip -= HandleOnRequestUnlockDragonSoul;
        gge.OnRequestActiveBattle -= HandleOnRequestActiveBattle;
        gge.OnRequestRobPlayers -= HandleOnRequestRobPlayers;
        gge.OnRequestRobPlayer -= HandleOnRequestRobPlayer;
        gge.OnNoticLogicPetMenuChange -= HandleOnNoticLogicPetMenuChange;

        //进化
        gge.OnPetEvolutionRequest -= HandleOnPetEvolutionRequest;
        gge.OnPetLevelUpRequest -= HandleOnPetLevelUpRequest;
        gge.OnRefreshLastPetEquipDatas -= HandleOnRefreshLastPetEquipDatas;
        gge.OnLastOrNextPetDataReq -= HandleOnLastOrNextPetDataReq;
        //快速抢夺请求
        gge.OnRequestQuickRobPetSoul -= HandleRequestQuickPetSoul;

        ComponentSingleton<PetUI>.Ins.Hide(CommonUIManager.DestroySystemMenu);
    }

    /// <summary>
    /// Removes every subscription made in the constructor and drops the singleton. It also clears
    /// the static DragonData.s_PetEquipItems cache, so a new instance must run init and receive pet
    /// info again.
    /// </summary>
    public void OnReset()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("PetManager.OnReset");
        }
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnPetInfo -= HandleOnPetInfo;
        ge.OnPetBaseRstHandler -= HandleOnPetBaseRstHandler;
        ge.OnPetSoulChangeNtf -= HandleOnPetSoulChangeNtf;
        ge.OnPetSoulCompositeRst -= HandleOnPetSoulCompositeRst;
        ge.OnPetSoulDrawRst -= HandleOnPetSoulDrawRst;
        ge.OnPetSoulPlunderMatchRst -= HandleOnPetSoulPlunderMatchRst;
        ge.OnPetSoulPlunderRst -= HandleOnPetSoulPlunderRst;
        ge.OnPetSoulStartRst -= HandleOnPetSoulStartRst;
        ge.OnPetLevelUpRst -= HandleOnPetLevelUpRst;
        ge.OnPetRevengeListRst -= HandleOnPetRevengeListRst;
        ge.OnPetSoulQuickRobRst -= HandleOnPetQuickRobRst;
        ge.OnPetNewFighting -= HandlePetNewFighting;
        GamePlayEvent.Instance().OnRemotePlayerPetList -= HandleOnRemotePlayerPetList;
        GUIGlobalEventHandler.Instance().OnNoticePetDead -= HandleOnNoticePetDead;

        //VIP等级改变
        ge.OnVipLevelChangeDelegate -= PetManager_OnVipLevelChangeDelegate;
        GUIGlobalEventHandler.Instance().OnNoticePlayerRelifeEnd -= HandleOnNoticePlayerRelifeEnd;
        GUIGlobalEventHandler.Instance().OnRefreshPetActiveOrEvolutionTip -= HandleRefreshPetActiveOrEvolutionTip;
        GUIGlobalEventHandler.Instance().OnPetShowEvolutionSort -= HandlePetShowEvolutionSort;
        m_instance = null;
        DragonData.s_PetEquipItems.Clear();
    }

    /// <summary>
    /// Clears the pet bonuses on the player's property and re-adds them from the current slots, for
    /// callers that changed the player's stats.
    /// </summary>
    public void refreshPetPropertyOutSide()
    {
        refreshFightingPetProperty(null, m_uiFightingList);
    }

    /// <summary>
    /// For each slot property, re-derives it from the master property, recalculates it and refills
    /// the matching slot's HP to the new maximum. It reads m_petOneDataList with the same index,
    /// and both arrays have PET_FIGHTING_NUM entries.
    /// </summary>
    public void updatePetProperty()
    {
        PetProperty pp = null;
        int num = m_propertyList != null ? m_propertyList.Length : 0;
        float diff = 0f;
        PetOneData pod = null;
        for (int i = 0; i < num; i++)
        {
            pp = m_propertyList[i];
            pod = m_petOneDataList[i];
            if (pp != null)
            {
                pp.updateFromMasterProperty();
                pp.recalcuAll();
                if (pod != null)
                {
                    pod.maxHp = (uint)pp.getFinalProperty(E_PROPERTY.MAX_HP);
                    pod.currHp = pod.maxHp;
                }
            }
        }
    }

    /// <summary>
    /// 计算出战宠物对主角属性的增益
    /// </summary>
    /// <param name="prevList">上个出战列表</param>
    /// <param name="nextList">下一个出战列表(null表示只清除出战的附加属性)</param>    
    private void refreshFightingPetProperty(PetEquipItem[] prevList, PetEquipItem[] nextList)
    {
        // prevList is not read. Every call first clears the PET_ADD and SCALE_PET_ADDON
        // extensions, so passing null for nextList only strips the bonuses. For each occupied
        // slot, the config bonus plus the evolution bonus is converted and scaled by (1 +
        // PET_AFFECT_RATE). For example, a tuned value of 100 with rate 0.2 adds 120.
        PlayerProperty pProperty = MyPlayerInfo.Instance().Property;

        //清理掉原来的出战宠物附加的属性
        pProperty.getPropertyItem(E_PROPERTY_ITEM_TYPE.PET_ADD).clearExtend();
        pProperty.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_PET_ADDON).clearExtend();
        PetConfig cfg = null;
        PetEvolutionConfig evoCfg = null;

        float attrNumberVal = 0.0f;
        float attrScaleVal = 0.0f;
        float attrNumberExt = 0.0f;
        float attrScaleExt = 0.0f;

        if (nextList != null)
        {
            // These per-slot arrays stay aligned with nextList. An empty slot gets NONE and zeros,
            // so index i always describes slot i.
            E_PROPERTY[] petAddPropList = new E_PROPERTY[nextList.Length];
            float[] petAddOriValList = new float[nextList.Length];
            float[] petAddScaleValList = new float[nextList.Length];
            float addRate = pProperty.getFinalProperty(E_PROPERTY.PET_AFFECT_RATE);
            for (int i = 0; i < nextList.Length; i++)
            {
                if (nextList[i] != null)
                {
                    cfg = nextList[i].cfg;
                    evoCfg = PetConfigManager.Instance().getEvolutionConfig(cfg.group_id, nextList[i].evolutionLevel);
                    // The current value is read after the clear, so two fighting pets that boost
                    // the same attribute stack their bonuses instead of overwriting each other.
                    attrNumberVal = pProperty.getProperty(E_PROPERTY_ITEM_TYPE.PET_ADD, cfg.attr_type_add_owner);

                    attrNumberExt = PropertyForShow.tuneProperty(cfg.attr_add_owner + evoCfg.attr_add_owner, E_PropertyScaleType.PET_ADDON, (uint)cfg.attr_type_add_owner);
                    attrNumberExt = attrNumberExt * (1 + addRate);           //EFF002
                    pProperty.setProperty(E_PROPERTY_ITEM_TYPE.PET_ADD, cfg.attr_type_add_owner, attrNumberVal + attrNumberExt, true);

                    attrScaleVal = pProperty.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_PET_ADDON, cfg.attr_type_add_owner);
                    attrScaleExt = PropertyForShow.scaleProperty(cfg.attr_add_owner + evoCfg.attr_add_owner, E_PropertyScaleType.PET_ADDON, (uint)cfg.attr_type_add_owner);
                    attrScaleExt = attrScaleExt * (1 + addRate);                 //EFF002
                    pProperty.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_PET_ADDON, cfg.attr_type_add_owner, attrScaleExt + attrScaleVal);

                    petAddPropList[i] = cfg.attr_type_add_owner;
                    petAddOriValList[i] = attrNumberExt;
                    petAddScaleValList[i] = attrScaleExt;
                }
                else
                {
                    petAddPropList[i] = E_PROPERTY.NONE;
                    petAddOriValList[i] = 0.0f;
                    petAddScaleValList[i] = 0.0f;
                }
            }
            pProperty.PetAddPropList = petAddPropList;
            pProperty.PetAddOriValList = petAddOriValList;
            pProperty.PetAddScaleValList = petAddScaleValList;
            // The three lists above are published before recalcuPetAddon, which applies them to
            // the player's property.
            pProperty.recalcuPetAddon();
        }
    }

    #endregion


    /// <summary>
    /// One flag drives both the pet panel hint and the notification badge, so the two cannot
    /// disagree.
    /// </summary>
    void HandleRefreshPetActiveOrEvolutionTip()
    {
        bool canIevo = CheckPetCanActiveOrEvolution();
        GUIGlobalEvent.Instance().PetCanActiveTipOrEvolution(canIevo);
        NotificationManager.Instance().RefreshPetActiveOrEvolTip(canIevo);
    }

    /// <summary>
    /// 检测出战宠物是否可以激活或者进化
    /// </summary>
    /// <returns></returns>
    bool CheckPetCanActiveOrEvolution()
    {
        // True as soon as any roster pet can be activated or evolved. It is false before pet info
        // arrives.
        if (m_petList == null)
        {
            return false;
        }
        foreach (DragonData dd in m_petList)
        {
            if (dd == null)
            {
                continue;
            }
            if (dd.CanActive)
            {
                return true;
            }
            if (dd.CanEvolution)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 检测出战宠物是否可以进化
    /// </summary>
    /// <returns></returns>
    public bool CheckPetCanEvolution()
    {
        // Same scan but for evolution only. It walks m_petList directly, so it needs pet info to
        // have arrived.
        foreach (DragonData dd in m_petList)
        {
            if (dd == null)
            {
                continue;
            }
            if (dd.CanEvolution)
            {
                return true;
            }
        }
        return false;
    }


    void HandleOnRequestPetSkillNextDataAndExp(DragonData petData)
    {

    }

    /// <summary>
    /// Leaving the train menu stops auto-training. Opening the revenge menu requests the list,
    /// which comes back page by page to HandleOnPetRevengeListRst.
    /// </summary>
    void HandleOnNoticLogicPetMenuChange(PetUI.EButtonType type)
    {
        if (type != PetUI.EButtonType.Train)
        {
            m_autoUpgrade = false;
        }

        if (type == PetUI.EButtonType.Revenge)
        {
            CGMobilePetRevengeListReq req = new CGMobilePetRevengeListReq();
            NetworkProxy.SafeSendMsg(req, true, 1794);
        }
    }

    /// <summary>
    /// Clears the local flag and tells the panel to reset its auto-train state.
    /// </summary>
    void HandleOnRequestCancelPetTrainAuto()
    {
        m_autoUpgrade = false;
        GUIGlobalEvent.Instance().CancelPetAutoTrain();
    }


    /// <summary>
    /// Rejects the request when no robs are left, and also when fewer than CHALLENGE_SPAN seconds
    /// have passed since the last plunder result. For example, a result at 100.0 s and a request at
    /// 104.5 s is rejected. playerId is the target's position in the last match list, and the tier
    /// comes from the match request.
    /// </summary>
    void HandleOnRequestRobPlayer(int playerId)
    {
        if (!checkHasRobLeftTime())
        {
            return;
        }

        if (Time.realtimeSinceStartup - m_prevRobTime < CHALLENGE_SPAN)
        {
            Helper.showOpMsg(1003002);
            return;
        }

        CGMobilePetSoulPlunderReq req = new CGMobilePetSoulPlunderReq();
        req.roleIndex = (byte)playerId;
        req.soulType = (int)m_soulType;
        m_curPlayerIdx = playerId;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Shows the out-of-robs message and returns false when the remaining count is zero or lower.
    /// </summary>
    bool checkHasRobLeftTime()
    {
        if (m_leftRobCount <= 0)
        {
            Helper.showOpMsg(1003001);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stores the tier so the later plunder request for a chosen target uses the same tier.
    /// </summary>
    void HandleOnRequestRobPlayers(E_DragonSoulType type)
    {

        CGMobilePetSoulPlunderMatchReq req = new CGMobilePetSoulPlunderMatchReq();
        req.soulType = (int)type;
        m_soulType = type;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Sends only the pet index, with no fightingIndex. HandleOnPetBaseRstHandler later places the
    /// pet into the lowest empty slot.
    /// </summary>
    void HandleOnRequestActiveBattle(DragonData data)
    {
        CGMobilePetBaseReq req = new CGMobilePetBaseReq();
        req.operateType = (int)EMobilePetBaseOperateType.E_PET_BASE_FIGHTING;
        req.petIndex = (byte)data.uiIndex;
        m_curPet = data;
        //fightingIndex是选择宠物的时候拨片的时候才有
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// When the player's level is below the tier's start level, the tier can be started for 100
    /// crystals per missing level. For example, required 40 at level 35 costs 500. That offer's
    /// confirmation is handled by OnCrystalUnlockDragonSoulOk. Otherwise the prestige requirement
    /// must also be met before the start request is sent.
    /// </summary>
    void HandleOnRequestUnlockDragonSoul(E_DragonSoulType type)
    {
        MyPlayerInfo myPlayerInfo = MyPlayerInfo.Instance();
        uint needPresitge = myPlayerInfo.MyAssetProperty.prestige;
        PetSoulDrawConfig pdConfig = PetConfigManager.Instance().GetPetSoulDrawConfig((uint)type);
        m_soulType = type;
        if (pdConfig.level_require_of_start > myPlayerInfo.Level)
        {
            m_crystalCost = (pdConfig.level_require_of_start - (uint)myPlayerInfo.Level) * 100;
            Helper.ShowOpMsgWithOkAndCancel(1003011, new Action(OnCrystalUnlockDragonSoulOk), null, m_crystalCost);

            //检查未绑和绑定的晶钻
            AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(m_crystalCost);

            return;
        }

        // This compares the prestige requirement with the player's prestige.
        if (pdConfig.prestige_req > needPresitge)
        {
            Helper.showOpMsg(1003003);
            return;
        }

        CGMobilePetSoulStartReq req = new CGMobilePetSoulStartReq();
        req.soulType = (byte)type;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Checks the total crystal balance against the cost stored when the offer was made. A
    /// shortfall opens the charge prompt. Otherwise it sends the start request for m_soulType,
    /// whose reply goes to HandleOnPetSoulStartRst.
    /// </summary>
    void OnCrystalUnlockDragonSoulOk()
    {
        if (m_crystalCost > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            Helper.ShowOpMsgWithOkAndCancel(1000001, null, new Action(AutoBuyManager.Instance().OnGotoCharge), null);

            ComponentSingleton<MSGBoxUI>.Ins.SetRechargeState();
        }
        else
        {
            CGMobilePetSoulStartReq req = new CGMobilePetSoulStartReq();
            req.soulType = (byte)m_soulType;
            NetworkProxy.SendMsg(req, true, false);
        }
    }
    void OnChargeCrystal()
    {

    }

    /// <summary>
    /// activate_item_num is a quantity. Zero unlocks immediately. For a red or blue crystal item,
    /// the matching balance must cover the quantity before a confirmation box sends the request,
    /// and a shortfall opens charging. Any other item type shows a config error box.
    /// </summary>
    void HandleOnRequestUnlockDragon(DragonData data)
    {
        MyPlayerInfo myPlayerInfo = MyPlayerInfo.Instance();
        m_curPet = data;
        uint itemIdNeeded = data.cfg.activate_item_num;      //解锁需要的材料数量
        if (itemIdNeeded == 0)
        {
            UnlockDragonMsg();
            m_unlockDragonType = 0;
            return;
        }
        if (data.cfg.activate_item == ID_RED_CRYSTAL)
        {

            if (myPlayerInfo.MyAssetProperty.totalCrystal >= itemIdNeeded)
            {
                Helper.ShowOpMsgWithOkAndCancel(1003012, () =>
                {
                    UnlockDragonMsg();
                }, null, itemIdNeeded);
            }
            else
            {
                AutoBuyManager.Instance().gotoCharge();
            }
            return;
        }
        if (data.cfg.activate_item == ID_BLUE_CRYSTAL)
        {
            if (myPlayerInfo.MyAssetProperty.blue_crystal >= itemIdNeeded)
            {

                Helper.ShowOpMsgWithOkAndCancel(1003012, () =>
                {
                    UnlockDragonMsg();
                }, null, itemIdNeeded);
            }
            else
            {
                AutoBuyManager.Instance().gotoCharge();
            }
            return;
        }
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, "unlock type not match, check config files");
    }

    /// <summary>
    /// Builds the request from m_curPet, so the caller must set that field first.
    /// </summary>
    void UnlockDragonMsg()
    {
        CGMobilePetBaseReq req = new CGMobilePetBaseReq();
        req.operateType = (int)EMobilePetBaseOperateType.E_PET_BASE_ACTIVATE;
        req.petIndex = (byte)m_curPet.uiIndex;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Flags a crystal unlock so that the activate result subtracts cfg.activate_crystal from the
    /// local total. It sends for whatever pet m_curPet currently holds.
    /// </summary>
    public void OnUnlockByCrstal()
    {
        m_unlockDragonType = 1;
        UnlockDragonMsg();
    }


    /// <summary>
    /// Looks up the recipe by SOUL_MARK plus the tier offset. Every fragment slot must reach its
    /// required count, and the first shortfall shows the tier's message and aborts. For example, a
    /// middle recipe of {2,2,2,2} with owned {3,1,5,2} fails at index 1.
    /// </summary>
    void HandleOnRequestSynthesisDragonSoul(E_DragonSoulType type)
    {
        PetSoulCompositeConfig cfg = PetConfigManager.Instance().GetPetSoulCompositeConfig((uint)type + (uint)SOUL_MARK);
        //先判断碎片数量
        switch (type)
        {
            case E_DragonSoulType.Unkown:
                for (int i = 0; i < SOUL_TYPE; i++)
                {
                    if (m_lowFragment[i] < cfg.soul_fragment[i])
                    {
                        Helper.showOpMsg(1003005);
                        return;
                    }
                }
                break;
            case E_DragonSoulType.Middle:
                for (int i = 0; i < PET_FIGHTING_NUM + 1; i++)
                {
                    if (m_midFragment[i] < cfg.soul_fragment[i])
                    {
                        Helper.showOpMsg(1003006);
                        return;
                    }
                }
                break;
            case E_DragonSoulType.High:
                for (int i = 0; i < PET_FIGHTING_NUM + 2; i++)
                {
                    if (m_highFragment[i] < cfg.soul_fragment[i])
                    {
                        Helper.showOpMsg(1003007);
                        return;
                    }
                }
                break;
        }

        CGMobilePetSoulCompositeReq req = new CGMobilePetSoulCompositeReq();
        req.soulType = (int)type;
        m_soulType = type;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// For each tier it reports locked when the tier is not started, together with its start level.
    /// It then pushes the soul counts, fragment chips, rob and draw counters and tip data, which
    /// redraws the whole soul panel from local state.
    /// </summary>
    void HandleOnRequestRefreshDragonSoul()
    {
        PetSoulDrawConfig pdConfig = null;
        for (int i = 0; i < SOUL_TYPE; i++)
        {
            pdConfig = PetConfigManager.Instance().GetPetSoulDrawConfig((uint)i);
            GUIGlobalEvent.Instance().RefreshDragonSoulChipLockInfo(i, !m_soulStartStatus[i], (int)pdConfig.level_require_of_start, 0);
        }
        GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);
        refreshSoulChips();
        GUIGlobalEvent.Instance().RefreshRobAndLotteryCount(
            m_leftRobCount, ALL_ROB_TIMES, m_leftDrawCount, m_totalDrawCount);
        SetRobDataForTip();
    }

    /// <summary>
    /// Pairs each tier's owned fragments with the required counts stored in that tier's composite
    /// config.
    /// </summary>
    private void refreshSoulChips()
    {
        //合成表里的龙魂碎片表示合成需要的碎片数量
        PetSoulCompositeConfig lowCfg = PetConfigManager.Instance().GetPetSoulCompositeConfig((uint)SOUL_MARK);
        PetSoulCompositeConfig midCfg = PetConfigManager.Instance().GetPetSoulCompositeConfig((uint)SOUL_MARK + 1);
        PetSoulCompositeConfig highCfg = PetConfigManager.Instance().GetPetSoulCompositeConfig((uint)SOUL_MARK + 2);
        GUIGlobalEvent.Instance().RefreshDragonSoulChipInfos(
            m_lowFragment, lowCfg.soul_fragment,
            m_midFragment, midCfg.soul_fragment,
            m_highFragment, highCfg.soul_fragment);
    }

    /// <summary>
    /// A nextId of 0 is treated as the top level and stops training. With too few pills, an
    /// auto-upgrade run stops with a message. A manual request instead opens auto-buy for the
    /// difference, for example 5 needed and 2 owned buys 3, with sendManueUpgradeMsg as the
    /// purchase callback.
    /// </summary>
    void ManulUpgradeDragon(DragonData data, bool isAuto)
    {
        if (data.cfg.nextId == 0)
        {
            Helper.showOpMsg(1003008);
            GUIGlobalEvent.Instance().CancelPetAutoTrain();
            return;
        }

        m_curPet = data;
        int expPillNum = BagManager.Instance().getItemTotalNum(PET_PILL);
        int needNum = (int)data.cfg.cost_exp_item;
        //经验丹不足
        if (expPillNum < needNum)
        {
            if (m_autoUpgrade && isAuto)
            {
                Helper.showOpMsg(1003009);
                GUIGlobalEvent.Instance().CancelPetAutoTrain();
                return;
            }

            AutoBuyManager.Instance().autoBuyOne(1003013, needNum - expPillNum, (int)PET_PILL, sendManueUpgradeMsg, 1003009);
            GUIGlobalEvent.Instance().CancelPetAutoTrain();
            if (m_autoUpgrade)
            {
                m_autoUpgrade = false;
            }

            return;
        }

        sendManueUpgradeMsg();
    }

    /// <summary>
    /// Manual training from the panel, passed to ManulUpgradeDragon with isAuto false.
    /// </summary>
    void HandleOnRequestManulUpgradeDragon(DragonData data)
    {
        ManulUpgradeDragon(data, false);
    }

    /// <summary>
    /// Sends the training request for m_curPet, which ManulUpgradeDragon sets before either the
    /// direct or the post-purchase path reaches here.
    /// </summary>
    void sendManueUpgradeMsg()
    {
        CGMobilePetBaseReq req = new CGMobilePetBaseReq();
        req.petIndex = (byte)m_curPet.uiIndex;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// The tier enum is cast to index the per-tier draw counts. A tier with no draws left is
    /// refused before sending, and the tier is remembered for the result.
    /// </summary>
    void HandleOnRequestExtractDragonSoul(E_DragonSoulType type)
    {
        if (m_leftDrawCount[(int)type] <= 0)
        {

            Helper.showOpMsg(1003010);
            return;
        }

        CGMobilePetSoulDrawReq req = new CGMobilePetSoulDrawReq();
        req.soulType = (int)type;
        m_soulType = type;
        NetworkProxy.SendMsg(req, true, false);
    }


    /// <summary>
    /// Applies the same top-level and pill checks as manual training. When they pass, it toggles
    /// the flag, so a second request turns auto-training off.
    /// </summary>
    void HandleOnRequestAutoUpgradeDragon(DragonData data)
    {
        if (data.cfg.nextId == 0)
        {
            Helper.showOpMsg(1003008);
            GUIGlobalEvent.Instance().CancelPetAutoTrain();
            return;
        }

        int expPillNum = BagManager.Instance().getItemTotalNum(PET_PILL);
        int needNum = (int)data.cfg.cost_exp_item;
        //经验丹不足
        if (expPillNum < needNum)
        {
            m_autoUpgrade = false;
            Helper.showOpMsg(1003009);
            GUIGlobalEvent.Instance().CancelPetAutoTrain();
            return;
        }
        m_autoUpgrade = !m_autoUpgrade;
    }
    void HandleOnRequestAbsorptionDragonSoul(DragonData data, E_DragonSoulType type)
    {
    }

    /// <summary>
    /// With no souls of the chosen tier, it reports a null result to the panel and opens the
    /// soul-acquisition hyperlink unless a hyperlink box is already showing. Otherwise it requests
    /// the level-up, and HandleOnPetLevelUpRst handles the reply.
    /// </summary>
    void HandleOnPetLevelUpRequest(DragonData pet, E_DragonSoulType type)
    {
        if (m_souls[(int)(type)] == 0)
        {
            GUIGlobalEvent.Instance().PetLevelUpRst(null);
            if (!(ComponentSingleton<HyperlinkBoxUI>.Ins.IsShow))
                Helper.ShowAssetHyperlink(E_HyperlinkCheckAsset_Type.PetSoul);
            return;
        }

        CGMobilePetLevelupReq req = new CGMobilePetLevelupReq();
        req.petIndex = (byte)pet.uiIndex;
        req.soulType = (int)type;
        NetworkProxy.SendMsg(req, true, false);
        m_curPet = pet;
    }

    /// <summary>
    /// The reply is handled by the EVOLUTION case of HandleOnPetBaseRstHandler, which applies the
    /// new evolution level sent by the server.
    /// </summary>
    void HandleOnPetEvolutionRequest(DragonData pet)
    {
        CGMobilePetBaseReq req = new CGMobilePetBaseReq();
        req.operateType = (int)EMobilePetBaseOperateType.E_PET_BASE_EVOLUTION;
        req.petIndex = (byte)pet.uiIndex;
        NetworkProxy.SendMsg(req, true, false);
    }

    /// <summary>
    /// Compares the UI's proposed slots with the current ones and encodes the first change as one
    /// request. An empty old slot that now has a pet, or a slot whose pet changed, equips the new
    /// pet there. An old pet found further right moves there. For example, old {A, null, null} and
    /// new {null, A, null} send A into slot 1. An old pet with no new slot is sent with
    /// fightingIndex 255.
    /// </summary>
    void HandleOnRefreshLastPetEquipDatas(PetEquipItem[] pets)
    {
        CGMobilePetBaseReq req = new CGMobilePetBaseReq();
        req.operateType = (int)EMobilePetBaseOperateType.E_PET_BASE_FIGHTING;

        PetEquipItem openPei = null;
        PetEquipItem sendPei = null;
        // The code treats 255 as the "no pet / no slot" marker in both request fields and in
        // m_fightingList.
        req.petIndex = 255;

        DragonData dd = null;
        int len = (int)PET_FIGHTING_NUM;

        bool findPetIndex = false;

        for (int i = 0; i < len; i++)
        {
            openPei = m_uiFightingList[i];
            if (openPei != null)
            {
                // Every examined old pet is marked out of battle first. The loop at the end marks
                // the pets of the new arrangement active again.
                dd = m_petList[openPei.uiIndex];
                dd.battleActive = false;
            }

            for (int j = i; j < len; j++)
            {
                sendPei = pets[j];

                if (i == j)
                {
                    if (openPei == null)
                    {
                        if (sendPei != null)
                        {
                            req.petIndex = (byte)sendPei.uiIndex;
                            req.fightingIndex = (byte)i;
                            findPetIndex = true;
                            break;
                        }
                    }
                    else
                    {
                        if (sendPei != null)
                        {
                            if (openPei.uiIndex != sendPei.uiIndex)
                            {
                                req.petIndex = (byte)sendPei.uiIndex;
                                req.fightingIndex = (byte)i;
                                findPetIndex = true;
                                break;
                            }
                        }
                        else
                        {
                            // A removal is only tentative. The inner loop keeps looking, so a
                            // later match for the same pet turns it into a move.
                            req.petIndex = (byte)openPei.uiIndex;
                            req.fightingIndex = 255;
                        }
                    }
                }
                else
                {
                    if (sendPei != null && openPei != null)
                    {
                        if (openPei.uiIndex == sendPei.uiIndex)
                        {
                            req.petIndex = (byte)sendPei.uiIndex;
                            req.fightingIndex = (byte)j;
                            findPetIndex = true;
                            break;
                        }
                    }
                }
            }

            if (findPetIndex)
            {
                break;
            }
        }

        // The new arrangement is applied locally at once, before the server replies. Slots are
        // rebuilt and pets marked in battle, and the first occupied slot becomes active and is
        // announced.
        PetOneData pod = null;
        m_activeIndex = -1;
        for (int i = 0; i < PET_FIGHTING_NUM; i++)
        {
            pod = m_petOneDataList[i];
            sendPei = pets[i];
            if (sendPei != null)
            {
                dd = m_petList[sendPei.uiIndex];
                if (pod != null)
                {
                    // The existing PetOneData object is reused with its identity fields
                    // overwritten. Its HP is refilled afterwards by updatePetProperty.
                    if (pod.uiIndex != sendPei.uiIndex)
                    {
                        pod.uiIndex = sendPei.uiIndex;
                        pod.cfg = sendPei.cfg;
                        pod.id = sendPei.cfg.id;
                        pod.property = dd.property;
                        pod.skillCfgList = dd.skillCfgList;
                        pod.evoLevel = dd.EvolutionLevel;
                    }
                }
                else
                {
                    pod = genPetOneData(dd);
                    m_petOneDataList[i] = pod;
                }
                dd.battleActive = true;
                if (m_activeIndex == -1)
                {
                    m_activeIndex = i;
                    GlobalEvent.Instance().ActivatedPet(pod);
                }
            }
            else
            {
                m_petOneDataList[i] = null;
            }
        }

        //计算对主角属性的增益
        refreshFightingPetProperty(m_uiFightingList, pets);
        // Bonuses are recomputed from the new slots before the array is replaced.
        // refreshFightingPetProperty clears the old bonuses itself, so the order does not
        // double-count.
        m_uiFightingList = pets;
        for (int i = 0; i < m_petOneDataList.Length; i++)
        {
            if (m_petOneDataList[i] != null)
            {
                m_propertyList[i] = m_petOneDataList[i].property;
            }
        }
        // Recalculates the slot properties and refills each occupied slot's HP to its maximum.
        updatePetProperty();
        if (Logger.ms_bEnabled)
        {
            Logger.Log("~~~~~~~~fightingindex~~~~~~~~~" + req.petIndex + "   " + req.fightingIndex);
        }

        if (ActivePet != null)
        {
            m_myPetUrl = getPetDownloadUrl(ActivePet.cfg.id);
        }
        else
        {
            m_myPetUrl = null;
        }
        NetworkProxy.SendMsg(req, true, false);
    }

    #region 显示进化排序虎牙符
    /// <summary>
    /// Collects the pets that share the given pet's locked state, refreshes their force and sorts
    /// them. Locked pets are sorted by force and then by pet-dan count, and unlocked pets by force
    /// only. It stores the given pet's position so next/previous browsing starts from it.
    /// </summary>
    void HandlePetShowEvolutionSort(DragonData pet)
    {
        dragListByForce.Clear();

        if (pet != null)
        {
            DragonData curPet = null;
            for (int i = 0; i < m_petList.Length; i++)
            {
                if (m_petList[i] != null && pet.isLock == m_petList[i].isLock)
                {
                    m_petList[i].UpdateForce();
                    dragListByForce.Add(m_petList[i]);
                    if (pet.cfg.id == m_petList[i].cfg.id)
                    {
                        curPet = m_petList[i];
                    }
                }
            }

            int count = dragListByForce.Count;
            int tempIndex = 0;
            DragonData tempLeft = null;
            DragonData tempRight = null;


            if (pet.isLock)
            {//未激活只按力量排序                
                SortBubble(dragListByForce, SortPetForce);
                SortBubble(dragListByForce, SortPetDan);
            }
            else
            {
                SortBubble(dragListByForce, SortPetForce);

            }

            tempRight = null;
            tempLeft = null;
            if (curPet != null)
            {
                m_curShowIndex = dragListByForce.FindIndex(s => s != null && s.cfg.id == curPet.cfg.id);
            }
        }
    }

    //冒泡排序法
    void SortBubble(List<DragonData> lstTrans, FuncSorter sorter)
    {//冒泡排序
        // Makes Count-1 passes, swapping adjacent entries whenever the sorter returns true. For
        // example, forces [5, 9, 7] become [9, 5, 7], then [9, 7, 5] in the first pass, and the
        // second pass changes nothing.
        for (int i = 0; i < lstTrans.Count - 1; i++)//比较几趟
        {
            for (int j = 0; j < lstTrans.Count - 1 - i; j++)//完成一次排序
            {
                DragonData left = lstTrans[j];
                DragonData right = lstTrans[j + 1];
                if (sorter(left, right))
                {
                    DragonData transTemp = lstTrans[j];
                    lstTrans[j] = lstTrans[j + 1];
                    lstTrans[j + 1] = transTemp;
                }
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //@brief:自定义排序
    //@return:true:left大  false right大
    //////////////////////////////////////////////////////////////////////////
    private static bool SortPetForce(DragonData left, DragonData right)
    {
        // Asks for a swap unless the left pet is strictly stronger, which yields descending force
        // order. Equal forces are swapped as well.
        if (left.force > right.force)
        {
            return false;
        }
        return true;
    }

    private static bool SortPetDan(DragonData left, DragonData right)
    {
        // Same rule on the pet-dan count, giving descending order by dans owned.
        if (left.OwnPetDanNum > right.OwnPetDanNum)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Steps the browse position forward when isLast is false and backward otherwise, wrapping
    /// around. With 4 pets, next from 3 gives 0 and previous from 0 gives 3. The list must not be
    /// empty.
    /// </summary>
    void HandleOnLastOrNextPetDataReq(DragonData data, bool isLast)
    {
        if (!isLast)
        {
            DragonData pet = null;
            int tempIndex = m_curShowIndex + 1;
            if (tempIndex >= dragListByForce.Count)
            {
                tempIndex = 0;
            }
            pet = dragListByForce[tempIndex];
            m_curShowIndex = tempIndex;
            GUIGlobalEvent.Instance().LastOrNextPetDataRst(pet);
        }
        else
        {
            DragonData pet = null;
            int tempIndex = m_curShowIndex - 1;
            if (tempIndex < 0)
            {
                tempIndex = dragListByForce.Count - 1;
            }
            pet = dragListByForce[tempIndex];
            m_curShowIndex = tempIndex;
            GUIGlobalEvent.Instance().LastOrNextPetDataRst(pet);
        }
    }
    #endregion

    /// <summary>
    /// Needs a remaining rob and enough total crystal. The cost comes from the world parameter, or
    /// 200 when that config is missing. The reply goes to HandleOnPetQuickRobRst.
    /// </summary>
    void HandleRequestQuickPetSoul(E_DragonSoulType soulType)
    {
        if (!checkHasRobLeftTime())
        {
            return;
        }

        WorldParConfig worldParConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.QUICK_ROB_PETSOUL_CRYSTAL_COST);
        uint crystalCost = worldParConfig == null ? 200 : worldParConfig.parValue;
        if (crystalCost > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            AutoBuyManager.Instance().gotoCharge();
            return;
        }

        CGPetSoulQuickPlunderReq req = new CGPetSoulQuickPlunderReq();
        req.soulType = (int)soulType;
        NetworkProxy.SendMsg(req, true, false);
    }
    /// <summary>
    /// Rebuilds all pet state from the server snapshot. It fills the roster, fighting slots, slot
    /// data and properties, and applies the fighting bonuses. It then copies the soul counts,
    /// started flags and draw counts, derives the remaining robs and splits the fragment array.
    /// Finally it marks the manager initialised and raises all three tip delegates.
    /// </summary>
    void HandleOnPetInfo(DBPetInfo petInfo)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnPetInfo");
        }
        GUIGlobalEvent guiEvent = GUIGlobalEvent.Instance();

        //宠物数据
        m_petList = new DragonData[PET_NUM_MAX];
        // Both arrays are replaced with new ones sized by the fighting-slot count, so nothing from
        // an earlier snapshot survives.
        m_propertyList = new PetProperty[PET_FIGHTING_NUM];
        m_petOneDataList = new PetOneData[PET_FIGHTING_NUM];

        DragonData dd = null;
        PetProperty pp = null;

        PetOneData pod = null;

        PetData pd = null;
        PetEvolutionConfig eConfig = null;
        int pillNum = BagManager.Instance().getItemTotalNum(PET_PILL);
        bool findDefaultPet = false;

        // Falls back to loading the first-level configs here when init has not filled them.
        if (m_firstLevelCfgs == null)
        {
            m_firstLevelCfgs = PetConfigManager.Instance().GetAllPetFirstLevel();
        }

        if (m_firstLevelCfgs == null)
        {
            Logger.LogError("error:HandleOnPetInfo m_firstLevelCfgs is Null");
        }

        if (petInfo.pets == null)
        {
            Logger.LogError("error:DBPetInfo.pets is null");
        }

        //获取默认宠物
        uint defaultPetId = WorldParConfigManager.Instance().getParConfig(
            (uint)E_WORLD_PAR.DEFAULT_SHOW_DRAGON).parValue;    //默认展开宠物

        // petType 0 marks a roster slot the player has not acquired. It gets the first-level
        // config at the same index, evolution level 0, and isLock set to true. Each pet gets its
        // evolution config and a PetProperty built on the player's property.
        for (int i = 0; i < PET_NUM_MAX; i++)
        {
            pd = petInfo.pets[i];
            if (pd == null)
            {
                continue;
            }
            if (pd.petType == 0)
            {
                dd = genDragonData(i, m_firstLevelCfgs[i].id, 0, pd.exp);
                dd.isLock = true;
            }
            else
            {
                dd = genDragonData(i, pd.petType, pd.evolutionLevel, pd.exp);
            }

            m_petList[i] = dd;
            if (dd.cfg == null)
            {
                Logger.LogError("error:HandleOnPetInfo dd.cfg is null id:" + pd.petType);
            }
            eConfig = PetConfigManager.Instance().getEvolutionConfig(dd.cfg.group_id, dd.EvolutionLevel);
            dd.evolutionCfg = eConfig;
            // The PetProperty is derived from the pet config, its evolution config and the
            // player's own property, which is why updatePetProperty must rerun when the player's
            // stats change.
            pp = new PetProperty(dd.cfg, eConfig, MyPlayerInfo.Instance().Property);
            dd.property = pp;

            if (dd.cfg.id == defaultPetId && dd.isLock == true)
            {
                findDefaultPet = true;
            }
        }

        //如果没找到就默认0 
        if (!findDefaultPet)
        {
            for (int i = 0; i < PET_NUM_MAX; i++)
            {
                dd = m_petList[i];
            }
        }

        m_fightingList = new uint[PET_FIGHTING_NUM];
        m_uiFightingList = new PetEquipItem[PET_FIGHTING_NUM];
        PetEquipItem pei = null;

        byte fightingIndex = 255;
        // Only in a city level is the active index reset, so the first occupied slot becomes
        // active and is announced. Elsewhere the previous index is kept.
        if (GameInfo.Instance().LevelType == ELevelType.City)
        {
            m_activeIndex = -1;
        }
        //出战列表
        if (petInfo.fightingPet != null)
        {
            // A slot stays filled only when its index is not 255 and both the DragonData and its
            // equip item exist. Any other case falls through to clear all three parallel entries
            // for that slot.
            for (int i = 0; i < PET_FIGHTING_NUM; i++)
            {
                fightingIndex = petInfo.fightingPet[i];
                m_fightingList[i] = fightingIndex;
                if (fightingIndex != 255)
                {
                    dd = m_petList[fightingIndex];
                    if (dd != null)
                    {
                        pei = m_petList[fightingIndex].PetEquipItem;
                        if (pei != null)
                        {
                            // The equip slot enum is 1-based: fighting slot 0 becomes slot value
                            // 1.
                            pei.equipSlotIndex = (E_PetEquipSlotType)(i + 1);
                            pei.uiIndex = fightingIndex;
                            m_uiFightingList[i] = pei;
                            dd = m_petList[(int)(pei.uiIndex)];
                            pod = genPetOneData(dd);
                            dd.battleActive = true;
                            m_petOneDataList[i] = pod;
                            m_propertyList[i] = dd.property;

                            if (m_activeIndex == -1 && GameInfo.Instance().LevelType == ELevelType.City) {
                                m_activeIndex = i;
                                GlobalEvent.Instance().ActivatedPet(pod);
                            }
                            continue;
                        }
                    }
                }
                m_uiFightingList[i] = null;
                m_petOneDataList[i] = null;
                m_propertyList[i] = null;
            }
        }
        else
        {
            Logger.LogError("error: petInfo.fightingPet is null");
        }

        //刷新出战宠物的头像信息
        GUIGlobalEvent.Instance().RefreshPetBattleSlot(m_uiFightingList);
        //计算出战宠物对主角属性的增益
        MyPlayerInfo.Instance().Property.getPropertyItem(E_PROPERTY_ITEM_TYPE.PET_ADD).clearExtend();
        // The extensions are cleared here as well as inside refreshFightingPetProperty. The call
        // with the new slot list then re-adds the bonuses.
        MyPlayerInfo.Instance().Property.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_PET_ADDON).clearExtend();
        refreshFightingPetProperty(null, m_uiFightingList);

        if (ActivePet != null)
        {
            m_myPetUrl = getPetDownloadUrl(ActivePet.cfg.id);
        }
        //刷新宠物信息
        guiEvent.RefreshDragonMainInfo(null);

        //龙魂碎片
        for (int i = 0; i < SOUL_TYPE; i++)
        {
            // Per tier, it copies the soul count, the started flag and the draws left.
            m_souls[i] = petInfo.petSoul[i];
            m_soulStartStatus[i] = petInfo.isSoulStart[i];
            m_leftDrawCount[i] = petInfo.leftDrawCount[i];
        }

        m_plunderCount = petInfo.plunderCount;       //累计抢夺次数
        // Remaining robs equal the VIP total minus the server's used count. For example, a total
        // of 10 with 4 used leaves 6.
        m_leftRobCount = GetPlunderTotalTimes() - m_plunderCount;
        //任务是分发过来的剩余碎片，以后一定要注意
        for (int i = 0; i < 12; i++)
        {
            // The flat array is split by position: 0-2 to low, 3-6 to middle and 7-11 to high. For
            // example, index 8 lands in m_highFragment[1]. These literal bounds must match the
            // array sizes set in init.
            if (i < 3)
            {
                m_lowFragment[i] = petInfo.PetSoulFragments[i];
            }
            else if (i < 7)
            {
                m_midFragment[i - 3] = petInfo.PetSoulFragments[i];
            }
            else
            {
                m_highFragment[i - 7] = petInfo.PetSoulFragments[i];
            }
        }

        GUIGlobalEvent.Instance().RefreshDragonPill(pillNum);
        GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);

        // Set before the tips are raised, so OnEnter from now on refreshes from this data.
        m_inited = true;
        SetRobDataForTip();
        SetPetSoulDataForTip();
        SetBattlePetDataForTip();
        //由于晶钻问题，特意在这里强制计算一下出战的宠物属性，加属性和好友的时候的问题
        MyPlayerInfo.Instance().Property.recalcuPetAddon();
    }

    /// <summary>
    /// When petDieFlag is set and the server controls the level, it applies a pet respawn or switch
    /// for either the local player or a remote owner. When the flag is clear, it only copies max
    /// HP, current HP and the instance id onto the active pet.
    /// </summary>
    void HandlePetNewFighting(bool petDieFlag, PetData petData, uint currHP, uint playerPetId, uint petOwnerInsId)
    {
        if (petDieFlag)
        {
            if (!GameInfo.Instance().IsServerControl)
            {
                return;
            }

            // The local branch is chosen when the owner instance id equals the local player's id.
            bool isLocal = petOwnerInsId == MyPlayerInfo.Instance().ID;

            if (Logger.ms_bEnabled)
            {
                Logger.Log("HandlePetNewFighting petData == null:" + (petData == null));
            }
            if (Logger.ms_bEnabled)
            {
                Logger.Log("HandlePetNewFighting 时间:" + DateTime.Now + " HandlePetNewFighting 复活:" + petDieFlag + " 宠物ID:" + playerPetId + " 宠物主人ID:" + petOwnerInsId + " 玩家ID:" + MyPlayerInfo.Instance().ID);
            }
            if (isLocal)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("HandlePetNewFighting m_petOneDataList == null:" + (m_petOneDataList == null));
                }
                PetOneData pod = null;
                if (m_petOneDataList == null)
                    checkPetOneDataList();
                // The slot whose config id matches the server's pet type becomes active and takes
                // the server's HP values.
                for (int i = 0; i < m_petOneDataList.Length; i++)
                {
                    pod = m_petOneDataList[i];
                    if (pod != null && pod.cfg.id == petData.petType)
                    {
                        m_activeIndex = i;
                        pod.maxHp = petData.petMaxHp;
                        pod.currHp = currHP;
                        break;
                    }
                }
                pod.maxHp = petData.petMaxHp;
                pod.currHp = currHP;

                // The player info now carries this slot's data and the server's pet instance id,
                // which PetRelife later uses.
                MyPlayerInfo.Instance().PetData = pod;
                MyPlayerInfo.Instance().PetInstID = playerPetId;

                Actor mainPlayer = ActorManager.Instance().GetLocalControlPlayer();
                Pet myPet = ActorManager.Instance().GetPetByMaster(mainPlayer);
                // When a pet actor already exists and its id differs from the server's instance
                // id, it is re-registered under the new id and its HUD bar is rebuilt. HP is then
                // copied, a zero HP plays the death state, and a different model respawns once the
                // old actor's destroy finishes.
                if (myPet != null)
                {
                    bool isDiffPet = pod.cfg.id != myPet.PetCfg.id;

                    //非死亡状态
                    if (myPet.ID != playerPetId)
                    {
                        ActorManager.Instance().RemovePet(myPet.ID);

                        //原来宠物血条
                        GUIGlobalEvent.Instance().DeleteBattleHUD(myPet.ID,
                                                                  myPet.HeadTransform);

                        myPet.ID = playerPetId;

                        ActorManager.Instance().AddPet(myPet);

                        GUIGlobalEvent.Instance().AddBattleHUD(Camera.main,
                                                               myPet.HeadTransform,
                                                               myPet.ID,
                                                               BattleHUDUI.E_HUDColor_Type.Friend,
                                                               BattleHUDUI.E_HUDFrame_Type.Pet,
                                                               myPet.PetCfg.name);


                    }

                    myPet.ActorData.MaxHP = (int)pod.maxHp;
                    myPet.ActorData.HP = (int)pod.currHp;
                    myPet.Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, pod.currHp);

                    //不同的克隆宠物 刷新， 否则更新外形时，会刷新血量
                    if (!isDiffPet)
                    {
                        // AddHP(0) only refreshes the shown HP, and it is skipped when the model
                        // changes because the respawn sets HP itself.
                        myPet.AddHP(0);
                    }

                    //头顶血条设为0
                    if (myPet.ActorData.HP == 0)
                    {
                        myPet.IsAlive = false;
                        myPet.ChangeState(EActorState.Die);
                    }

                    if (pod.currHp > 0 && isDiffPet)
                    {
                        myPet.OnDestroyEnd = () => PetRelife(petData, pod.currHp, playerPetId, pod);
                    }
                }
                else if (currHP > 0)
                {
                    // No actor is present, so a living pet is spawned directly.
                    PetRelife(petData, pod.currHp, playerPetId, pod);
                }
            }
            else
            {
                // For a remote owner, the waiting PlayerInfo gets a new PetData built from the pet
                // config. Its skills come from the first PET_FIGHTING_NUM config skill ids,
                // skipping zeros, and its property uses evolution config (0, 0) on the remote
                // player's stats.
                RemotePlayer remotePlayer = ActorManager.Instance().GetRemotePlayer(petOwnerInsId);
                PlayerInfo waitPlayer = PlayerInfoManager.Instance().GetPlayerInfo(petOwnerInsId);

                //更新等待队列的PlayerInfo, 避免在eLogicEvent.PetRevive后回复的PetData与此处刷新前的数据不一致，客户端自己还原之前数据
                if (waitPlayer != null)
                {
                    waitPlayer.PetData = new PetOneData();
                    waitPlayer.PetData.cfg = PetConfigManager.Instance().GetPetConfig(petData.petType);
                    waitPlayer.PetData.maxHp = petData.petMaxHp;
                    waitPlayer.PetData.currHp = currHP;

                    uint[] skillId = waitPlayer.PetData.cfg.skillIdList;
                    ReactSkillConfig skillCfg = null;
                    int num = (int)PET_FIGHTING_NUM;
                    ReactSkillConfig[] rsList = new ReactSkillConfig[num];

                    //获取宠物技能
                    uint skillIdEachNium = 0;
                    for (int i = 0; i < num; i++)
                    {
                        skillIdEachNium = skillId[i];
                        if (skillIdEachNium == 0)
                        {
                            continue;
                        }
                        skillCfg = SkillConfigManager.Instance().GetSkillConfig(skillIdEachNium);
                        rsList[i] = skillCfg;
                    }

                    waitPlayer.PetData.skillCfgList = rsList;

                    //计算宠物属性，远程玩家使用默认的属性值
                    PetEvolutionConfig evolutionCfg = PetConfigManager.Instance().getEvolutionConfig(0, 0);
                    waitPlayer.PetData.property = new PetProperty(waitPlayer.PetData.cfg, evolutionCfg, waitPlayer.Property);
                }

                // Mirrors the local handling. An existing remote pet takes the new HP and may play
                // death. A different model respawns after destroy, or it spawns directly, but only
                // while the owner is alive and HP is above zero.
                if (remotePlayer != null && waitPlayer != null)
                {
                    Pet remotePet = ActorManager.Instance().GetPet(waitPlayer.PetInstID);
                    if (remotePet != null)
                    {
                        bool isDiffPet = waitPlayer.PetData.cfg.id != remotePet.PetCfg.id;
                        remotePet.ActorData.MaxHP = (int)waitPlayer.PetData.maxHp;
                        remotePet.ActorData.HP = (int)waitPlayer.PetData.currHp;
                        remotePet.Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL, E_PROPERTY.MAX_HP, waitPlayer.PetData.currHp);

                        if (!isDiffPet)
                        {
                            remotePet.AddHP(0);
                        }

                        //刷新血条，处理复活点在死亡点，复活未推送eLogicEvent.RemotePlayerSpawn，导致死亡宠物头像无法显示的问题
                        if (currHP == 0)
                        {
                            remotePet.IsAlive = false;
                            remotePet.ChangeState(EActorState.Die);
                        }

                        //同克隆不同模型 无刷新
                        if (isDiffPet)
                        {
                            remotePet.OnDestroyEnd = () =>
                            {
                                if (remotePlayer.IsAlive && currHP > 0)
                                    ActorHelper.SpawnPet(remotePlayer, waitPlayer);
                            };
                        }
                    }
                    else
                    {
                        if (remotePlayer.IsAlive && currHP > 0)
                            ActorHelper.SpawnPet(remotePlayer, waitPlayer);
                    }
                }
            }
        }
        else
        {
            // Without the flag, only the active pet's HP values and the instance id are refreshed,
            // and no actor is touched.
            PetOneData activePet = Instance().ActivePet;
            if (activePet != null)
            {
                activePet.maxHp = petData.petMaxHp;
                activePet.currHp = currHP;
                MyPlayerInfo.Instance().PetInstID = playerPetId;
            }
        }
    }

    PetOneData[] m_remotePlayerPetList;
    public PetOneData[] RemotePlayerPetList
    {
        get { return m_remotePlayerPetList; }
    }
    /// <summary>
    /// Entry i of the server list fills slot i. Entries that are null or have no config stay null,
    /// and a null list leaves the previous array in place.
    /// </summary>
    void HandleOnRemotePlayerPetList(PetData[] petList)
    {
        if (petList == null)
        {
            return;
        }
        m_remotePlayerPetList = new PetOneData[PET_FIGHTING_NUM];
        for (int i = 0; i < petList.Length; i++)
        {
            if (petList[i] != null)
            {
                PetConfig cfg = PetConfigManager.Instance().GetPetConfig(petList[i].petType);
                if (cfg != null)
                {
                    PetOneData pod = new PetOneData();
                    pod.cfg = PetConfigManager.Instance().GetPetConfig(petList[i].petType);
                    pod.id = pod.cfg.id;
                    pod.evoLevel = petList[i].evolutionLevel;
                    pod.maxHp = petList[i].petMaxHp;
                    m_remotePlayerPetList[i] = pod;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the slot data from m_fightingList and m_petList when the death, relife or respawn
    /// handlers find it missing. A slot whose equip item or DragonData is missing stays null, and
    /// the first filled slot becomes active if none was.
    /// </summary>
    private void checkPetOneDataList()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("checkPetOneDataList");
        }
        //出战列表
        uint fightingIndex = 0;
        m_petOneDataList = new PetOneData[PET_FIGHTING_NUM];
        PetEquipItem pei = null;
        DragonData dd = null;
        PetOneData pod = null;
        for (int i = 0; i < PET_FIGHTING_NUM; i++)
        {
            fightingIndex = m_fightingList[i];
            if (fightingIndex != 255)
            {

                pei = m_petList[fightingIndex].PetEquipItem;
                if (pei == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log("checkPetOneDataList pei fidx:" + fightingIndex);
                    }
                    continue;
                }
                dd = m_petList[pei.uiIndex];
                if (dd == null)
                {
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log("checkPetOneDataList dd uiidx:" + pei.uiIndex);
                    }
                    continue;
                }
                pod = genPetOneData(dd);
                dd.battleActive = true;

                m_petOneDataList[i] = pod;

                if (m_activeIndex == -1)
                {
                    m_activeIndex = i;
                    GlobalEvent.Instance().ActivatedPet(pod);
                }
            }
            else
            {
                m_petOneDataList[i] = null;
            }
        }
    }

    /// <summary>
    /// Skipped while the local player is dead. Otherwise it removes the actor under
    /// MyPlayerInfo.PetInstID, spawns a new pet from the player info, and applies HP and max HP
    /// once that actor finishes initialising.
    /// </summary>
    private static void PetRelife(PetData petData, uint currHP, uint playerPetId, PetOneData pod)
    {
        //角色死亡不处理
        if (ActorManager.Instance() != null
            && ActorManager.Instance().LocalPlayer != null
            && !ActorManager.Instance().LocalPlayer.IsAlive)
        {
            return;
        }

        ActorManager.Instance().RemovePet(MyPlayerInfo.Instance().PetInstID, true);
        GUIGlobalEvent.Instance().RefreshBattlePetHeadInfo();

        ActorHelper.SpawnPet(ActorManager.Instance().LocalPlayer, MyPlayerInfo.Instance());

        Pet myNewPet = ActorManager.Instance().GetPet(playerPetId);
        if (myNewPet != null)
        {
            myNewPet.OnInitEnd = () =>
            {
                myNewPet.ActorData.HP = (int)currHP;
                myNewPet.ActorData.MaxHP = (int)petData.petMaxHp;
                myNewPet.AddHP(0);
            };
        }
    }

    /// <summary>
    /// Returns the unlocked pet with the highest force after refreshing each one. The comparison is
    /// strict, so the first of equal pets wins, and pets with force 0 or less are never picked. The
    /// result is null when no pet qualifies.
    /// </summary>
    public DragonData GetMaxForceDragonData()
    {
        DragonData maxDragonData = null;
        if (m_petList != null && m_petList.Length > 0)
        {
            int tempForce = 0;
            for (int i = 0; i < m_petList.Length; i++)
            {
                if (m_petList[i] != null && m_petList[i].cfg != null && !m_petList[i].isLock)
                {
                    m_petList[i].UpdateForce();
                    if (m_petList[i].force > tempForce)
                    {
                        maxDragonData = m_petList[i];
                        tempForce = m_petList[i].force;
                    }
                }
            }
        }
        return maxDragonData;
    }

    /// <summary>
    /// Linear search that returns the first roster pet whose config id matches, or null.
    /// </summary>
    DragonData GetDragonDataByID(uint id)
    {
        DragonData data = null;
        for (int i = 0; i < m_petList.Length; i++)
        {
            if (m_petList[i] != null && m_petList[i].cfg != null &&
                m_petList[i].cfg.id == id)
            {
                data = m_petList[i];
                break;
            }
        }
        return data;
    }

    /// <summary>
    /// The property object and skill array are shared with the DragonData, not copied, so changes
    /// to the roster pet show in the slot view. HP fields are left for callers to set.
    /// </summary>
    public PetOneData genPetOneData(DragonData dd)
    {
        PetOneData pd = new PetOneData();
        pd.cfg = dd.cfg;
        pd.id = dd.cfg.id;
        pd.uiIndex = dd.uiIndex;
        pd.property = dd.property;
        pd.skillCfgList = dd.skillCfgList;
        pd.evoLevel = dd.EvolutionLevel;
        return pd;
    }

    /// <summary>
    /// The config may be null for an unknown id, and HandleOnPetInfo logs that case. The skill
    /// arrays are then generated from the config's skill list.
    /// </summary>
    public DragonData genDragonData(int idx, uint petId, uint evoLevel, uint exp)
    {
        DragonData dd = new DragonData();
        dd.EvolutionLevel = evoLevel;
        dd.uiIndex = idx;
        dd.curExp = exp;
        PetConfig cfg = PetConfigManager.Instance().GetPetConfig(petId);
        dd.cfg = cfg;
        genDragonSkill(dd);
        return dd;
    }

    /// <summary>
    /// Builds a preview of the next or previous level. It is null when no config exists for that
    /// id.
    /// </summary>
    DragonData genNextDragon(DragonData ds, bool isNext = true)
    {
        if (isNext)
        {
            return inheritDragonData(ds, ds.cfg.nextId);
        }
        else
        {
            return inheritDragonData(ds, ds.cfg.prevId);
        }
    }

    /// <summary>
    /// Copies the slot, battle, bless, lock and evolution state onto a DragonData for the new type
    /// and builds a fresh property and skills from the new config. Experience is not copied, so
    /// HandleOnPetLevelUpRst sets curExp itself.
    /// </summary>
    DragonData inheritDragonData(DragonData ds, uint newPetType)
    {
        PetConfig pi = null;
        pi = PetConfigManager.Instance().GetPetConfig(newPetType);
        if (pi != null)
        {
            DragonData dd = new DragonData();
            dd.cfg = pi;
            dd.uiIndex = ds.uiIndex;
            dd.battleActive = ds.battleActive;
            dd.curBless = ds.curBless;
            dd.isLock = ds.isLock;
            genDragonSkill(dd);
            dd.EvolutionLevel = ds.EvolutionLevel;
            dd.evolutionCfg = ds.evolutionCfg;
            dd.property = new PetProperty(dd.cfg, dd.evolutionCfg, MyPlayerInfo.Instance().Property);
            dd.UpdateForce();
            return dd;
        }
        return null;
    }

    /// <summary>
    /// Fills one skill entry per fighting slot from the first PET_FIGHTING_NUM ids of the config. A
    /// zero id leaves that entry null. Each skill's experience total comes from its PetLevelExp.
    /// </summary>
    void genDragonSkill(DragonData dd)
    {
        uint number = PET_FIGHTING_NUM;
        uint tmpSkillId = 0;
        uint[] skillId = dd.cfg.skillIdList;
        ReactSkillConfig tempRsc = null;
        dd.skillCfgList = new ReactSkillConfig[number];
        dd.skillList = new DragonSkill[number];
        DragonSkill tempSkill = null;
        for (int i = 0; i < number; i++)
        {
            tmpSkillId = skillId[i];
            if (tmpSkillId == 0)
            {
                continue;
            }
            tempRsc = SkillConfigManager.Instance().GetSkillConfig(tmpSkillId);
            dd.skillCfgList[i] = tempRsc;

            tempSkill = new DragonSkill();
            tempSkill.cfg = tempRsc;
            tempSkill.allExp = (int)tempRsc.PetLevelExp;
            tempSkill.skillID = (int)tempRsc.ID;
            tempSkill.level = tempRsc.Level;
            dd.skillList[i] = tempSkill;
        }
    }

    /// <summary>
    /// Cost offered when starting a soul tier with crystal. It is set in
    /// HandleOnRequestUnlockDragonSoul and checked again on confirmation.
    /// </summary>
    uint m_crystalCost;
    /// <summary>
    /// Results other than OK and not-enough-bless show feedback and stop. A pet-dan shortage adds
    /// the pet's item name and intro to the message. A refused cancel-fighting refetches the whole
    /// pet info instead of patching. Results that pass continue to the per-operation handling
    /// below.
    /// </summary>
    void HandleOnPetBaseRstHandler(int operateType, byte petIndex, byte fightingIndex, int rst, byte newEvolutionLevel)
    {
        EMobilePetBaseOperateRst opRst = (EMobilePetBaseOperateRst)rst;
        if (opRst == EMobilePetBaseOperateRst.E_PET_BASE_OK)
        {
            //do nothing here
        }
        else if (opRst == EMobilePetBaseOperateRst.E_PET_BASE_PET_CANNOT_LEVELUP)
        {
            Helper.ShowOpFeedback((int)opRst);
            return;
        }
        else if (opRst == EMobilePetBaseOperateRst.E_PET_BASE_PET_NO_ENOUGH_BLESS)
        {
            //nothing
        }
        else if (opRst == EMobilePetBaseOperateRst.E_PET_BASE_PET_NO_ENOUGH_PET_DAN)
        {
            string msg = StringTable.GetString(EStrCategory.OperationFeedback, rst);//宠物丹数量不足
            DragonData danPet = m_petList[petIndex];
            if (danPet != null)
            {
                ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)danPet.cfg.item_type);
                if (itemConfig != null)
                {
                    msg += string.Format("\n{0}:{1}", itemConfig.name, itemConfig.intro);
                }
            }
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, msg);
            return;
        }
        else if (opRst == EMobilePetBaseOperateRst.E_PET_BASE_PET_CANNOT_CANCEL_FIGHTING)
        {
            //屏蔽玩家操作-取消出战进化的宠物 提示 由客户端取消，下发数据以记录
            requestPetInfo();
            return;
        }
        else
        {
            Helper.ShowOpFeedback(rst);
            return;
        }

        int index = petIndex;
        DragonData dd = m_petList[index];
        EMobilePetBaseOperateType opType = (EMobilePetBaseOperateType)operateType;
        switch (opType)
        {
            // Scans the slots from the last to the first. tempIndex ends at the lowest empty slot,
            // or -1 once the pet is found already seated. For example, {A, null, null} with pet B
            // gives 1, and {A, B, null} with pet B gives -1. The bonuses are stripped, the pet is
            // seated only when the server's fightingIndex is not 255, and the bonuses are
            // re-added.
            case EMobilePetBaseOperateType.E_PET_BASE_FIGHTING:
                {
                    dd.battleActive = true;
                    GUISFXHelper.PlaySFX(E_SfxType.chongwu_chuzhan);
                    //出战， 
                    PetEquipItem pe = null;
                    PetOneData pod = null;
                    int tempIndex = -1;
                    for (int i = m_uiFightingList.Length - 1; i >= 0; i--)
                    {
                        pe = m_uiFightingList[i];
                        if (pe == null)
                        {
                            tempIndex = i;
                        }
                        else
                        {
                            if (pe.uiIndex == dd.uiIndex)
                            {
                                tempIndex = -1;
                                break;
                            }
                        }
                    }

                    //卸下宠物的属性
                    refreshFightingPetProperty(m_uiFightingList, null);

                    if (tempIndex >= 0 && fightingIndex != 255)
                    {
                        // Reuses the pet's own equip item object, refreshing its config, index and
                        // evolution level before putting it into the slot.
                        pe = dd.PetEquipItem;
                        pe.cfg = dd.cfg;
                        pe.uiIndex = dd.uiIndex;
                        pe.evolutionLevel = dd.EvolutionLevel;
                        m_uiFightingList[tempIndex] = pe;
                        pod = genPetOneData(dd);
                        m_petOneDataList[tempIndex] = pod;
                        resetActiveIndex();
                    }

                    //增加宠物的属性
                    refreshFightingPetProperty(null, m_uiFightingList);

                    GUIGlobalEvent.Instance().RefreshPetBattleSlot(m_uiFightingList);
                    GlobalEvent.Instance().ActivatedPet(ActivePet);
                }
                break;
            // Unlocks the pet and, for a crystal unlock, deducts activate_crystal from the local
            // balance. It refreshes the panels and resets bless, and shows the new model only when
            // the pet panel is visible.
            case EMobilePetBaseOperateType.E_PET_BASE_ACTIVATE:
                {
                    dd.isLock = false;
                    if (m_unlockDragonType == 1)
                    {//解锁是由晶钻，记录该消费
                        //不用单独记录，返回包会更新money
                        MyPlayerInfo.Instance().MyAssetProperty.subTotalCrytal(dd.cfg.activate_crystal);
                    }

                    GUIGlobalEvent.Instance().RefreshDragonMainInfo(dd);
                    GUIGlobalEvent.Instance().RefreshDragonSkillInfo(dd);
                    GUIGlobalEvent.Instance().RefreshDragonTrain(dd, genNextDragon(dd));
                    GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);

                    int pillNum = BagManager.Instance().getItemTotalNum(PET_PILL);
                    dd.curBless = 0;
                    GUIGlobalEvent.Instance().UnLockDragonRst(dd);

                    //刷新出战宠物是否能激活或者进化提示
                    HandleRefreshPetActiveOrEvolutionTip();

                    if (ComponentSingleton<PetUI>.Ins.IsShow)
                    {
                        showNewPetModel(dd.cfg);
                    }

                }
                break;
            // Applies the server's evolution level to the property and copies it onto the fighting
            // slot item and every slot view of this pet. It then refreshes force and panels.
            case EMobilePetBaseOperateType.E_PET_BASE_EVOLUTION:
                {
                    dd.EvolutionLevel = newEvolutionLevel;
                    PetEvolutionConfig evolutionConfig = PetConfigManager.Instance().getEvolutionConfig(dd.cfg.group_id, dd.EvolutionLevel);
                    dd.property.evolution(evolutionConfig);

                    PetEquipItem pei = null;
                    for (int i = 0; i < m_uiFightingList.Length; i++)
                    {
                        pei = m_uiFightingList[i];
                        if (pei != null && pei.uiIndex == dd.uiIndex)
                        {
                            pei.evolutionLevel = dd.EvolutionLevel;
                            break;
                        }
                    }

                    PetOneData pod = null;
                    for (int i = 0; i < m_petOneDataList.Length; i++)
                    {
                        pod = m_petOneDataList[i];
                        if (pod != null && pod.uiIndex == dd.uiIndex)
                        {
                            pod.evoLevel = dd.EvolutionLevel;
                        }
                    }
                    dd.UpdateForce();
                    GUIGlobalEvent.Instance().PetEvolutionRst(dd);
                    GUIGlobalEvent.Instance().RefreshDragonMainInfo(dd);

                    //刷新出战宠物是否能激活或者进化提示
                    HandleRefreshPetActiveOrEvolutionTip();
                }
                break;
        }
        // Soul and battle tips are refreshed after every result that reached the per-operation
        // handling.
        SetPetSoulDataForTip();
        SetBattlePetDataForTip();
    }

    /// <summary>
    /// Loads the pet's bundle and, once loaded, fetches the prefab named by its actor config and
    /// hands it to the display. Nothing is shown when the actor config is missing.
    /// </summary>
    private void showNewPetModel(PetConfig pc)
    {
        //切死前一个AB包
        string petUrl = getPetDownloadUrl(pc.id);

        ActorConfig ac = ActorConfigManager.Instance().GetActorConfigFromCSV(pc.actorCfgId);

        //1.加载AB包
        AssetBundleHelper.extractLevelAssets(new string[] { petUrl },
            (obj) =>
            {
                if (ac == null)
                {
                    return;
                }

                string petPrefabName = AssetBundleHelper.getMonsterPrefabRawName(ac.Prefab);
                //2.资源加载完毕, 后GameObject必须不处于暂时状态（发起LoadAsset时刻需求），否则不在HUD下释放
                GameObject pet = AssetBundleHelper.getAsset(petPrefabName,
                                                            E_LOADASSET_TYPE.MONSTER,
                                                            petUrl) as GameObject;
                GUIGlobalEvent.Instance().PetDisplayModel(RoleUI.DisplayType.Pet, 0, pet);
            }
            );
    }

    /// <summary>
    /// On success it strips the fighting bonuses and gets the pet for the new type. A changed type
    /// builds a new DragonData from m_curPet, or from the roster slot when no current pet is set.
    /// It then stores the pet, upgrades its property, sets experience, syncs the slots, records the
    /// tier's new soul count and re-adds the bonuses.
    /// </summary>
    void HandleOnPetLevelUpRst(byte petIndex, int soulType, int rst, ushort newPetType, uint newSoul, uint newExp)
    {

        EMobilePetLevelupRst up = (EMobilePetLevelupRst)rst;
        if (up == EMobilePetLevelupRst.E_PET_LEVELUP_OK)
        {
            refreshFightingPetProperty(m_uiFightingList, null);//卸下属性

            DragonData dd = null;
            if (m_curPet != null)
            {
                if (newPetType != m_curPet.cfg.id)
                {
                    dd = inheritDragonData(m_curPet, newPetType);
                }
                else
                {
                    dd = m_curPet;
                }
            }
            else
            {
                dd = m_petList[petIndex];
                dd = inheritDragonData(dd, newPetType);
            }

            if (dd == null)
            {
                return;
            }

            // The roster slot may now hold a new object, which is why the slot views are
            // re-pointed right after.
            m_petList[petIndex] = dd;

            //计算新的力量数据
            dd.property.upgrade(dd.cfg);

            dd.curExp = newExp;
            // The one-argument overload re-points slot data that referred to the old object at the
            // new one.
            checkPetOneDataList(dd);

            GUIGlobalEvent.Instance().PetLevelUpRst(dd);

            // The tier enum selects which soul counter receives the server's new value: low to 0,
            // middle to 1, high to 2.
            switch ((E_DragonSoulType)soulType)
            {
                case E_DragonSoulType.Unkown:
                    m_souls[0] = (int)newSoul;
                    break;
                case E_DragonSoulType.Middle:
                    m_souls[1] = (int)newSoul;
                    break;
                case E_DragonSoulType.High:
                    m_souls[2] = (int)newSoul;
                    break;
            }

            GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);
            refreshFightingPetProperty(null, m_uiFightingList);//加载新宠物的属性
        }
        else
        {
            GUIGlobalEvent.Instance().PetLevelUpRst(null);
            Helper.showOpMsg(rst);
        }
    }

    /// <summary>
    /// For every fighting slot holding this pet (matched by uiIndex), points the view, the slot
    /// property and the equip item at the pet's current config, property, skills and evolution
    /// level.
    /// </summary>
    void checkPetOneDataList(DragonData dd)
    {
        PetOneData pod = null;
        PetEquipItem pei = null;
        for (int i = 0; i < PET_FIGHTING_NUM; i++)
        {
            pod = m_petOneDataList[i];
            pei = m_uiFightingList[i];

            if (pod != null)
            {
                if (pod.uiIndex == dd.uiIndex)
                {
                    pod.cfg = dd.cfg;
                    pod.id = dd.cfg.id;
                    pod.property = dd.property;
                    pod.skillCfgList = dd.skillCfgList;
                    m_propertyList[i] = dd.property;
                }
            }

            if (pei != null)
            {
                if (pei.uiIndex == dd.uiIndex)
                {
                    pei.cfg = dd.cfg;
                    pei.evolutionLevel = dd.EvolutionLevel;
                }
            }
        }
    }

    /// <summary>
    /// On success the tier is marked started and the lock, counters, tip and fragment chips are
    /// redrawn.
    /// </summary>
    void HandleOnPetSoulStartRst(int rst, int soulType)
    {
        EMobilePetSoulStartRst op = (EMobilePetSoulStartRst)rst;
        EMobilePetSoulType opType = (EMobilePetSoulType)soulType;
        if (op == EMobilePetSoulStartRst.E_PET_SOUL_START_OK)
        {
            m_soulStartStatus[soulType] = true;
            PetSoulDrawConfig pdConfig = PetConfigManager.Instance().GetPetSoulDrawConfig((uint)soulType);
            GUIGlobalEvent.Instance().RefreshDragonSoulChipLockInfo((int)m_soulType, false, (int)(pdConfig.level_require_of_start), 0);
            GUIGlobalEvent.Instance().RefreshRobAndLotteryCount(
                m_leftRobCount, ALL_ROB_TIMES, m_leftDrawCount, m_totalDrawCount);
            SetRobDataForTip();

            refreshSoulChips();
        }
        else
        {
            Helper.ShowOpFeedback(rst);
        }
    }

    /// <summary>
    /// On success it takes the remaining count from the server and derives the used count as total
    /// minus remaining. It stamps the cooldown and enters the fight with the target's fighting pet
    /// from the stored match list. On failure one rob is used up locally and the fight is entered
    /// with isWin false. Other codes only show feedback and start no cooldown.
    /// </summary>
    void HandleOnPetSoulPlunderRst(int rst, byte roleIndex, int soulType, RemotePlayerInfo remotePlayerInfo, byte leftPlunderCount, RobotRoleExtraAttr robotExtraAttr)
    {
        EMobilePetSoulPlunderRst op = (EMobilePetSoulPlunderRst)rst;

        switch (op)
        {
            case EMobilePetSoulPlunderRst.E_PET_SOUL_PLUNDER_OK:
                {
                    m_leftRobCount = leftPlunderCount;
                    m_plunderCount = GetPlunderTotalTimes() - m_leftRobCount;

                    m_prevRobTime = Time.realtimeSinceStartup;
                    GUIGlobalEvent.Instance().RefreshRobAndLotteryCount(
                        m_leftRobCount, ALL_ROB_TIMES, m_leftDrawCount, m_totalDrawCount);
                    refreshSoulChips();
                    // roleIndex is the position from the last match result, the same index the UI
                    // was given in RefreshRobPlayerInfos.
                    PetSoulPlunderTargetInfo petSoulPlunderTargetInfo = m_plunderMatchList[(int)roleIndex];
                    enterFightLevel(remotePlayerInfo, true, petSoulPlunderTargetInfo == null ? null : petSoulPlunderTargetInfo.fightingPet);
                    SetRobDataForTip();
                    Helper.PetSoulFight();
                }
                break;
            case EMobilePetSoulPlunderRst.E_PET_SOUL_PLUNDER_FAIL:
                {
                    m_prevRobTime = Time.realtimeSinceStartup;
                    m_leftRobCount--;
                    GUIGlobalEvent.Instance().RefreshRobAndLotteryCount(
                                 m_leftRobCount, ALL_ROB_TIMES, m_leftDrawCount, m_totalDrawCount);
                    PetSoulPlunderTargetInfo petSoulPlunderTargetInfo = m_plunderMatchList[(int)roleIndex];
                    enterFightLevel(remotePlayerInfo, false, petSoulPlunderTargetInfo == null ? null : petSoulPlunderTargetInfo.fightingPet);
                    SetRobDataForTip();
                }
                break;
            default: Helper.ShowOpFeedback(rst); break;
        }
    }

    /// <summary>
    /// Records the opponent pet's bundle path, registers the opponent for the fight level and
    /// clears the current manager, which leaves the pet UI.
    /// </summary>
    void enterFightLevel(RemotePlayerInfo remotePlayerInfo, bool isWin, PetData petData)
    {

        m_fightingPetUrl = getPetDownloadUrl(petData.petType);

        PlayerInfoManager.Instance().AddRemotePlayerInfo(remotePlayerInfo, 1, petData);
        CommonUIManager.Instance().ClearCurManager();
    }

    /// <summary>
    /// Resolves pet config, then actor config, then the bundle path of that actor's prefab.
    /// </summary>
    public string getPetDownloadUrl(uint petType)
    {
        PetConfig cfg = PetConfigManager.Instance().GetPetConfig(petType);

        //为了强制去Mapping 通过ActorConfig
        ActorConfig ac = ActorConfigManager.Instance().GetActorConfig(cfg.actorCfgId);

        string petUrl = AssetBundleHelper.getMonsterAssetbundlePath(ac.Prefab);

        return petUrl;
    }

    void PetManager_AutoPVPRefreshUIData()
    {

    }

    /// <summary>
    /// On success it keeps the target list for the later plunder request and pushes each non-null
    /// target to the UI by its position.
    /// </summary>
    void HandleOnPetSoulPlunderMatchRst(int rst, PetSoulPlunderTargetInfo[] roleList, int soulType)
    {
        EMobilePetSoulPlunderMatchRst op = (EMobilePetSoulPlunderMatchRst)rst;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnPetSoulPlunderMatchRst：" + roleList[0].roleId + " " + roleList[1].roleId + " " + roleList[2].roleId);
        }
        switch (op)
        {
            case EMobilePetSoulPlunderMatchRst.E_PET_SOUL_PLUNDER_MATCH_OK:
                {
                    int num = roleList.Length;

                    //保存下列表，后续确认抢夺对象时用
                    m_plunderMatchList = roleList;

                    PetSoulPlunderTargetInfo data = null;
                    for (int i = 0; i < num; i++)
                    {
                        data = roleList[i];
                        if (data != null)
                        {
                            GUIGlobalEvent.Instance().RefreshRobPlayerInfos(
                                i, (int)data.roleId, data.roleName, (E_JOB_TYPE)data.roleClass, (int)data.roleLevel, 0,
                                (E_DragonSoulType)soulType, data.soulFragmentId, data.fightingPet);
                        }
                    }
                    break;
                }
            case EMobilePetSoulPlunderMatchRst.E_PET_SOUL_PLUNDER_MATCH_LEFT_COUNT_ZERO: Helper.ShowOpFeedback(rst); break;
            case EMobilePetSoulPlunderMatchRst.E_PET_SOUL_PLUNDER_MATCH_UNKNOWN_ERROR: Helper.ShowOpFeedback(rst); break;
            default: Helper.ShowOpFeedback(rst); break;
        }
    }

    /// <summary>
    /// Stores the server's draws left and sets bSoulDraw. If the fragment-change notice arrives
    /// after this, NoticeSoulDrawSuccessCount consumes the flag and shows the drawn fragment.
    /// </summary>
    void HandleOnPetSoulDrawRst(int rst, int soulType, byte leftDrawCount)
    {
        EMobilePetSoulDrawRst op = (EMobilePetSoulDrawRst)rst;
        switch (op)
        {
            case EMobilePetSoulDrawRst.E_PET_SOUL_DRAW_OK:
                {
                    m_leftDrawCount[soulType] = leftDrawCount;
                    bSoulDraw = true;
                    refreshSoulChips();
                    GUIGlobalEvent.Instance().RefreshRobAndLotteryCount(
                        m_leftRobCount, ALL_ROB_TIMES, m_leftDrawCount, m_totalDrawCount);
                    GUISFXHelper.PlaySFX(E_SfxType.chouqulonghun);
                    SetRobDataForTip();
                }
                break;
            default: Helper.ShowOpFeedback(rst); break;
        }
    }


    /// <summary>
    /// Souls are not changed here. The new counts arrive through HandleOnPetSoulChangeNtf, and this
    /// handler only redraws the views and reports success.
    /// </summary>
    void HandleOnPetSoulCompositeRst(int rst, int soulType)
    {
        EMobilePetSoulCompositeRst op = (EMobilePetSoulCompositeRst)rst;
        switch (op)
        {
            case EMobilePetSoulCompositeRst.E_PET_SOUL_COMPOSITE_OK:
                {
                    refreshSoulChips();

                    GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);

                    GUISFXHelper.PlaySFX(E_SfxType.hechenglonghun);

                    GUIGlobalEvent.Instance().PetCompositeRst(true, soulType);
                }
                break;
            default: Helper.ShowOpFeedback(rst); break;
        }
    }

    /// <summary>
    /// Shows the gain animation for any rise in soul count and snapshots the old fragments before
    /// they are overwritten. It notes the first fragment slot that grew, then copies the server's
    /// counts. For example, middle {1,0,2,0} becoming {1,1,2,0} notices slot 1 with 1 gained.
    /// </summary>
    void HandleOnPetSoulChangeNtf(ushort soul, ushort[] soulFragment, int soulType)
    {
        int soulDelta = soul - m_souls[soulType];
        m_souls[soulType] = soul;
        E_DragonSoulType soulTypeEnum = (E_DragonSoulType)soulType;
        int[] fragmentList = null;
        uint soulID = 0;
        switch (soulTypeEnum)
        {
            case E_DragonSoulType.Unkown:
                fragmentList = m_lowFragment;
                soulID = SOUL_MARK;
                break;
            case E_DragonSoulType.Middle:
                fragmentList = m_midFragment;
                soulID = SOUL_MARK + 1;
                break;
            case E_DragonSoulType.High:
                fragmentList = m_highFragment;
                soulID = SOUL_MARK + 2;
                break;
        }

        // soulID stays 0 for a tier outside the three cases, and that suppresses the animation.
        if (soulID != 0 && soulDelta > 0)
        {
            Helper.ShowGetAnim(soulID, soulDelta, Color.white);
        }

        // The snapshot must be taken before the copy loop below overwrites the live arrays,
        // because NoticeSoulDrawSuccessCount compares against it.
        RefreshFragmentJagged();

        int soulFragmentLen = fragmentList.Length;
        for (int i = 0; i < soulFragmentLen; i++)
        {
            int delta = soulFragment[i] - fragmentList[i];
            if (delta > 0)
            {
                //提示拿到碎片
                GUIGlobalEvent.Instance().NoticeWhichSoulChipGet(soulTypeEnum, i, delta);
                break;
            }
        }

        for (int i = 0; i < soulFragmentLen; i++)
        {
            fragmentList[i] = soulFragment[i];
        }

        refreshSoulChips();

        GUIGlobalEvent.Instance().RefreshDragonSouls(m_souls);

        // For example, a WAITING_SOUL_ID of 12005 matches a notice for tier offset 1, which
        // resumes the pending crystal unlock.
        if (m_isWaitingGoods && WAITING_SOUL_ID == soulType + SOUL_MARK)
        {
            OnUnlockByCrstal();
            m_isWaitingGoods = false;
        }
        NoticeSoulDrawSuccessCount(fragmentList, soulID, (int)soulTypeEnum);
        SetPetSoulDataForTip();
    }

    /// <summary>
    /// Page 0 starts a new list and each page appends the entries whose pet config resolves. The UI
    /// receives the list only once the last page arrives.
    /// </summary>
    void HandleOnPetRevengeListRst(int pageIndex, PetRevengeInfo[] revengeList, bool isLastPage)
    {
        if (pageIndex == 0)
        {
            m_petRevengeList = new List<PetRevengeData>();
        }
        for (int i = 0; i < revengeList.Length; i++)
        {
            int rs = pageIndex * 5 + i;
            if (revengeList[i] != null)
            {
                PetRevengeData data = genPetRevengeData(revengeList[i]);

                if (data.petCfg != null)
                {
                    m_petRevengeList.Add(genPetRevengeData(revengeList[i]));
                }
            }
        }
        if (isLastPage)
        {
            GUIGlobalEvent.Instance().InitPetRevengeList(m_petRevengeList);
        }
    }

    /// <summary>
    /// Copies the server fields one to one. AnalysisPetSoulChip fills the tier and letter from the
    /// plundered fragment id. A null info yields an empty record.
    /// </summary>
    private PetRevengeData genPetRevengeData(PetRevengeInfo info)
    {
        PetRevengeData data = new PetRevengeData();
        if (info != null)
        {
            data.seqId = info.seqId;
            data.job = (E_JOB_TYPE)info.roleClass;
            data.level = (int)info.roleLevel;
            data.targetName = info.roleName;
            GUIHelper.AnalysisPetSoulChip((int)info.plunderSoulFragmentId, out data.soulType, out data.alphaNum);
            data.petEvo = info.rolePetEvoLevel;
            data.petCfg = PetConfigManager.Instance().GetPetConfig(info.rolePetType);
            data.isRevenge = info.isNormalPlunder;
            data.hasRevenge = info.revengeFlag;
            data.soulNum = info.soulFragmentNum;
        }
        return data;
    }

    /// <summary>
    /// Both accepted result codes use up one rob locally, and the used count is set to the total
    /// minus rst.plunderCount. The second code also shows its feedback. Any other code only shows
    /// feedback.
    /// </summary>
    void HandleOnPetQuickRobRst(GCPetSoulQuickPlunderRst rst)
    {
        if (rst.rst == 25000 || rst.rst == 25007)
        {
            m_leftRobCount--;
            m_plunderCount = GetPlunderTotalTimes() - rst.plunderCount;
            GUIGlobalEvent.Instance().RefreshRobAndLotteryCount(
                                 m_leftRobCount, ALL_ROB_TIMES, m_leftDrawCount, m_totalDrawCount);
            SetRobDataForTip();
            if (rst.rst == 25007)
                Helper.ShowOpFeedback((int)rst.rst);
        }
        else
        {
            Helper.ShowOpFeedback((int)rst.rst);
        }
    }
    /// <summary>
    /// Copies the three live fragment arrays into fragmentJagged so later comparisons see the
    /// counts from before the current notice.
    /// </summary>
    private void RefreshFragmentJagged()
    {
        if (fragmentJagged == null)
        {
            fragmentJagged = new int[][] { new int[3], new int[4], new int[5] };
        }
        fragmentJagged[0] = ArrayDeepClone(m_lowFragment);
        fragmentJagged[1] = ArrayDeepClone(m_midFragment);
        fragmentJagged[2] = ArrayDeepClone(m_highFragment);
    }
    /// <summary>
    /// 得到抢夺总次数
    /// </summary>
    /// <returns></returns>
    public static int GetPlunderTotalTimes()
    {
        // Static so it can be read without an instance. It returns the VIP table value for the
        // current VIP level.
        return VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.PetSoulBuyTimes, (int)VipManager.Instance().VipLevel);
    }

    /// <summary>
    /// Set by a successful draw and cleared when NoticeSoulDrawSuccessCount consumes it.
    /// </summary>
    private bool bSoulDraw;
    /// <summary>
    /// Per-tier fragment snapshot rows indexed by tier offset, with 3, 4 and 5 entries.
    /// </summary>
    int[][] fragmentJagged;

    /// <summary>
    /// Acts only after a draw. The gain is the sum of the new counts minus the sum of the snapshot.
    /// For example, {2,0,1} to {2,1,1} gives 1 at index 1, queued as fragment "B". The row then
    /// refers to the live array until the next snapshot copies it again.
    /// </summary>
    private void NoticeSoulDrawSuccessCount(int[] fragmentList, uint soulID, int soulType)
    {
        int changeCount = 0;
        if (bSoulDraw)
        {
            bSoulDraw = false;
            changeCount = ArraySum(fragmentList) - ArraySum(fragmentJagged[soulType]);
            if (Logger.ms_bEnabled)
            {
                Logger.Log("changeCount :" + changeCount);
            }
            if (changeCount > 0)
            {
                ComponentSingleton<GetItemUI>.Ins.AddGetItemQueue(GeneratePetSoulFragmentUIItem(soulType, changeCount, FindIndexOfAddFragment(fragmentJagged[soulType], fragmentList)));
                fragmentJagged[soulType] = fragmentList;
            }
        }
    }

    /// <summary>
    /// Builds a display-only item config that is not loaded from the item table. Its name joins the
    /// tier's soul name, a string table text and the fragment letter, and its icon comes from the
    /// tier.
    /// </summary>
    private UIItem GeneratePetSoulFragmentUIItem(int souType, int count, int index)
    {
        UIItem item = new UIItem();
        item.Count = count;
        item.Cfg = new ItemConfig();
        item.Cfg.name = PetUI.soulNames[souType] + GUIHelper.ParseStringTable(1050144) + (ESoulFragmentAlphabet)index;
        item.Cfg.icon_atlas = "ItemAtlasRef";
        item.Cfg.icon = PetUI.GetSoulChipSprite((E_DragonSoulType)souType);
        return item;
    }

    /// <summary>
    /// Returns the first index where the two arrays differ, or 0 when none does.
    /// </summary>
    private int FindIndexOfAddFragment(int[] oldList, int[] newList)
    {
        for (int i = 0; i < newList.Length; i++)
        {
            if (oldList[i] != newList[i])
                return i;
        }
        return 0;
    }

    private int ArraySum(int[] arr)
    {
        int sum = 0;
        for (int i = 0; i < arr.Length; i++)
            sum += arr[i];
        return sum;
    }

    /// <summary>
    /// Returns an element-by-element copy so later writes to the source do not change the snapshot.
    /// A null input gives null.
    /// </summary>
    private int[] ArrayDeepClone(int[] arr)
    {
        if (arr != null)
        {
            int[] temp = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                temp[i] = arr[i];
            return temp;
        }
        return null;
    }

    /// <summary>
    /// The live arrays are handed out only when a listener is attached.
    /// </summary>
    private void SetRobDataForTip()
    {
        if (OnPetRobDataForTipDelegate != null)
        {
            OnPetRobDataForTipDelegate(m_leftRobCount, m_soulStartStatus, m_leftDrawCount);
        }
    }

    private void SetPetSoulDataForTip()
    {
        if (OnPetSoulDataForTipDelegate != null)
        {
            OnPetSoulDataForTipDelegate(m_souls, m_petList);
        }
    }

    private void SetBattlePetDataForTip()
    {
        if (OnPetBattleForTipDelegate != null)
        {
            OnPetBattleForTipDelegate();
        }
    }

    /// <summary>
    /// Passes straight to PetProperty.upgrade with the given config.
    /// </summary>
    public void addToProperty(PetConfig cfg, PetProperty property)
    {
        property.upgrade(cfg);
    }
}
