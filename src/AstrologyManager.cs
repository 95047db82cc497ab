/*
 * Holds the client-side state of the astrology feature and mirrors it to the UI through
 * GUIGlobalEvent. That state is a 12-slot cache filled from the tower, a 30-slot bag and a 12-slot
 * equip row, plus the current floor, the fragment count and the equip-slot limits. The private
 * constructor subscribes the server-reply handlers on GlobalEvent, OnEnter and OnExit attach and
 * detach the UI request handlers, and OnReset removes the server subscriptions and drops the
 * singleton. A UI handler checks its preconditions locally, sends a CG request and usually stores
 * the entries it touched so the matching reply handler can apply the change. Reply handlers update
 * the arrays, adjust player stats through addToProperty for equipped entries and redraw; on
 * failure several of them call requestInitData to fetch everything again.
 */
using System;
using System.Text;
using UnityEngine;

public class AstrologyManager:ICommonManager
{
    /// <summary>
    /// Private, so Instance() is the only way to build it. Each reply handler is subscribed once
    /// per instance here, and OnReset unsubscribes the same set before clearing m_instance, so the
    /// next Instance() call starts with a single subscription per event.
    /// </summary>
    private AstrologyManager()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnGetEquipAstrology += HandleOnGetEquipAstrology;
        ge.OnEnterAstrologySys += new GlobalEvent.EnterAstrologySysHandler(HandleOnEnterAstrologySys);
        ge.OnEnterMyGuardAstrology += new GlobalEvent.EnterMyGuardAstrologyHandler(HandleOnEnterMyGuardAstrology);
        ge.OnAddAstrologyFloor += new GlobalEvent.AddAstrologyFloorHandler(HandleOnAddAstrologyFloor);
        ge.OnGetAstrologyCurFloor += new GlobalEvent.GetAstrologyCurFloorHandler(HandleOnGetAstrologyCurFloor);
        ge.OnEquipMyAstrology += new GlobalEvent.EquipMyAstrologyHandler(HandleOnEquipMyAstrology);
        ge.OnDecMyAstrology += new GlobalEvent.DecMyAstrologyHandler(HandleOnDecMyAstrology);
        ge.OnUpgradeMyAstrology += new GlobalEvent.UpgradeMyAstrologyHandler(HandleOnUpgradeMyAstrology);
        ge.OnAddEquipGridNumInAstrology += new GlobalEvent.AddEquipGridNumInAstrologyHandler(HandleOnAddEquipGridNumInAstrology);
        ge.OnFromCacheToBagInAstrology += new GlobalEvent.FromCacheToBagInAstrologyHandler(HandleOnFromCacheToBagInAstrology);
        ge.OnAddAstrologyFloorVIPRes += new GlobalEvent.AddAstrologyFloorVIPResHandler(HandleOnAddAstrologyFloorVIPRes);
        ge.OnAddAstrologyFragment += new GlobalEvent.AddAstrologyFragmentHandler(HandleOnAddAstrologyFragment);
        ge.OnClearAstrologyBagRes += new GlobalEvent.ClearAstrologyBagResHandler(HandleOnClearAstrologyBagRes);
    }

    /// <summary>
    /// Static, so the value init writes from the open-level world parameter outlives OnReset and
    /// later instances.
    /// </summary>
    private static uint EQUIP_LIMIT_INIT = 29;
    /// <summary>
    /// 功能开放配置检查（1级时点开星座，进行道具检查，但功能并未开放，所以进行配置检查）
    /// </summary>
    public void init()
    {
        // Equipped entries are requested at every level because their reply feeds player stats.
        // Bag, cache and slot data are requested only once the level reaches the open-level
        // parameter, and m_inited records that so OnEnter does not send the same requests a second
        // time.
        EQUIP_LIMIT_INIT = (uint)WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.ASTROLOGY_OPEN_LEVEL).parValue;
        this.requestEquipedAstrology();
        WorldParConfig worldParConfig = WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.ASTROLOGY_OPEN_LEVEL);
        if (worldParConfig.parValue <= MyPlayerInfo.Instance().Level)
        {
            requestBagAstrology();
            m_inited = true;
        }
    }


    /// <summary>
    /// Fixed sizes of the cache, bag and equip regions; the object arrays are allocated with these
    /// sizes and most loops over them run to these counts rather than to the lengths of the server
    /// lists.
    /// </summary>
    private const int ASTROLOGY_TEMP_NUM = 12;
    private const int ASTROLOGY_BAG_NUM = 30;
    private const int ASTROLOGY_EQUIP_NUM = 12;
    private const int LEVEL_NUM = 10;
    /// <summary>
    /// Batch decomposition, both in the request and in its reply, selects only bag entries whose
    /// quality is below this value.
    /// </summary>
    private const uint QUALITY_PURPLE = 3;
    /// <summary>
    /// HandleOnVipAstrology refuses once m_curFloor reaches this value; it is also sent to the UI
    /// together with VIP_COST.
    /// </summary>
    private const uint VIP_JUMP_FLOOR = 6;
    private const uint ASTROLOGY_FRAGMENT_ID = 65528;
    private const uint EQUIP_LIMIT_SPAN = 3; //每次增加，可装备的穿戴的格子数
    private const int EQUIP_OPEN_SPAN = 5; //每次开始穿戴的装备格子，花费的等级差距

    /// <summary>
    /// Set once bag data has been requested, by init or by OnEnter. OnReset does not clear it, but
    /// it drops the instance, so a new instance starts from false.
    /// </summary>
    private bool  m_inited = false;

    #region Data
    private uint m_curFloor;                                    //当前保存的楼层
    private uint m_curAstrology;                                //当前保存的装星座的信息
    private uint m_decNum;                                      //碎片数量
    private uint m_equipLimit;                                  //限制的装备格子数量
    private uint m_boughtEquipLimit;                            //玩家花钱购买的装备格子数量
    private uint m_equipNum;                                    //当前装备的星座的数量

    /// <summary>
    /// 1 when the last drag dropped into the Equip region, otherwise 0.
    /// </summary>
    private int m_moveType;
    //UI上的三个区域使用数组表示
    //背包数据
    private AstrologyData[] m_bagList;
    //暂存区数据
    private AstrologyData[] m_cacheList;
    //装备区数据
    private AstrologyData[] m_equipList;
    //背包已排序的数据
    private AstrologyData[] m_sortedBagList;
    /// <summary>
    /// Entry targeted by the pending upgrade or single decomposition; null tells
    /// HandleOnDecMyAstrology that the pending decomposition is a batch.
    /// </summary>
    private AstrologyData m_curAstrologyData;
    /// <summary>
    /// Bag-side and equip-side entries of the pending swap, captured when the request is sent and
    /// moved into place by HandleOnEquipMyAstrology; either side may be null when its slot was
    /// empty.
    /// </summary>
    private AstrologyData m_equipBagData;
    private AstrologyData m_equipEquipData;

    /// <summary>
    /// Raw config ids in the same slot order as the object arrays, with 0 marking an empty slot;
    /// genUIItem turns each id into an entry or null.
    /// </summary>
    private uint[] m_equipDataList;
    private uint[] m_bagDataList;
    private uint[] m_cacheDataList;
    #endregion

    /// <summary>
    /// True while a floor request (normal or VIP) is in flight; begin and VIP requests are ignored
    /// until a reply handler or a reconnect clears it.
    /// </summary>
    private bool m_beginAstrology;
    /// <summary>
    /// m_isAutoAstrology makes each successful floor reply start the next attempt,
    /// m_autoTargetLayer is the floor at which that chain stops, and m_isVipAuto lets the chain use
    /// the paid jump while below floor 6.
    /// </summary>
    private bool m_isAutoAstrology;
    private bool m_isVipAuto;
    private int m_autoTargetLayer;
    /// <summary>
    /// Comes from the server; while false, VIP_COST applies the first-jump discount, and the first
    /// successful VIP reply sets it to true.
    /// </summary>
    private bool m_toSixFloorFirst;

    /// <summary>
    /// Passed to the tower UI next to the floor config's qualityProb so both lists can be shown in
    /// the same order.
    /// </summary>
    private int[] m_qualityList = { (int)E_AstrologyQualityLevel.GENERAL, (int)E_AstrologyQualityLevel.GOOD, (int)E_AstrologyQualityLevel.SPECIAL, (int)E_AstrologyQualityLevel.EXCELLENT };

    private static AstrologyManager m_instance;

    /// <summary>
    /// Bag index written by IsExitStarCanAstrology whenever it returns true.
    /// </summary>
    public int StartIndexToAstrology;
    /// <summary>
    /// m_pickedStars and m_pickedBagGrid are filled by HandleOnPickStarToBag and read by its reply:
    /// element i of the grid array is the bag slot chosen for element i of the star array.
    /// </summary>
    private AstrologyData[] m_pickedStars;
    private uint[] m_pickedBagGrid;
    /// <summary>
    /// UI bag position given by the last drag, used by HandleOnEquipMyAstrology to redraw the bag
    /// slot.
    /// </summary>
    private int bagIndexCache;

    private uint VIP_COST//花钱直接穿越
    {
        get
        {
            // The base cost comes from the world parameter, with 30 if that parameter is missing.
            // Before the first jump the discount parameter is read as a percentage of the base;
            // for example, a base of 40 with a discount of 75 gives 0.75 * 40 = 30. After the
            // first jump the full base is charged. The cast to uint truncates, so 33 at 50 percent
            // gives 16.
            float per = 30;
            float cost = 30;

            WorldParConfig wc = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ASTROLOGY_SIX_BASE_COST);
            if(wc!=null)
            {
                cost = (float)wc.parValue;
            }
            if (!m_toSixFloorFirst)
            {
                WorldParConfig wcfd = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ASTROLOGY_SIX_FIRST_DIS);
                if(wcfd!=null)
                {
                    per = (float)wcfd.parValue/100.0f;
                    per = per * cost;
                }
            }
            else
            {
                per = cost;
            }

            return (uint)(per);
        }
    }

    /// <summary>
    /// Returns the live array, not a copy, so callers see later moves and can also change slots.
    /// </summary>
    public AstrologyData[] MBagList
    {
        get { return m_bagList; }
    }

    public AstrologyData[] EquipList
    {
        get { return m_equipList; }
    }
			

    #region Public
    public static AstrologyManager Instance()
    {
        // Lazy creation; because the constructor subscribes the server events, the first call also
        // registers every reply handler.
        if (m_instance == null)
        {
            m_instance = new AstrologyManager();
        }
        return m_instance;
    }
		
    public uint DecNum
    {
        get { return m_decNum; }     
    }
    #endregion

    //请求已装备的星座
    private void requestEquipedAstrology()
    {
        // The reply is handled by HandleOnGetEquipAstrology, which rebuilds m_equipList and
        // re-adds the stat bonuses.
        CGGetEquipAstrology cl = new CGGetEquipAstrology();
        NetworkProxy.SendMsg(cl);
    }
    //请求背包中的星座
    private void requestBagAstrology()
    {        
        // The two replies are handled separately: HandleOnEnterMyGuardAstrology sets the equip
        // count, slot limits and fragments, and HandleOnEnterAstrologySys sets the cache, bag,
        // floor and fragments.
        CGEnterMyGuardAstrology enterMyGuardAstrology = new CGEnterMyGuardAstrology();
        NetworkProxy.SendMsg(enterMyGuardAstrology);
        CGEnterAstrologySys enterSys = new CGEnterAstrologySys();
        NetworkProxy.SendMsg(enterSys);
    }

    public void OnEnter()
    {
        // UI request handlers are attached only while the panel is open; OnExit detaches exactly
        // this set.
        GUIGlobalEventHandler guigeh = GUIGlobalEventHandler.Instance();             
        guigeh.OnBeginAstrology += HandleOnBeginAstrology;
        guigeh.OnRequestAddAstrologyChirpSlot += HandleOnRequestAddAstrologyChirpSlot;
        guigeh.OnRequestAstrologyDecompose += HandleOnRequestAstrologyDecompose;
        guigeh.OnRequestAstrologyNextData += HandleOnRequestAstrologyNextData;
        guigeh.OnRequestAstrologyOpenMyBag += HandleOnRequestAstrologyOpenMyBag;
        guigeh.OnRequestAstrologyUpgrade += HandleOnRequestAstrologyUpgrade;
        guigeh.OnVipAstrology += HandleOnVipAstrology;
        guigeh.OnPickStarToBag += HandleOnPickStarToBag;
        guigeh.OnPickTowerStar += HandleOnPickTowerStar;
        guigeh.OnAstrologyPositionChange += HandleOnAstrologyPositionChange;
        guigeh.OnCancelAstrology += HandleOnCancelAstrology;
        guigeh.OnRequestCleanUpAstrologyBag += HandleOnRequestCleanUpAstrologyBag;

        GUIGlobalEvent.Instance().OnReconnnectedCallback += this.ResetAfterReConnect;


        // The panel is shown before any data arrives. On the first entry the data is requested,
        // and HandleOnEnterAstrologySys draws it because IsShow is then true. On later entries the
        // slot limit is recomputed from the current level and the panel is redrawn from the arrays
        // already held.
        ComponentSingleton<AstrologyUI>.Ins.Show();
        ///加载界面，仍没有数据，所以和处理OnEnterAstrologySys回包一样的逻辑
        if (!m_inited)
        {
            requestBagAstrology();
            m_inited = true;
        }
        else
        {
            checkEquipLimit();

            refreshCacheUI();
            refreshBagUI();
        }
    }

    private void requestInitData()
    {
        // clearExtend is called on both astrology property items before the re-request, because
        // HandleOnGetEquipAstrology adds every equipped entry's bonus again when its reply
        // arrives.
        PlayerProperty pp = MyPlayerInfo.Instance().Property;
        pp.getPropertyItem(E_PROPERTY_ITEM_TYPE.ASTROLOGY).clearExtend();
        pp.getPropertyItem(E_PROPERTY_ITEM_TYPE.SCALE_ASTROLOGY).clearExtend();

        requestBagAstrology();
        requestEquipedAstrology();
    }

    public void checkEquipLimit()
    {
        uint level = (uint)MyPlayerInfo.Instance().Level;

        // The limit becomes the largest of the level-based hole count, the bought count and the
        // equipped count. For example, 6 holes at this level, 9 bought and 4 equipped give a limit
        // of 9.
        m_equipLimit = AstrologyConfigManager.Instance().GetAstrologyHolesByLevel(level);
        if (m_equipLimit < m_boughtEquipLimit)
        {
            m_equipLimit = m_boughtEquipLimit;
        }

        if (m_equipLimit < m_equipNum)
        {
            m_equipLimit = m_equipNum;
        }
    }

    public void OnExit()
    {
        GUIGlobalEventHandler guigeh = GUIGlobalEventHandler.Instance();        
        guigeh.OnBeginAstrology -= HandleOnBeginAstrology;
        guigeh.OnRequestAddAstrologyChirpSlot -= HandleOnRequestAddAstrologyChirpSlot;
        guigeh.OnRequestAstrologyDecompose -= HandleOnRequestAstrologyDecompose;
        guigeh.OnRequestAstrologyNextData -= HandleOnRequestAstrologyNextData;
        guigeh.OnRequestAstrologyOpenMyBag -= HandleOnRequestAstrologyOpenMyBag;
        guigeh.OnRequestAstrologyUpgrade -= HandleOnRequestAstrologyUpgrade;
        guigeh.OnVipAstrology -= HandleOnVipAstrology;
        guigeh.OnPickStarToBag -= HandleOnPickStarToBag;
        guigeh.OnPickTowerStar -= HandleOnPickTowerStar;
        guigeh.OnAstrologyPositionChange -= HandleOnAstrologyPositionChange;
        guigeh.OnCancelAstrology -= HandleOnCancelAstrology;
        guigeh.OnRequestCleanUpAstrologyBag -= HandleOnRequestCleanUpAstrologyBag;        
        GUIGlobalEvent.Instance().OnReconnnectedCallback -= this.ResetAfterReConnect;

        // Only the UI subscriptions are removed here; the server-reply subscriptions stay until
        // OnReset, so replies keep updating the state while the panel is hidden.
        ComponentSingleton<AstrologyUI>.Ins.Hide(CommonUIManager.DestroySystemMenu);
    }

    public void OnReset()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnGetEquipAstrology -= HandleOnGetEquipAstrology;
        ge.OnEnterAstrologySys -= HandleOnEnterAstrologySys;
        ge.OnEnterMyGuardAstrology -= HandleOnEnterMyGuardAstrology;
        ge.OnAddAstrologyFloor -= HandleOnAddAstrologyFloor;
        ge.OnGetAstrologyCurFloor -= HandleOnGetAstrologyCurFloor;
        ge.OnEquipMyAstrology -= HandleOnEquipMyAstrology;
        ge.OnDecMyAstrology -= HandleOnDecMyAstrology;
        ge.OnUpgradeMyAstrology -= HandleOnUpgradeMyAstrology;
        ge.OnAddEquipGridNumInAstrology -= HandleOnAddEquipGridNumInAstrology;
        ge.OnFromCacheToBagInAstrology -= HandleOnFromCacheToBagInAstrology;
        ge.OnAddAstrologyFloorVIPRes -= HandleOnAddAstrologyFloorVIPRes;
        ge.OnAddAstrologyFragment -= HandleOnAddAstrologyFragment;
        ge.OnClearAstrologyBagRes -= HandleOnClearAstrologyBagRes;
        // The arrays are dropped with the instance, so the next Instance() call starts with no
        // data and must request it again.
        m_instance = null;

    }

    private void ResetAfterReConnect()
    {
        // Clears the in-flight flag so a floor request can be sent again after the reconnect, then
        // stops any auto climb.
        m_beginAstrology = false;
        HandleOnCancelAstrology();
    }

    #region UI相关
    private void refreshCacheUI()
    {
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();

        // Nothing is drawn until HandleOnEnterAstrologySys has stored the cache ids. The first
        // call builds m_cacheList from them and reads indices 0 to 11. Later calls redraw the
        // existing objects and do not read m_cacheDataList again.
        if (m_cacheDataList == null)
        {
            return;
        }
        AstrologyData data = null;
        if (m_cacheList == null)
        {
            m_cacheList = new AstrologyData[ASTROLOGY_TEMP_NUM];
            for (int i = 0; i < ASTROLOGY_TEMP_NUM; i++)
            {
                data = genUIItem(m_cacheDataList[i], i, AstrologyData.Region.Cache);

                m_cacheList[i] = data;

                GUIGlobalEvent.Instance().SetStarToAstrologyZone(i, AstrologyData.Region.Cache, data, false);
            }
        }
        else
        {
            for (int i = 0; i < ASTROLOGY_TEMP_NUM; i++)
            {
                data = m_cacheList[i];
                
                GUIGlobalEvent.Instance().SetStarToAstrologyZone(i, AstrologyData.Region.Cache, data, false);
            }
        }

        // Without a floor config neither the tower info nor the VIP price is refreshed.
        AstrologyFloorConfig afc = AstrologyConfigManager.Instance().GetAstrologyFloorConfigFromCSV(m_curFloor);
        if (afc ==null)
        {
            return;
        }
        
        ge.RefreshAstrologyTowerInfo((int)m_curFloor, m_qualityList, afc.qualityProb, (int)afc.needGold, (int)afc.goFloorProb,false);

        RefreshVIPSixUI();
    }


    private void  RefreshVIPSixUI()
    {
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();
        ge.RefreshAstrologyVipInfo((int)VIP_COST, (int)VIP_JUMP_FLOOR);
    }

    private void refreshBagUI()
    {
        GUIGlobalEvent ge = GUIGlobalEvent.Instance();

        if (m_bagDataList == null)
        {
            return;
        }
        AstrologyData data = null;
        int bagCount = 0;
        // The bag is built from ids only while m_bagList is null; after that the objects are the
        // source. Every pass rewrites bagIndex to the slot number, which later handlers use as the
        // UI position, and counts the occupied slots.
        if (m_bagList == null)
        {
            m_bagList = new AstrologyData[ASTROLOGY_BAG_NUM];
            for (int i = 0; i < ASTROLOGY_BAG_NUM; i++)
            {
                data = genUIItem(m_bagDataList[i], i, AstrologyData.Region.Bag);
                if (data != null)
                {
                    data.bagIndex = i;
                }
                m_bagList[i] = data;
                if (data != null)
                {
                    bagCount++;                    
                }
                GUIGlobalEvent.Instance().SetStarToAstrologyZone(i, AstrologyData.Region.Bag, data, false);
            }
        }
        else 
        {
            for (int i = 0; i < ASTROLOGY_BAG_NUM; i++)
            {
                data = m_bagList[i];
                if (data != null)
                {
                    data.bagIndex = i;                   
                }

                if (data != null)
                {
                    bagCount++;
                }

                GUIGlobalEvent.Instance().SetStarToAstrologyZone(i, AstrologyData.Region.Bag, data, false);
            }
        }

        // m_equipList is normally already built by HandleOnGetEquipAstrology, so this branch only
        // redraws; the build from ids runs only if the panel opens before that reply.
        if (m_equipList == null)
        {
            m_equipList = new AstrologyData[ASTROLOGY_EQUIP_NUM];
            for (int i = 0; i < ASTROLOGY_EQUIP_NUM; i++)
            {
                data = genUIItem(m_equipDataList[i], i, AstrologyData.Region.Equip);
                m_equipList[i] = data;

                GUIGlobalEvent.Instance().SetStarToAstrologyZone(i, AstrologyData.Region.Equip, data, false);
            }
        }
        else 
        {
            for (int i = 0; i < ASTROLOGY_EQUIP_NUM; i++)
            {
                data = m_equipList[i];

                GUIGlobalEvent.Instance().SetStarToAstrologyZone(i, AstrologyData.Region.Equip, data, false);
            }
        }

        // Sends the equip count against the limit, and the bag count together with the fragment
        // count.
        ge.RefreshAstrologyChirp((int)m_equipNum, (int)m_equipLimit);

        GUIGlobalEvent.Instance().RefreshAstrologyBagCount(bagCount, (int)m_decNum, false);
    }
    #endregion UI结束

    public bool IsExitStarCanAstrology()
    {
        try
        {
            if (m_bagDataList == null || EquipList == null)
            {
                return false;
            }

            // Only the first m_equipLimit equip slots are checked. The method returns true at the
            // first bag entry that fits an empty unlocked slot, beats an equipped entry on
            // quality, or has the same quality and a higher level. Bag entries are rebuilt from
            // m_bagDataList, not taken from m_bagList. For example, if slot 0 holds quality 2
            // level 3 and bag slot 4 holds quality 2 level 5, StartIndexToAstrology becomes 4.
            for (int i = 0; i < m_equipLimit; i++)
            {
                if (EquipList[i] == null)
                {
                    for (int y = 0; y < m_bagDataList.Length; y++)
                    {
                        AstrologyData bagData = genUIItem(m_bagDataList[y], y, AstrologyData.Region.Bag);
                        if (bagData != null)
                        {
                            StartIndexToAstrology = y;
                            return true;
                        }
                    }
                }
                else
                {
                    for (int x = 0; x < m_bagDataList.Length; x++)
                    {
                        AstrologyData bagData = genUIItem(m_bagDataList[x], x, AstrologyData.Region.Bag);
                        if (bagData != null)
                        {
                            if (EquipList[i].cfg.quality < bagData.cfg.quality)
                            {
                                StartIndexToAstrology = x;
                                return true;
                            }
                            else if (EquipList[i].cfg.quality == bagData.cfg.quality)
                            {
                                if (EquipList[i].cfg.level < bagData.cfg.level)
                                {
                                    StartIndexToAstrology = x;
                                    return true;
                                }
                            }                            
                        }
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // Any exception thrown during the scan, including an index past the equip array, is
            // logged and reported as false.
            Logger.LogError("占星数据报错：" + e.Message + "\nstackTrace:" + e.StackTrace);
            return false;
        }        
        return false;
    }

    #region Addtional
    public bool IsShowAstrologyQuickIcon
    {
        get
        {
            if (EquipList == null)
            {
                return false;
            }

            // True while fewer slots are occupied than the limit; for example, a limit of 6 with 4
            // entries equipped shows the icon.
            int count = 0;
            for (int i = 0; i < EquipList.Length; i++)
            {
                if (EquipList[i] != null)
                {
                    count++;
                }
            }
            return m_equipLimit > count;
        }
    }
    #endregion
    
    #region 事件
    #region UI Events
	private void HandleOnBeginAstrology(int targetLayer,bool vipAuto)
    {
        // A second request is ignored while one is in flight.
        if (m_beginAstrology)
        {
            return;
        }

        // The target is recorded only when the chain is not already running, so the chained calls
        // from the reply handlers, which pass 0, keep the original target. For example, a request
        // for floor 5 from floor 0 turns auto on, and each success reply calls this again until
        // m_curFloor equals 5.
        if (!m_isAutoAstrology)
        {
            m_autoTargetLayer = targetLayer;
        }

        if(targetLayer>=2)
        {
            m_isAutoAstrology = true;
        }       

        m_isVipAuto = vipAuto;

        // With a VIP auto climb below floor 6, the paid jump is used instead of a normal attempt.
        if (vipAuto && m_isAutoAstrology&&m_curFloor<6)
        {
            HandleOnVipAstrology();
            return;
        }

        AstrologyFloorConfig afc = AstrologyConfigManager.Instance().GetAstrologyFloorConfigFromCSV(m_curFloor);
        // A gold shortage stops an auto climb so the chain does not wait on a request that was
        // never sent.
        if (MyPlayerInfo.Instance().MyAssetProperty.gold < afc.needGold)
        {
            Helper.ShowAssetHyperlink(E_HyperlinkCheckAsset_Type.Coin);
            if (m_isAutoAstrology)
            {
                HandleOnCancelAstrology();
            }
            return;
        }

        CGAddAstrologyFloor caf = new CGAddAstrologyFloor();
        caf.curFloor = m_curFloor;
        NetworkProxy.SendMsg(caf);

        // Set only after the send; the floor reply clears it.
        m_beginAstrology = true;
    }

    public void HandleOnCancelAstrology()
    {
        // m_beginAstrology is left as it is, so a reply already in flight still lands; it just no
        // longer chains.
        m_isAutoAstrology = false;
        m_isVipAuto = false;
        GUIGlobalEvent.Instance().CancelUIAutoAstrology();
    }

	private void HandleOnVipAstrology()
    {
        if (m_beginAstrology)
        {
            return;
        }
        // At or above the jump floor the paid jump is refused.
        if (m_curFloor >= VIP_JUMP_FLOOR)
        {
            Helper.showOpMsg((uint)E_OpFeedBack.E_OP_ALREADY_BJPD);
            return;
        }

        WorldParConfig wpc = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ASTROLOGY_SIX_COST_TYPE);
        // The currency is chosen by the cost-type parameter: 2 checks red crystal, 3 checks the
        // total, and any other value or a missing parameter checks blue crystal.
        uint currency = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
        if (wpc != null)
        {
            if (wpc.parValue == 2)
            {
                currency = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
            }
            else if (wpc.parValue == 3)
            {
                currency = MyPlayerInfo.Instance().MyAssetProperty.totalCrystal;
            }
        }

        // A shortage opens the pay hint and ends both the auto and the VIP auto chains.
        if (currency < VIP_COST)
        {
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(GUIHelper.ParseStringTable((int)E_OpFeedBack.E_OP_NOTENOUGH_QUAN),
                GUIHelper.ParseStringTable(1050088), () => { GamePayManager.Instance().ShowPayUI(); }, GUIHelper.ParseStringTable(1050089));
            if (m_isAutoAstrology||m_isVipAuto)
            {
                HandleOnCancelAstrology();
            }
            return;
        }
        CGAddAstrologyFloorVIPReq caf = new CGAddAstrologyFloorVIPReq();
        NetworkProxy.SendMsg(caf);

        m_beginAstrology = true;
    }

	private void HandleOnRequestAstrologyUpgrade(AstrologyData data )
    {
        if (data == null || data.cfg == null)
        {
            Logger.LogError("HandleOnRequestAstrologyUpgrade data is Null");
            return;
        }

        // The fragment and level requirements are read from the config of the entry's own id.
        AstrologyConfig nextCfg = AstrologyConfigManager.Instance().GetAstrologyConfigFromCSV(data.cfg.id);
        if (nextCfg == null)
        {
            Logger.LogError("HandleOnRequestAstrologyUpgrade cfg is Null id:"+data.cfg.id);
            return;
        }

        if (m_decNum < nextCfg.upgradeNeedNum)
        {
            Helper.ShowAssetHyperlink(E_HyperlinkCheckAsset_Type.AstrologyChip);
            return;
        }

        if (MyPlayerInfo.Instance().Level < nextCfg.upgradeNeedLevel)
        {
            Helper.ShowOpMsg(E_OpFeedBack.E_OP_NOTENOUGH_ASTROLOGY_LEVEL, nextCfg.upgradeNeedLevel);
            return;
        }

        CGUpgradeMyAstrology upgrade = new CGUpgradeMyAstrology();
        upgrade.Upgrade_AstrologyID = data.cfg.id;        
        upgrade.Upgrade_Grid = (uint)data.Index;
        // decArea is 1 for a bag entry and 0 for anything else; the same encoding is used by
        // decomposition.
        upgrade.decArea = data.mRegion==AstrologyData.Region.Bag?1:0;

        // Stored so HandleOnUpgradeMyAstrology knows which slot and region to replace.
        m_curAstrologyData = data;

        NetworkProxy.SendMsg(upgrade);
    }

    private void HandleOnRequestAstrologyOpenMyBag()
    { }
    
	private void HandleOnPickTowerStar()
    {
        // Refuses when all 12 cache slots are full. On success the server picks the cache grid,
        // and HandleOnGetAstrologyCurFloor places the new entry there.
        int num = (int)getCacheNum();
        if (num >= ASTROLOGY_TEMP_NUM)
        {
            Helper.showOpMsg((uint)E_OpFeedBack.E_OP_CACHE_FULL);
            return;
        }
        if (m_cacheList == null ||  m_cacheDataList == null)
        {
            return;
        }        
        CGGetAstrologyCurFloor cagdcf = new CGGetAstrologyCurFloor();
        cagdcf.curFloor = m_curFloor;
        NetworkProxy.SendMsg(cagdcf);
    }

	private void HandleOnPickStarToBag(AstrologyData[] stars)
    {
        if (stars == null || stars.Length == 0)
        {
            Helper.showOpMsg((uint)E_OpFeedBack.E_OP_NO_STAR_NEED_PICK);
            return;
        }

        // storeNum is the full length of stars, null elements included. The three arrays are
        // parallel and stay 12 long, with slot i describing stars[i] and slots of null stars left
        // at 0.
        int num = stars.Length;        
        uint[] from_Astrology_TemporaryList = new uint[ASTROLOGY_TEMP_NUM];
        uint[] from_Grid_TemporaryList = new uint[ASTROLOGY_TEMP_NUM];
        uint[] to_Grid_BagList = new uint[ASTROLOGY_TEMP_NUM];

        int index = 0;
        AstrologyData data = null;
        AstrologyData bagData = null;
        bool find = false;

        for (int i = 0; i < ASTROLOGY_TEMP_NUM; i++)
        {
            if (i >= num)
            {
                break;
            }
            
            data = stars[i];
            //跳过空的星座
            if (data != null)
            {
                find = false;
                from_Astrology_TemporaryList[i] = data.cfg.id;
                from_Grid_TemporaryList[i] = (uint)data.Index;
                // Free bag slots are taken in ascending order, and the scan resumes after the last
                // slot taken. For example, with bag slots 0 and 2 empty and slot 1 full, two stars
                // get grids 0 and 2.
                for (int j = index; j < ASTROLOGY_BAG_NUM; j++)
                {
                    bagData = m_bagList[j];
                    index = j;
                    if (bagData == null)
                    {
                        to_Grid_BagList[i] = (uint)j;
                        find = true;
                        index++;
                        break;
                    }
                }
                //如果都没找到空格子
                if (!find)
                {
                    // A full bag sends nothing; the dragged stars are only redrawn back in the
                    // cache.
                    Helper.showOpMsg((uint)E_OpFeedBack.E_OP_BAG_FULL);
                    //背包已满，暂存区星座复位
                    restoreCache(stars);
                    return;
                }              
            }
        }

        CGFromCacheToBagInAstrology cfctbia = new CGFromCacheToBagInAstrology();
        cfctbia.cacheAstrologyId = from_Astrology_TemporaryList;
        cfctbia.cacheGridNum = from_Grid_TemporaryList;
        cfctbia.bagGridNum = to_Grid_BagList;
        cfctbia.storeNum = (uint)num;

        // Kept until HandleOnFromCacheToBagInAstrology, which moves each star to the grid at the
        // same position.
        m_pickedStars = stars;
        m_pickedBagGrid = to_Grid_BagList;

        NetworkProxy.SendMsg(cfctbia);
    }

    private void restoreCache(AstrologyData[] stars)
    {
        // Only the UI is touched: each non-null star is redrawn in its own cache slot, and the
        // model arrays are unchanged because nothing was moved yet.
        int num = stars.Length;
        AstrologyData data = null;

        for (int i = 0; i < num; i++)
        {
            data = stars[i];
            if (data != null)
            {
                GUIGlobalEvent.Instance().SetStarToAstrologyZone(data.Index, AstrologyData.Region.Cache, data, false);
            }
        }
    }

	private void HandleOnRequestAstrologyNextData(AstrologyData data )
    {
        // The preview is built with index 0 and region None, so it does not stand for any slot.
        AstrologyConfig nextCongif = AstrologyConfigManager.Instance().GetAstrologyConfigFromCSV(data.cfg.nextLevelId);
        if (nextCongif != null)
        {
            AstrologyData nextData = genUIItem(nextCongif.id, 0, AstrologyData.Region.None);

            GUIGlobalEvent.Instance().BackAstrologyNextData(data, nextData);
        }
        else 
        {
            GUIGlobalEvent.Instance().BackAstrologyNextData(data, null);
        }

        // if no next data then data will be null;        
    }

    //这种情况只会从星局内UI获得请求
    private void HandleOnRequestAstrologyDecompose(AstrologyData data, bool batch)
    {
        CGDecMyAstrology cdmya = new CGDecMyAstrology();
        if (batch)
        {
            // Bag entries below purple quality are packed to the front of the arrays, and num
            // counts them. For example, low-quality entries in bag slots 3 and 7 give ids at 0 and
            // 1, grids 3 and 7, and a decNum of 2.
            uint[] from_betAstrologyID = new uint[ASTROLOGY_BAG_NUM];
            uint[] to_Grid_OuterBag = new uint[ASTROLOGY_BAG_NUM];

            AstrologyData bagData = null;
            int num = 0;
            for (int i = 0; i < ASTROLOGY_BAG_NUM; i++)
            {
                bagData = m_bagList[i];
                if (bagData != null && bagData.cfg.quality < QUALITY_PURPLE)
                {
                    from_betAstrologyID[num] = bagData.cfg.id;
                    to_Grid_OuterBag[num] = (uint)bagData.Index;
                    num++;
                }
            }

            if (num == 0)
            {
                Helper.showOpMsg((uint)E_OpFeedBack.E_OP_NO_BAG_ASTROLOGY_CAN_DEC);
                return;
            }

            cdmya.Dec_AstrologyID = from_betAstrologyID;
            cdmya.Dec_Grid = to_Grid_OuterBag;
            cdmya.decArea = 1;
            cdmya.decNum = (uint)num;
	                
            // Null marks the reply as a batch, so HandleOnDecMyAstrology clears the same quality
            // filter over the whole bag.
            m_curAstrologyData = null;

            NetworkProxy.SendMsg(cdmya);
        }
        else
        {
            m_curAstrologyData = data;
            // An entry above quality 2 asks for confirmation unless that message box was set to be
            // ignored; the OK callback sends the request.
            if (data.cfg.quality > 2 && !MSGBoxUI.IsIgnore(E_CLI_ASTROLOGY_MSG.DECOMPOSE_HIGH_QUALITY.ToString()))
            {
                string msg = StringTable.GetString(EStrCategory.OperationFeedback, (int)E_OpFeedBack.E_OP_DEC_CONFIRM);
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, msg, E_CLI_ASTROLOGY_MSG.DECOMPOSE_HIGH_QUALITY.ToString());
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = OnDecomposeAstrologySingle;
            }
            else
            {
                //星座背包SLOT栏的星座可以分解
                OnDecomposeAstrologySingle();
            }
        }
    }

    // 分解背包或装备栏中的单个星座
    void OnDecomposeAstrologySingle()
    {
        CGDecMyAstrology cdmya = new CGDecMyAstrology();
        // The arrays keep the full bag size, but only element 0 is filled and decNum is 1;
        // m_curAstrologyData must already be set by the caller.
        cdmya.Dec_AstrologyID = new uint[ASTROLOGY_BAG_NUM];
        cdmya.Dec_AstrologyID[0] = m_curAstrologyData.cfg.id;
        cdmya.Dec_Grid = new uint[ASTROLOGY_BAG_NUM];
        cdmya.Dec_Grid[0] = (uint)m_curAstrologyData.Index;
        cdmya.decArea = m_curAstrologyData.mRegion == AstrologyData.Region.Bag ? 1 : 0;
        cdmya.decNum = 1;
        NetworkProxy.SendMsg(cdmya);
    }
    //装备格子上限处理
	private void HandleOnRequestAddAstrologyChirpSlot()
    {
        int pLevel = MyPlayerInfo.Instance().Level;
        // The hole config is looked up by the current limit, and a missing config means no further
        // slot can be added.
        AstrologyHoleConfig holeConfig = AstrologyConfigManager.Instance().GetAstrologyHoleConfigFromCSV(m_equipLimit);
        if (holeConfig == null)
        {
            return;
        }
        int levelGap = (int)holeConfig.openLevel - pLevel;
        // Cost is (openLevel - player level) * spendCrystalFactor. For example, openLevel 40,
        // level 32 and factor 5 give 8 * 5 = 40 crystal. When the total crystal is short, the
        // confirm button leads to charging instead of the purchase.
        uint costCrystal = (uint)(levelGap * holeConfig.spendCrystalFactor);
        if (costCrystal > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
        {
            Helper.ShowOpMsgWithOkAndCancel(E_OpFeedBack.E_ASTROLOGY_ADDEQUIP_CONFIRM, AutoBuyManager.Instance().gotoCharge, null, costCrystal);
            AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(costCrystal);
            return;
        }
        Helper.ShowOpMsgWithOkAndCancel(E_OpFeedBack.E_ASTROLOGY_ADDEQUIP_CONFIRM, OnAddAstrologyChirpSlotOK, null, costCrystal);
        AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(costCrystal);
    }

    void OnAddAstrologyChirpSlotOK()
    {
        CGAddEquipGridNumInAstrology catc = new CGAddEquipGridNumInAstrology();
        // The reply HandleOnAddEquipGridNumInAstrology stores the new limit.
        NetworkProxy.SendMsg(catc);
    }

	private void HandleOnAstrologyPositionChange(AstrologyData.Region _startDropRegion, int _itemSlotID, AstrologyData.Region endDropRegion, int _dropSlotID, int tempBagIndex)
    {
        bagIndexCache = tempBagIndex;
        //按理应该由UI传下来，但是当前客户端协议是写了两套，所以此处先这样应付
        AstrologyData bagData = null;
        AstrologyData equipData = null;

        uint bagGrid = 0;
        uint equipGrid = 0;
        
        // The start and drop slots are mapped onto one bag side and one equip side. The drop side
        // is assigned second, so if both ends are in the same region, the drop slot's entry and
        // grid are what get sent.
        if (_startDropRegion == AstrologyData.Region.Bag)
        {
            bagData = m_bagList[_itemSlotID];
            bagGrid = (uint)(_itemSlotID);
        }
        else
        {
            equipData = m_equipList[_itemSlotID];
            equipGrid = (uint)(_itemSlotID);
        }

        if (endDropRegion == AstrologyData.Region.Bag)
        {
            bagData = m_bagList[_dropSlotID];
            bagGrid = (uint)(_dropSlotID);
        }
        else
        {
            equipData = m_equipList[_dropSlotID];
            equipGrid = (uint)(_dropSlotID);
        }

        m_equipBagData = bagData;
        m_equipEquipData = equipData;

        CGEquipMyAstrology cema = new CGEquipMyAstrology();
        // An empty slot is sent as id 0.
        cema.from_Astrology_Bag = bagData != null ? bagData.cfg.id : 0;       
        cema.from_Grid_Bag = bagGrid;
        cema.to_Astrology_EquipList = equipData != null ? equipData.cfg.id : 0; 
        cema.to_Grid_EuqipList = equipGrid;

        if (endDropRegion == AstrologyData.Region.Equip)
        {
            m_moveType = 1;
        }
        else
        {
            m_moveType = 0;
        }

        NetworkProxy.SendMsg(cema);
    }

    private void HandleOnRequestCleanUpAstrologyBag()
    {
        CGClearAstrologyBagReq reqObj = new CGClearAstrologyBagReq();
        //构造客户端所需的整理结果数据
        uint[] resultantList = new uint[ASTROLOGY_BAG_NUM];
        //依然遍历整个原有背包， 如果当前位置非空，将其存放到resultantList数组当前游标位置，同时往后移动当前游标
        int iLength = m_bagList.Length;
        AstrologyData validData = null;
        int vCursor = 0;
        for (int i = 0; i < iLength; i++)
        {
            validData = m_bagList[i];
            if (validData == null)
            {
                continue;
            }
            resultantList[vCursor] = validData.cfg.id;
            m_bagList[vCursor] = validData;
            // Index is updated here, and refreshBagUI then rewrites bagIndex to match.
            validData.Index = vCursor;
            if (i > vCursor)
            {
                m_bagList[i] = null;
            }
            vCursor++;
        }
        
        m_bagDataList = resultantList;
        
        //发送向服务端整理背包请求，同时必须发送resultantList数组本身，参考逻辑同交换星座。
        reqObj.getAstrologyList = resultantList;
        
        //遍历缓存星座整理后的背包，更新UI数据
        refreshBagUI();
        
        GUIGlobalEvent.Instance().CleanUpAstrologyBagCallback();

        NetworkProxy.SendMsg(reqObj);
    }

    #endregion UI Events
    #region Event Events
    private void HandleOnGetEquipAstrology(uint[] equipAstrologyList)
    {
        // The whole equip row is replaced, and every entry with a config adds its two stat bonuses
        // again; requestInitData clears the astrology property items before asking for this again.
        m_equipDataList = equipAstrologyList;
        
        m_equipList = new AstrologyData[ASTROLOGY_EQUIP_NUM];

        int ilength = m_equipDataList.Length;
        AstrologyData data = null;

        m_equipNum = 0;
        for (int i = 0; i < ilength; i++)
        {
            // A non-zero id counts as equipped even if it has no config, but such a slot stays
            // null and adds no stats.
            if (m_equipDataList[i] != 0)
            {
                m_equipNum++;
                data = genUIItem(m_equipDataList[i], i, AstrologyData.Region.Equip);
                if (data != null)
                {
                    addToProperty(data.cfg.attributeType1, data.cfg.attributeValue1, true);

                    addToProperty(data.cfg.attributeType2, data.cfg.attributeValue2, true);
                }
                m_equipList[i] = data;
            }
            else
            {
                m_equipList[i] = null;
            }
        }

        //如果从数据库中异步读取到已穿戴星座数 大于 当前用户已解开星座数的上限，强制将上限扩充到当前数量
        if (m_equipLimit < m_equipNum)
        {
            m_equipLimit = m_equipNum;
        }

        // Pet stats are refreshed after the player's astrology stats change.
        PetManager.Instance().updatePetProperty();
    }

    private void HandleOnEnterAstrologySys(int result, uint[] cacheAstrologyList, uint[] getAstrologyList, uint curFloor, uint curGetAstrology, uint decNum, bool toSixFloorFirst)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                m_cacheDataList = cacheAstrologyList;
                // Bag ids are copied into a fresh 30-slot array, so unlisted trailing slots are 0;
                // cache ids are kept as the server sent them.
                m_bagDataList = new uint[ASTROLOGY_BAG_NUM];
                for (int iAstrologyGetter = 0; iAstrologyGetter < getAstrologyList.Length; iAstrologyGetter++)
                {
                    m_bagDataList[iAstrologyGetter] = getAstrologyList[iAstrologyGetter];
                }
                m_curFloor = curFloor;
                m_curAstrology = curGetAstrology;
                m_decNum = decNum;
                m_toSixFloorFirst = toSixFloorFirst;
                // Drawn only when the panel is showing; otherwise OnEnter draws later from these
                // arrays.
                if (ComponentSingleton<AstrologyUI>.Ins.IsShow)
                {
                    refreshCacheUI();
                    refreshBagUI();
                }
                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }
    }

    private void HandleOnFromCacheToBagInAstrology(int result)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                int num = m_pickedStars.Length;
                AstrologyData data = null;
                int bagIndex = 0;
                for (int i = 0; i < num; i++)
                {                    
                    data = m_pickedStars[i];
                    if (data != null)
                    {
                        // Each picked star leaves its cache slot and moves to the bag grid chosen
                        // for it in HandleOnPickStarToBag. Its Index and the two id arrays are
                        // updated, and the bag redraw is sent with index -1.
                        m_cacheList[data.Index] = null;
                        m_cacheDataList[data.Index] = 0;
                        GUIGlobalEvent.Instance().SetStarToAstrologyZone(data.Index, AstrologyData.Region.Cache, null, false);

                        bagIndex = (int)m_pickedBagGrid[i];
                        data.Index = bagIndex;
                        m_bagList[bagIndex] = data;
                        m_bagDataList[bagIndex] = data.cfg.id;
                        GUIGlobalEvent.Instance().SetStarToAstrologyZone(-1, AstrologyData.Region.Bag, data, false);
                    }
                }

                GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                // A system error redraws the picked stars in the cache, since the model was not
                // changed.
                restoreCache(m_pickedStars);
                Helper.ShowOpFeedback(result);
                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }
    }

    private AstrologyData genUIItem(uint astrologyId, int index, AstrologyData.Region reg)
    {
        // Returns null when the id has no config.
        AstrologyConfig ac = AstrologyConfigManager.Instance().GetAstrologyConfigFromCSV(astrologyId);
        if (ac == null)
        {
            return null;
        }
        AstrologyData data = new AstrologyData();
        data.name = ac.name;
        data.Index = index;
        data.level = (int)ac.level;
        data.mRegion = reg;
        // Config types are read as starting at 1; for example, astrologyType 1 becomes Type value
        // 0.
        data.mType = (AstrologyData.Type)(ac.astrologyType - 1);
        data.cfg = ac;

        return data;
    }

    private void HandleOnAddAstrologyFloorVIPRes(int result, uint curDecNum, uint curFloor, uint curGetAstrology)
    {
        // Cleared before the result is checked, so both success and failure allow the next
        // request.
        m_beginAstrology = false;

        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                m_curAstrology = curGetAstrology;
                m_curFloor = curFloor;
                m_decNum = curDecNum;

                // After the first jump the discount no longer applies, so the VIP price is
                // redrawn.
                if (!m_toSixFloorFirst)
                {
                    m_toSixFloorFirst = true;
                    RefreshVIPSixUI();
                }

                AstrologyFloorConfig afc = AstrologyConfigManager.Instance().GetAstrologyFloorConfigFromCSV(m_curFloor);

                GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);
                GUIGlobalEvent.Instance().RefreshAstrologyTowerInfo((int)m_curFloor, m_qualityList, afc.qualityProb, (int)afc.needGold, (int)afc.goFloorProb, true);

                // The target check comes before the chain check: reaching the target cancels auto,
                // so the chain below does not start.
                if ((int)m_curFloor == m_autoTargetLayer)
                {
                    HandleOnCancelAstrology();
                }

                if (m_isAutoAstrology)
                {
                    HandleOnBeginAstrology(0, m_isVipAuto);
                }

                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }

    }

    private void resortAstrologyBag()
    {
        int bagSize = m_bagList.Length;
        //1.清理各空指针
        AstrologyData pointer = null;
        AstrologyData destAstrology = null;
        int space = 0;
        // Each non-null entry is shifted left by the count of nulls seen before it, then a
        // pairwise pass swaps entries by quality, id and level, stopping at the first null.
        for (int i = 0; i < bagSize; i++)
        {
            pointer = m_bagList[i];
            if (pointer == null)
            {
                space++;
            }
            else
            {
                if (space > 0) m_bagList[i-space] = pointer;
            }
        }
        //2.排序
        for (int i = 0; i < bagSize; i++)
        {
            destAstrology = m_bagList[i];
            if (destAstrology == null)
                break;
            for (int j = i + 1; j < bagSize; j++)
            {
                pointer = m_bagList[j];
                if (pointer == null)
                    break;
                if (pointer.cfg.quality > destAstrology.cfg.quality || pointer.cfg.id > destAstrology.cfg.id
                    || (pointer.cfg.id == destAstrology.cfg.id && pointer.cfg.level > destAstrology.cfg.level))
                {
                    m_bagList[i] = pointer;
                    m_bagList[j] = destAstrology;
                }
            }
        }
        refreshBagUI();
    }


    private void HandleOnAddAstrologyFragment(uint addNum)
    {
        // Fragments are added to the held count; the UI is updated only if the panel is showing.
        this.m_decNum += addNum;

        if (ComponentSingleton<AstrologyUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);
        }
    }

    private void HandleOnClearAstrologyBagRes(int result)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            // Success needs no work because HandleOnRequestCleanUpAstrologyBag already rearranged
            // the bag locally.
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                break;
            case AstrologyReturnCode.Astrology_TYPE_Clean_Fail:
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(GUIHelper.ParseStringTable(1050981), true);
                break;
            default:
                break;
        }

    }

    private void HandleOnAddEquipGridNumInAstrology(int result, uint newLimit)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                // The new limit counts as both current and bought, so checkEquipLimit keeps it
                // when the level-based count is lower.
                m_equipLimit = newLimit;
                m_boughtEquipLimit = newLimit;

                GUIGlobalEvent.Instance().RefreshAstrologyChirp((int)m_equipNum, (int)m_equipLimit);
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                Helper.ShowOpFeedback(result);
                // On any failure the hint is shown and all data is requested again.
                requestInitData();
                break;
            default:
                Helper.ShowOpFeedback(result);
                requestInitData();
                break;
        }

    }

    private void HandleOnUpgradeMyAstrology(int result, uint decNum)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                // The next-level entry keeps the old entry's index, region and bagIndex.
                AstrologyData seedData = genUIItem(m_curAstrologyData.cfg.nextLevelId, m_curAstrologyData.Index, m_curAstrologyData.mRegion);
                seedData.bagIndex = m_curAstrologyData.bagIndex;
                // Remove the old level's stat bonus before replacing the entry, then add the new
                // level's bonus below. Only equipped stars adjust stats, matching
                // HandleOnGetEquipAstrology.
                if (m_curAstrologyData.mRegion == AstrologyData.Region.Equip)
                {
                    addToProperty(m_curAstrologyData.cfg.attributeType1, m_curAstrologyData.cfg.attributeValue1, false);
                    addToProperty(m_curAstrologyData.cfg.attributeType2, m_curAstrologyData.cfg.attributeValue2, false);
                }
                if (m_curAstrologyData.mRegion == AstrologyData.Region.Bag)
                {
                    m_bagList[m_curAstrologyData.Index] = seedData;
                    GUIGlobalEvent.Instance().SetStarToAstrologyZone(seedData.bagIndex, AstrologyData.Region.Bag, seedData, false);
                }
                else
                {
                    m_equipList[m_curAstrologyData.Index] = seedData;
                    GUIGlobalEvent.Instance().SetStarToAstrologyZone(seedData.Index, AstrologyData.Region.Equip, seedData, false);
                }

                m_decNum = decNum;
                // The new entry becomes the target, so another upgrade or preview acts on it.
                m_curAstrologyData = seedData;
                if (m_curAstrologyData.mRegion == AstrologyData.Region.Equip)
                {
                    addToProperty(m_curAstrologyData.cfg.attributeType1, m_curAstrologyData.cfg.attributeValue1, true);

                    addToProperty(m_curAstrologyData.cfg.attributeType2, m_curAstrologyData.cfg.attributeValue2, true);
                }

                int bagCount = (int)getBagNum();
                GUIGlobalEvent.Instance().RefreshAstrologyBagCount(bagCount, (int)m_decNum, true);                
                // Refreshes the preview to show the level after the new one.
                HandleOnRequestAstrologyNextData(m_curAstrologyData);
                GUISFXHelper.PlaySFX(E_SfxType.xingzuo_shengji);

                GUIHelper.PlayVFX(GUIHelper.m_successVFXPath, ComponentSingleton<AstrologyUI>.Ins.m_accessor.m_vfxRoot,
                    new Vector3(200, 200, 200), Vector3.zero, 1.0f);

                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                Helper.ShowOpFeedback(result);
                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }
    }
    /// <summary>
    /// 当前操作的星座对象放在全局变量m_curAstrologyData中
    /// </summary>
    /// <param name="result"></param>
    /// <param name="decNum"></param>
	private void HandleOnDecMyAstrology( int result, uint decNum)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;

        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                m_decNum = decNum;
                // A non-null target means a single decomposition. A bag entry is cleared at its UI
                // position bagIndex. An equip entry is cleared, the equip count is recounted, and
                // its stats are removed before pets and the slot counter refresh.
                if (m_curAstrologyData != null)
                {
                    int idx = m_curAstrologyData.Index;
                    int bagIdx = m_curAstrologyData.bagIndex;
                    if (m_curAstrologyData.mRegion == AstrologyData.Region.Bag)
                    {
                        m_bagList[idx] = null;
                        m_bagDataList[idx] = 0;
                        GUIGlobalEvent.Instance().SetStarToAstrologyZone(bagIdx, m_curAstrologyData.mRegion, null, true);
                    }
                    else
                    {
                        m_equipList[idx] = null;
                        m_equipDataList[idx] = 0;
                        m_equipNum = getEquipedNum();
                        addToProperty(m_curAstrologyData.cfg.attributeType1, m_curAstrologyData.cfg.attributeValue1, false);
                        addToProperty(m_curAstrologyData.cfg.attributeType2, m_curAstrologyData.cfg.attributeValue2, false);
                        PetManager.Instance().updatePetProperty();
                        GUIGlobalEvent.Instance().RefreshAstrologyChirp((int)m_equipNum, (int)m_equipLimit);
                        GUIGlobalEvent.Instance().SetStarToAstrologyZone(idx, m_curAstrologyData.mRegion, null, true);
                    }
                    m_curAstrologyData = null;
                }
                else // 批量分解
                {
                    AstrologyData data = null;
                    // A batch clears every bag entry below purple quality, the same filter the
                    // request used.
                    for (int i = 0; i < ASTROLOGY_BAG_NUM; ++i)
                    {
                        data = m_bagList[i];
                        if (data != null && data.cfg.quality < QUALITY_PURPLE)
                        {
                            m_bagList[i] = null;
                            m_bagDataList[i] = 0;
                            GUIGlobalEvent.Instance().SetStarToAstrologyZone(data.bagIndex, data.mRegion, null, true);
                        }
                    }
                }
                GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);
                GUIGlobalEvent.Instance().BackAstrologyNextData(null, null);

                GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);

                GUISFXHelper.PlaySFX(E_SfxType.xingzuo_fenjie);
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                Helper.ShowOpFeedback(result);
                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }
    }


    /// <summary>
    /// 根据服务端结果交换背包与装备栏中的星座，并刷新属性、音效与界面
    /// </summary>
    /// <param name="result"></param>
    /// <param name="from_Astrology"></param>
    /// <param name="from_Grid"></param>
    /// <param name="to_Astrology"></param>
    /// <param name="to_Grid"></param>
	private void HandleOnEquipMyAstrology( int result, uint from_Astrology, uint from_Grid, uint to_Astrology, uint to_Grid)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                //1.更新当前数据结构
                m_bagList[from_Grid] = m_equipEquipData;
                if (m_equipEquipData != null)
                {
                    m_equipEquipData.Index = (int)(from_Grid);
                    m_equipEquipData.mRegion = AstrologyData.Region.Bag;
                    m_bagDataList[from_Grid] = m_equipEquipData.cfg.id;
                }
                else
                {
                    m_bagDataList[from_Grid] = 0;
                }
                GUIGlobalEvent.Instance().SetStarToAstrologyZone(bagIndexCache, AstrologyData.Region.Bag, m_equipEquipData, false);                

                m_equipList[to_Grid] = m_equipBagData;
                if (m_equipBagData != null)
                {
                    m_equipBagData.Index = (int)(to_Grid);
                    m_equipBagData.mRegion = AstrologyData.Region.Equip;
                    m_equipDataList[to_Grid] = m_equipBagData.cfg.id;
                }
                else
                {
                    m_equipDataList[to_Grid] = 0;
                }
                m_equipNum = getEquipedNum();

                // The leaving entry's stats are removed before the entering entry's stats are
                // added; the equip sound plays only when something was equipped.
                if (m_equipEquipData != null)
                {
                    addToProperty(m_equipEquipData.cfg.attributeType1, m_equipEquipData.cfg.attributeValue1, false);

                    addToProperty(m_equipEquipData.cfg.attributeType2, m_equipEquipData.cfg.attributeValue2, false);
                }

                if (m_equipBagData != null)
                {
                    addToProperty(m_equipBagData.cfg.attributeType1, m_equipBagData.cfg.attributeValue1, true);

                    addToProperty(m_equipBagData.cfg.attributeType2, m_equipBagData.cfg.attributeValue2, true);

                    GUISFXHelper.PlaySFX(E_SfxType.xingzuo_zhuangbei);
                }

                PetManager.Instance().updatePetProperty();

                //2.更新界面数据
                GUIGlobalEvent.Instance().SetStarToAstrologyZone((int)to_Grid, AstrologyData.Region.Equip, m_equipBagData, false);
                GUIGlobalEvent.Instance().RefreshAstrologyChirp((int)m_equipNum, (int)m_equipLimit);
                
                GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);
                NotificationManager.Instance().RefreshAstrolgyRedTip();
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                //恢复原有拖拽状态
                GUIGlobalEvent.Instance().SetStarToAstrologyZone((int)from_Grid, AstrologyData.Region.Bag, m_equipBagData, false);
                GUIGlobalEvent.Instance().SetStarToAstrologyZone((int)to_Grid, AstrologyData.Region.Equip, m_equipEquipData, false);
                Helper.ShowOpFeedback(result);
                requestInitData();
                break;
            default:
                requestInitData();
                Helper.ShowOpFeedback(result);
                break;
        }
    }

    private uint getCacheNum()
    {
        // Counts occupied cache slots; m_cacheList must already exist.
        uint num = 0;
        AstrologyData data = null;
        for (int i = 0; i < ASTROLOGY_TEMP_NUM; i++)
        {
            data = m_cacheList[i];
            if (data != null)
            {
                num++;
            }
        }

        return num;
    }

    private uint getEquipedNum()
    {
        // Occupied equip slots, used to recompute m_equipNum after a slot changes.
        uint num = 0;
        AstrologyData data = null;

        for (int i = 0; i < ASTROLOGY_EQUIP_NUM; i++)
        {
            data = m_equipList[i];
            if (data != null)
            {
                num++;
            }
        }

        return num;
    }

    private uint getBagNum()
    {
        // No bag yet counts as 0.
        if (m_bagList == null)
        {
            return 0;
        }
        uint num = 0;
        AstrologyData data = null;
        for (int i = 0; i < ASTROLOGY_BAG_NUM; i++)
        {
            data = m_bagList[i];
            if (data != null)
            {
                num++;
            }
        }
        return num;
    }

	private void HandleOnGetAstrologyCurFloor(int result, uint astrologyID, int gridNumInCache, uint curFloor)
    {
        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                if (m_cacheDataList == null)
                {
                    Logger.LogError("HandleOnGetAstrologyCurFloor m_cacheDataList is Null");
                    return;
                }

                // The server chooses the cache grid, and taking the star resets the floor to 0, so
                // the tower info is redrawn with floor 0's config.
                m_cacheDataList[gridNumInCache] = astrologyID;
                m_curFloor = 0;

                AstrologyData data = genUIItem(astrologyID, gridNumInCache, AstrologyData.Region.Cache);
                m_cacheList[gridNumInCache] = data;

                GUIGlobalEvent.Instance().SetStarToAstrologyZone(gridNumInCache, AstrologyData.Region.Cache, data, true);

                AstrologyFloorConfig afc = AstrologyConfigManager.Instance().GetAstrologyFloorConfigFromCSV((uint)0);
                if (afc == null)
                {
                    Logger.Log("HandleOnGetAstrologyCurFloor afc is Null");
                    return;
                }

                GUIGlobalEvent.Instance().RefreshAstrologyTowerInfo(0, m_qualityList, afc.qualityProb, (int)afc.needGold, (int)afc.goFloorProb,false);
                GUISFXHelper.PlaySFX(E_SfxType.huoqu);
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                Helper.ShowOpFeedback(result);
                // On failure all data is requested again.
                requestInitData();
                break;
            default:
                Helper.ShowOpFeedback(result);
                requestInitData();
                break;
        }

    }


    private void HandleOnAddAstrologyFloor(int result, uint curGetAstrology, uint fromFloor, uint toFloor, uint curDecNum)
    {
        m_beginAstrology = false;

        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                // Sounds play only for manual attempts: a toFloor below fromFloor plays the
                // failure sound, and anything else plays the success sound.
                if (!m_isAutoAstrology)
                {
                    if (toFloor < fromFloor)
                    {
                        GUISFXHelper.PlaySFX(E_SfxType.zhanxing_shibai);
                    }
                    else
                    {
                        GUISFXHelper.PlaySFX(E_SfxType.zhanxin_chenggong);
                    }
                }
                m_curAstrology = curGetAstrology;
                m_curFloor = toFloor;

                // Reaching the target cancels auto before the chain check below, so the chain
                // stops on that floor.
                if ((int)m_curFloor == m_autoTargetLayer)
                {
                    HandleOnCancelAstrology();
                }

                m_decNum = curDecNum;

                AstrologyFloorConfig afc = AstrologyConfigManager.Instance().GetAstrologyFloorConfigFromCSV(m_curFloor);

                GUIGlobalEvent.Instance().RefreshAstrologyBagCount((int)getBagNum(), (int)m_decNum, false);
                GUIGlobalEvent.Instance().RefreshAstrologyTowerInfo((int)m_curFloor, m_qualityList, afc.qualityProb, (int)afc.needGold, (int)afc.goFloorProb, true);

                if (m_isAutoAstrology)
                {
                    HandleOnBeginAstrology(0, m_isVipAuto);
                }
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                Helper.ShowOpFeedback(result);
                GUISFXHelper.PlaySFX(E_SfxType.zhanxing_shibai);            
                // Any failure ends the auto chain.
                HandleOnCancelAstrology();
                break;
            default:
                Helper.ShowOpFeedback(result);
                GUISFXHelper.PlaySFX(E_SfxType.zhanxing_shibai);
                HandleOnCancelAstrology();
                break;
        }

    }

    private void HandleOnEnterMyGuardAstrology(int result, uint alreadyEquipAstrologyGridNum, uint decNum, uint equipAstrologyLimitGridNum)
    {

        AstrologyReturnCode retCode = (AstrologyReturnCode)result;
        switch (retCode)
        {
            case AstrologyReturnCode.Astrology_TYPE_SUCCESS:
                // The server's limit is stored as both current and bought, so checkEquipLimit
                // later keeps whichever of this and the level-based count is higher.
                m_equipNum = alreadyEquipAstrologyGridNum;
                m_equipLimit = equipAstrologyLimitGridNum;
                m_boughtEquipLimit = equipAstrologyLimitGridNum;
                m_decNum = decNum;
                break;
            case AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR:
                Helper.ShowOpFeedback(result);
                break;
        }
    }
    #endregion
    #endregion

    #region 属性显示

    private void addToProperty(E_PROPERTY prop, float val, bool addOrRemove)
    {
        PlayerProperty pp = MyPlayerInfo.Instance().Property;
        // The astrology totals are read and the tuned and scaled amounts of val are computed; the
        // totals are then written back with those amounts added or subtracted. Removal cancels an
        // earlier addition only when the same val is passed. For example, an attribute of 100 with
        // an addition of 15 becomes 115, and removing it returns 100.
        float attribute = pp.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, prop);
        float attributeScale = pp.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_ASTROLOGY, prop);
        float propAddition = PropertyForShow.tuneProperty(val, E_PropertyScaleType.ASTROLOGY, (uint)prop, 0, 0);
        float propAdditionScale = PropertyForShow.scaleProperty(val, E_PropertyScaleType.ASTROLOGY, (uint)prop, 0, 0);
        if (addOrRemove)
        {
            pp.setProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, prop, attribute + propAddition, true);
            pp.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_ASTROLOGY, prop, attributeScale + propAdditionScale);
        }
        else
        {
            pp.setProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, prop, attribute - propAddition, true);
            pp.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_ASTROLOGY, prop, attributeScale - propAdditionScale);
        }
    }

    #endregion
}
