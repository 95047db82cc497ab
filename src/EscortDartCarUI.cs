/*
 * Drives the escort screen, where the player runs their own escort cart, plunders other players'
 * carts and previews crate rewards. InitMenuProc subscribes handlers to GUIGlobalEvent and asks
 * the server for the player's escort info, and DestroyMenuProc removes the same seven handlers.
 * Server results come back through those handlers and fill two flows. In the first, the escort
 * button either opens the select panel or requests a task, whose result opens it. In the second,
 * clicking a cart in the plunder list requests its details, the result builds the loot panel, and
 * its start button requests the plunder. Panels are shown by moving them to the origin and hidden
 * by moving them to x 2000.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EscortDartCarUI : UILogicBase<EscortDartCarUI>
{
    private uint[] m_SelectEscorts = new uint[3];
    /// <summary>
    /// Id of the player's selected escort task, where 0 means none. It is set by the self-info and
    /// select results and reset on cancel and on destroy; several handlers check it before acting.
    /// </summary>
    private uint CurrentEscortId = 0;
    /// <summary>
    /// Pool of plunder-list cart entries, reused by index across list refreshes instead of being
    /// recreated.
    /// </summary>
    List<GameObject> plunderEscortinfo = new List<GameObject> ();
    /// <summary>
    /// Cart chosen for plunder in PlaunderEscortOnClick; the detail result, the loot panel and
    /// StartLootEscort all read it.
    /// </summary>
    private DartCarInfo m_CurrentLootTage;
    public EscortAccessor m_accessor;

    /// <summary>
    /// Reward icons in the loot panel, destroyed and rebuilt each time that panel is shown.
    /// </summary>
    List<GameObject> lootRewardllist = new List<GameObject>();
    /// <summary>
    /// Item icons in the crate reward tip, rebuilt on each show.
    /// </summary>
    List<GameObject> tipsitemlist = new List<GameObject>(); 

    /// <summary>
    /// Maps each of the three quality slots in the select panel to the escort id whose rewards it
    /// displays.
    /// </summary>
    Dictionary<GameObject, uint> itemEscortidMap = new Dictionary<GameObject, uint>();

    /// <summary>
    /// Whether the player holds enough of the required item to start the selected escort; set in
    /// openEscorTotalPanel and checked by the start button.
    /// </summary>
    bool isCanEscort = false;
    /// <summary>
    /// Passed to every plunder-list entry as the full duration alongside each cart's own duration
    /// time.
    /// </summary>
    private const float EscortDurtime = 180;

    /// <summary>
    /// Remaining counts come from the self-info result; the crystal count gates the crystal task
    /// button.
    /// </summary>
    int _CurrentEscortCount = 0;
    int _AllEscortCount = 0;

    int _CurrentCrystalCount = 0;
    int _AllCrystalCount = 0;

    int _CurrentPlunderCount = 0;
    int _AllPlunderCount = 0;

    /// <summary>
    /// Actor config of the model on display, kept so destroyShowModel can unload the matching
    /// cached prefab.
    /// </summary>
    ActorConfig mCurObjCfg;
    GameObject m_showGo;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuEscortUI; }
    }

    protected override void InitMenuProc()
    {
        // The accessor must be fetched before any of the wiring below, which all goes through it.
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<EscortAccessor>();
        }

        GUIHelper.ShowActive(m_accessor.m_boxRewardTip.transform, false);


        GUIHelper.RegisterHelpButton(m_accessor.m_helpenood.transform, HelpUI.HelpMenuType.Escort, 10, -5);

        UIEventListener.Get(m_accessor.m_Escortbtn).onClick = openEscorTotalPanel;
        UIEventListener.Get(m_accessor.m_ChangeListbtn).onClick = OnChangePlunderList;  
        UIEventListener.Get(m_accessor.m_exitEscortUIbtn).onClick = ExitOnClick;  

        // Each handler added here has a matching removal in DestroyMenuProc, so the singleton
        // event source holds no handler after the menu is gone.
        GUIGlobalEvent.Instance().OnshowBoxRewardTip += showBoxRewardTip;
        GUIGlobalEvent.Instance().OnGetSelfEscortInfoRst += setSelfEscortInfoRst;
        GUIGlobalEvent.Instance().OnGetCanBePlunderListRst += setCanBePlunderList;
        GUIGlobalEvent.Instance().OnSelectEscortRst+=setEscorTaskRst;
        GUIGlobalEvent.Instance().OnGetPlunderEscortInfoRst += GetPlunderEscortInfoRst;
        GUIGlobalEvent.Instance().OnCancelSelectEscortRst += CancelEscortaskrst;
        GUIGlobalEvent.Instance().OnReconnnectedCallback += ResetAfterReConnect;

        // The first self-info result fills the counters and the task-progress ruler; the character
        // level used for loot rewards is reset to use the player's own level.
        GUIGlobalEventHandler.Instance().RequestSelfEscortInfo();
        GameInfo.Instance().m_CurrentEscortRolelevel = 0;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnGetSelfEscortInfoRst -= setSelfEscortInfoRst;
        GUIGlobalEvent.Instance().OnGetCanBePlunderListRst -= setCanBePlunderList;
        GUIGlobalEvent.Instance().OnSelectEscortRst -= setEscorTaskRst;
        GUIGlobalEvent.Instance().OnGetPlunderEscortInfoRst -= GetPlunderEscortInfoRst;
        GUIGlobalEvent.Instance().OnCancelSelectEscortRst -= CancelEscortaskrst;
        GUIGlobalEvent.Instance().OnshowBoxRewardTip -= showBoxRewardTip;
        GUIGlobalEvent.Instance().OnReconnnectedCallback -= ResetAfterReConnect;
        CurrentEscortId = 0;
        plunderEscortinfo.Clear();
        // Tears down the preview camera and the cart model so they do not outlive the menu.
        UIModleCameraController.DestroyAllUIModleCamera();
        if (m_showGo != null)
        {
            destroyShowModel(m_showGo);
        }
    }


    void ResetAfterReConnect()
    {
        // After a reconnect, only the self info is requested again, which refreshes the counters
        // and progress.
        GUIGlobalEventHandler.Instance().RequestSelfEscortInfo();
    }

    void setSelfEscortInfoRst(uint curescortId, int currentprogress,int currentescortcount,int allescortcount,int currentcrystalcount,
        int allcrystalcount, int currentplundercount, int allplundercount, bool progressreward,uint progressRewardId)
    {
        // Stores the remaining counts for later checks. The totals are used only for the
        // "current/total" labels; for example, 2 and 5 display as "2/5".
        CurrentEscortId = curescortId;
        _CurrentEscortCount = currentescortcount;
        _CurrentCrystalCount = currentcrystalcount;
        _CurrentPlunderCount = currentplundercount;

        if(m_accessor.m_Escortruler!=null)
            m_accessor.m_Escortruler.setCurEscortLevel(currentprogress, progressreward, progressRewardId);
        m_accessor.m_EscorTimesLabel.text = string.Format("{0}/{1}", currentescortcount, allescortcount);
        m_accessor.m_plundercountLabel.text = string.Format("{0}/{1}", currentplundercount, allplundercount);
        m_accessor.m_crystalescortTimesLabel.text = string.Format(GUIHelper.ParseStringTable(1050416), currentcrystalcount, allcrystalcount);
 
        // With no escorts left, the escort button is disabled and its count turns red.
        if (currentescortcount <= 0)
        {
            GUIHelper.SetButtonActive(false,m_accessor.m_Escortbtn.GetComponent<UIButton>()); 
            m_accessor.m_EscorTimesLabel.color = Color.red;

        }


    }

    void setCanBePlunderList(Dictionary<UInt64, CanBePlunderEscort> canBePlunderList)
    {
        // i indexes the pool. All entries are hidden first, so entries left over from a longer
        // earlier list stay hidden.
        int i = 0;
        foreach (GameObject go in plunderEscortinfo) {
            go.SetActive(false);
        }
        foreach (CanBePlunderEscort plunder in canBePlunderList.Values) 
        {
           
            EscortConfig escortcfg = CratedropsForEscortcfgManager.Instance().getEscortcfg(plunder.roleEscortId);
            if (escortcfg == null) {
                // A cart with no escort config ends the whole refresh, leaving the remaining carts
                // hidden and the grid not repositioned.
                return;
            }
            GameObject clone;
            // Reuses pooled entries and creates one only when the list outgrows the pool. For
            // example, a pool of 3 and 5 carts reuses 3 and adds 2.
            if (i >= plunderEscortinfo.Count) {
                clone = NGUITools.AddChild(m_accessor.m_carsNode, m_accessor.m_DartCargo);

                plunderEscortinfo.Add(clone);
            } else {
                clone = plunderEscortinfo[i];
            
            }
            clone.SetActive(true);

            DartCarInfo info = clone.GetComponent<DartCarInfo>();
            if (info != null)
            {
            
                info.indexStr=plunder.roleName;
                info.setCarinfo(escortcfg.EscortID,escortcfg.taskType,plunder.roleEscortDurationTime,EscortDurtime,plunder.roleId,
                    plunder.roleName,plunder.roleUnionName,escortcfg.CarriageHP,escortcfg.CarriageHP,plunder.roleEscortState,
                    plunder.roleLevel,plunder.roleFightingCapable,plunder.roleVipLev);
                // Every entry's click goes to PlaunderEscortOnClick, which reads the cart data
                // stored on the entry above.
                UIEventListener.Get(info.m_eventclickGo).onClick = PlaunderEscortOnClick;
            }
            i++;

        }
    
        // Asks the grid to lay out the newly shown entries again.
        m_accessor.m_carsNode.GetComponent<UIGrid> ().repositionNow = true;
    
    }

    string setstringqua(int qua)
    {
        string rst = string.Empty;
        // Turns quality 1, 2 or 3 into its localized name wrapped in an NGUI colour tag,
        // "[rrggbb]text[-]"; any other value gives an empty string.
        switch (qua) {
            case 1:
                rst = GUIHelper.ParseStringTable(1050417);
            rst = string.Format("[11ff11]{0}[-]", rst);
                break;
            case 2:
                rst = GUIHelper.ParseStringTable(1050418);
                rst = string.Format("[0098f9]{0}[-]", rst);
                break;
            case 3:
                rst = GUIHelper.ParseStringTable(1050419);
                rst = string.Format("[916bff]{0}[-]", rst);
                break;
            default:
                break;
    
        
        }
        return rst;
        
    }

    void _AddAwardItem(List<UIItem> items, UIItem item)
    {
        if (item != null)
        {
            items.Add(item);
        }
    }

    /// <summary>
    /// Wraps an item id and count in a message struct so the bag manager can build a displayable
    /// item. The id is cast to ushort, so only its low 16 bits are kept.
    /// </summary>
    UIItem _GenUIItem(UInt32 iItemID, UInt32 iNum)
    {
        ItemInMsg_CSharp iimc = new ItemInMsg_CSharp();

        iimc.itemType = (ushort)iItemID;
        iimc.itemDurableOrNum = iNum;

        return BagManager.Instance().genUIItem(iimc, 0, 0, BagType.EquipBlob);
    }


    void deletLootRewardlist()
    {
        // Destroys every loot reward icon and empties the list, so a repeated show does not stack
        // old icons.
        for (int i = 0; i < lootRewardllist.Count;i++ )
        {
            NGUITools.Destroy(lootRewardllist[i]);
        }
        lootRewardllist.Clear();
    }

    // 显示宝箱奖励
    void showBoxRewardTip(bool show,int EboxIndex,Vector3 posX)
    {
        // Show or hide the tip; it is rebuilt only when shown.
        GUIHelper.ShowActive(m_accessor.m_boxRewardTip.transform, show);

        if (show)
        {
            m_accessor.m_boxRewardTip.transform.localPosition=posX;
            // EboxIndex selects the crate config; with no config the tip appears with its old
            // contents.
            CratedropsForEscortcfg cratecfg = CratedropsForEscortcfgManager.Instance().getCSVConfigfrom(EboxIndex);
            if (cratecfg != null)
            {
                for (int j = 0; j < tipsitemlist.Count;j++ )
                {
                    NGUITools.Destroy(tipsitemlist[j]);
                }
                tipsitemlist.Clear();

                List<UIItem> awardItms = new List<UIItem>();
                // Exp and coin grow with the player's level above the crate's minimum. For
                // example, a base of 100, a level 10 above the minimum and a factor of 5 give 100
                // + 10 * 5 = 150.
                if (cratecfg.RewardExpNum+(MyPlayerInfo.Instance().Level-cratecfg.level_min)*cratecfg.levelExpPar>0)
                {
                    _AddAwardItem(awardItms, _GenUIItem(65530, (cratecfg.RewardExpNum+(uint)(MyPlayerInfo.Instance().Level-cratecfg.level_min)*cratecfg.levelExpPar)));	        	
                }
                if (cratecfg.RewardCoinNum+(MyPlayerInfo.Instance().Level-cratecfg.level_min)*cratecfg.levelCoinPar > 0)
                {
                    _AddAwardItem(awardItms, _GenUIItem(65535, (cratecfg.RewardCoinNum+(uint)(MyPlayerInfo.Instance().Level-cratecfg.level_min)*cratecfg.levelCoinPar)));	        	
                }

                // Extra item slots with an id of 0 are left out.
                if (cratecfg.RewardItemID_0 > 0)
                {
                    _AddAwardItem(awardItms, _GenUIItem(cratecfg.RewardItemID_0, cratecfg.RewardItemNum_0));
                }
                if (cratecfg.RewardItemID_1 > 0)
                {
                    _AddAwardItem(awardItms, _GenUIItem(cratecfg.RewardItemID_1, cratecfg.RewardItemNum_1));
                }


                for (int i = 0; i < awardItms.Count; i++)
	            {
                    // Items whose count is zero or less get no icon.
                    if(awardItms[i].Count <= 0)
		            {
			            continue;
		            }
                    
                    GameObject clone = NGUITools.AddChild(m_accessor.m_RewardTipitemnode, m_accessor.m_TipItem);
                    clone.SetActive(true);
                    UIVisitor vis = clone.GetComponent<UIVisitor>();
                    if (vis != null)
                    {
                        ItemConfig itemcfg = awardItms[i].Cfg;
                        GUIHelper.FormatEquipView(vis.sprites[0], itemcfg,vis.sprites[1],true);
                        vis.labels[0].text = awardItms[i].Count.ToString();
                        vis.labels[1].text = itemcfg.name;
                    
                    }

                    tipsitemlist.Add(clone);
	            }

                m_accessor.m_RewardTipitemnode.GetComponent<UIGrid>().repositionNow = true;
                // -----  自适应大小
                m_accessor.m_boxRewardTip.GetComponent<UIVisitor>().sprites[0].width = 50+ (tipsitemlist.Count) * 100;
            }
        }
        
    }

    void escortitemOnPress(GameObject go, bool press)
    {
        if (itemEscortidMap.ContainsKey(go) && press)
        {  
            Vector3 carnodepos;
            if (MenuPlatform.Ins.IsInXScreenLeftSide(go.transform))
            {
                carnodepos = go.transform.localPosition + new Vector3(200, 0, 0);
            }
            else
            {
                carnodepos = go.transform.localPosition - new Vector3(200, 0, 0);
            }


        }
    }

    /// <summary>
    /// Builds the reward text for one escort id into the given label: quality name, listed items,
    /// then level-scaled exp and coin, one per line.
    /// </summary>
    void showEscortReward(uint escortid,UILabel label)
    {
        //跑商品质奖励奖励
        EscortConfig ecscfg = CratedropsForEscortcfgManager.Instance().getEscortcfg(escortid);
        string tipstr = string.Empty;
        
        // Every locale except Thailand gets a fixed run of leading spaces before the quality name.
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Thailand)
        {
            tipstr = setstringqua(ecscfg.taskType);
        }
        else
        {
            tipstr = "        " + setstringqua(ecscfg.taskType);
        }

        // Quality 3 tasks list no item rewards; only exp and coin are shown for them.
        if (ecscfg.taskType != 3)
        {
            if (ecscfg.RewardItemID_1 > 0)
            {
                ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(ecscfg.RewardItemID_1);
                tipstr += string.Format("\n{0}[ffc766]{1}[ffecb4]*{2}", string.Empty, cfg.name, ecscfg.RewardItemNum_1);
            }

            if (ecscfg.RewardItemID_2 > 0)
            {
                ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(ecscfg.RewardItemID_2);
                tipstr += string.Format("\n{0}[ffc766]{1}[ffecb4]*{2}", string.Empty, cfg.name, ecscfg.RewardItemNum_2);
            }
        }

        uint _Exp = ecscfg.RewardExp;
        // Level scaling applies only when the player is at or above Level_min, which keeps the
        // unsigned subtraction from going below zero. For example, RewardExp 200, Level_min 20,
        // level 25 and RewardExpPar 10 give 250.
        if (MyPlayerInfo.Instance().Level >= ecscfg.Level_min)
        {
            _Exp = ecscfg.RewardExp + ((uint)MyPlayerInfo.Instance().Level - ecscfg.Level_min) * ecscfg.RewardExpPar;
        }
        if (_Exp > 0)
        {
            // The exp amount is shown under the name of item config 65530, and the coin amount
            // under that of 65535.
            ItemConfig expcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(65530);
            tipstr += string.Format("\n{0}[ffc766]{1}[ffecb4]*{2}", string.Empty, expcfg.name, _Exp.ToString());
        }
        uint _coin = ecscfg.RewardCoin;
        if (MyPlayerInfo.Instance().Level >= ecscfg.Level_min)
        {
            _coin = ecscfg.RewardCoin + ((uint)MyPlayerInfo.Instance().Level - ecscfg.Level_min) * ecscfg.RewardCoinPar;
        }
        if (_coin > 0)
        {
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(65535);
            tipstr += string.Format("\n{0}[ffc766]{1}[ffecb4]*{2}", string.Empty, cfg.name, _coin.ToString());
        }

        label.text = tipstr;
    }

    //展示劫押界面
    void showLootUIpanl()
    {
        // Fills the loot panel for m_CurrentLootTage and shows it. The plunder rewards are half
        // the escort's coin and item rewards.
        deletLootRewardlist();
        m_accessor.m_LootInfo.labels[0].text = m_CurrentLootTage.m_GuardianName;
        m_accessor.m_LootInfo.labels[1].text = m_CurrentLootTage.m_GuardianUnion;
        m_accessor.m_LootInfo.labels[2].text = m_CurrentLootTage.m_GuardianFighting.ToString();
        m_accessor.m_LootInfo.labels[3].text = setstringqua(m_CurrentLootTage.m_Carquality);
        // Current life as a percentage of full life, cast to a whole number.
        int hps = (int)(m_CurrentLootTage.m_currlife / m_CurrentLootTage.m_fulllife * 100);
        m_accessor.m_LootInfo.labels[4].text = string.Format("{0}%", hps);
        string truetime = StringTable.GetString(EStrCategory.OperationFeedback, 1041100);
        m_accessor.m_LootInfo.labels[5].text = truetime;

        EscortConfig escortcfg = CratedropsForEscortcfgManager.Instance().getEscortcfg(m_CurrentLootTage.m_EscortID);

        // The level offset starts from the player's own level. It is replaced by the guardian
        // level that PlaunderEscortOnClick stored in GameInfo, when that level is above 0.
        uint rolelv = 0;
        if (MyPlayerInfo.Instance().Level >= escortcfg.Level_min)
        {
            rolelv = (uint)MyPlayerInfo.Instance().Level-escortcfg.Level_min;
        }
        if (GameInfo.Instance().m_CurrentEscortRolelevel > 0)
        {
            rolelv = (uint)GameInfo.Instance().m_CurrentEscortRolelevel - escortcfg.Level_min;
        }
        // Half of the level-scaled coin reward. For example, RewardCoin 1000, an offset of 10 and
        // RewardCoinPar 20 give (1000 + 200) / 2 = 600.
        uint MBcoin = (escortcfg.RewardCoin+rolelv*escortcfg.RewardCoinPar)/2;

        // MBcoin is unsigned, so the coin icon is added on every call, even when the amount is 0.
        if (MBcoin >= 0)
        {
            GameObject clone = NGUITools.AddChild(m_accessor.m_showLootItemNode, m_accessor.m_lootgetItemgo);
            clone.SetActive(true);
            ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(65535);
            UIVisitor lootvis = clone.GetComponent<UIVisitor>();
            GUIHelper.FormatEquipView(lootvis.sprites[0], itemcfg,lootvis.sprites[1],true);
            lootvis.labels[0].text = MBcoin.ToString();
            lootvis.labels[1].text = itemcfg.name;
            lootRewardllist.Add(clone);
        }
        if (escortcfg.RewardItemID_1 > 0)
        {
            GameObject clone = NGUITools.AddChild(m_accessor.m_showLootItemNode, m_accessor.m_lootgetItemgo);
            clone.SetActive(true);
            ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(escortcfg.RewardItemID_1);
            UIVisitor lootvis = clone.GetComponent<UIVisitor>();
            GUIHelper.FormatEquipView(lootvis.sprites[0], itemcfg,lootvis.sprites[1],true);
            lootvis.labels[0].text = (escortcfg.RewardItemNum_1/2).ToString();
            lootvis.labels[1].text = itemcfg.name;
            lootRewardllist.Add(clone);
        }

        if (escortcfg.RewardItemID_2 > 0)
        {
            GameObject clone = NGUITools.AddChild(m_accessor.m_showLootItemNode, m_accessor.m_lootgetItemgo);
            clone.SetActive(true);
            ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(escortcfg.RewardItemID_2);
            UIVisitor lootvis = clone.GetComponent<UIVisitor>();
            GUIHelper.FormatEquipView(lootvis.sprites[0], itemcfg,lootvis.sprites[1],true);
            lootvis.labels[0].text = (escortcfg.RewardItemNum_2/2).ToString();
            lootvis.labels[1].text = itemcfg.name;
            lootRewardllist.Add(clone);
        }

        // Centres two icons at ±60 or three at -120, 0 and 120. A single icon keeps the position
        // AddChild gave it.
        if (lootRewardllist.Count == 2)
        {
            lootRewardllist[0].transform.localPosition = new Vector3(-60, 0, 0);
            lootRewardllist[1].transform.localPosition = new Vector3(60, 0, 0);
        }
        else if (lootRewardllist.Count == 3)
        {
            lootRewardllist[0].transform.localPosition = new Vector3(-120, 0, 0);
            lootRewardllist[1].transform.localPosition = new Vector3(0, 0, 0);
            lootRewardllist[2].transform.localPosition = new Vector3(120, 0, 0);
        }

        // The start button is rebound each time the panel opens, so it acts on the currently
        // chosen cart.
        UIEventListener.Get(m_accessor.m_StartLootBtn).onClick = StartLootEscort;
        
        


        m_accessor.m_LootPanel.transform.localPosition = Vector3.zero;
    }

    void PlaunderEscortOnClick(GameObject go)
    {
        deletLootRewardlist();
        // The click arrives on a child object, so the cart data is looked up from two levels up.
        DartCarInfo info = go.transform.parent.parent.GetComponentInParent<DartCarInfo>();

        // A cart in state 3 cannot be plundered; a hint box is shown instead and the selection is
        // left unchanged.
        if (info.m_DartCarState == 3)
        {
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(GUIHelper.ParseStringTable(1050421), GUIHelper.ParseStringTable(1050083),
                ()=>{
                    return;
                }, string.Empty, null);
            return;
        }
        
		m_CurrentLootTage = info;
        // The guardian's level replaces the player's level in the loot reward calculation until
        // CloseLootButtonOnClick resets it.
        GameInfo.Instance().m_CurrentEscortRolelevel = m_CurrentLootTage.m_GuardianLevel;
		// Its result arrives in GetPlunderEscortInfoRst, which builds the loot panel.
		GUIGlobalEventHandler.Instance().RequestsetPlunderEscortInfo(m_CurrentLootTage.m_GuardianRoleID, m_CurrentLootTage.m_GuardianName);
    }

    /// <summary>
    /// Maps quality 1, 2 or 3 to the monster id of the cart model shown for it; any other value
    /// gives 0, meaning no model.
    /// </summary>
    uint getDartCarID(int tasktype)
    {
        switch (tasktype)
        { 
            case 1:
                return 38110;
            case 2:
                return 38111;
            case 3:
                return 38112;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Fills and shows the select panel for CurrentEscortId. Without a selected escort, only the
    /// panel itself is moved into view.
    /// </summary>
    void openEscorTotalPanel()
    {
        m_accessor.m_HaveEscortRoot.SetActive(CurrentEscortId != 0);

        if (CurrentEscortId > 0)
        {
            UIEventListener.Get(m_accessor.m_Cancelbtn).onClick = CanceltaskBtnClick;
            UIEventListener.Get(m_accessor.m_startEscortUIbtn).onClick = startEscortaskBtnClick;
            UIEventListener.Get(m_accessor.m_startCrystalEscortbtn).onClick = getCrystalTaskBtnClick;
            EscortConfig cfg = CratedropsForEscortcfgManager.Instance().getEscortcfg(CurrentEscortId);



            // Shows the crystal cost from the world parameter, the same value the crystal button
            // checks against.
            m_accessor.m_CrystalNeedNumLabel.text = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ESCORT_CRYSTAL_TOTAL_NOOD).parValue.ToString(); ;
            uint dartcarid = getDartCarID(cfg.taskType);
            if (dartcarid > 0)
            {
                show3dModle((int)dartcarid);
            }
            else
            {
                Logger.LogError("无法找到物资对应车子模型 EscortID:"+CurrentEscortId.ToString());
            }


            // Each of the three slots shows the real task when its quality matches the current
            // one; otherwise it shows a random config of that quality.
            if(cfg.taskType==1)
            {
                itemEscortidMap[m_accessor.m_escortitem1] = CurrentEscortId;
            }
            else
            {
                itemEscortidMap[m_accessor.m_escortitem1] = CratedropsForEscortcfgManager.Instance().RandGetEscortConfig(1).EscortID;
            }
            showEscortReward(itemEscortidMap[m_accessor.m_escortitem1],m_accessor.m_escortitem1label);

            if(cfg.taskType==2)
            {
                itemEscortidMap[m_accessor.m_escortitem2] =CurrentEscortId;
            }
            else
            {
                itemEscortidMap[m_accessor.m_escortitem2] = CratedropsForEscortcfgManager.Instance().RandGetEscortConfig(2).EscortID;
            }
            showEscortReward(itemEscortidMap[m_accessor.m_escortitem2],m_accessor.m_escortitem2label);

            if(cfg.taskType==3)
            {
                itemEscortidMap[m_accessor.m_escortitem3] = CurrentEscortId;
            }
            else
            {
                itemEscortidMap[m_accessor.m_escortitem3] = CratedropsForEscortcfgManager.Instance().RandGetEscortConfig(3).EscortID;
                
            }
            showEscortReward(itemEscortidMap[m_accessor.m_escortitem3],m_accessor.m_escortitem3label);

            if (cfg != null)
            {
                setCarque(cfg.taskType);
                // The escort may start unless a required item is configured and the player holds
                // too little; with no required item it stays true.
                isCanEscort = true;
                if (cfg.NeeditemId > 0)
                {
                    m_accessor.m_CurrentEscortTypeLabel.text = setstringqua(cfg.taskType);

                    ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(cfg.NeeditemId);
                    GUIHelper.FormatEquipView(m_accessor.m_NeedItemIconinfo.sprites[0], itemcfg, m_accessor.m_NeedItemIconinfo.sprites[1], true);
                    m_accessor.m_NeedItemIconinfo.labels[0].text = string.Format("[ffecb4]{0} ", itemcfg.name);

                    long haveitenum = getHaveItemNum(itemcfg);

                    // Resources show only the required amount; other items show "held/required".
                    // Red means short and green means enough.
                    if (itemcfg.type == (uint)E_ITEM_TYPE.RES)
                    {
                        if (cfg.NeeditemNuns > haveitenum)
                        {
                            isCanEscort = false;
                            m_accessor.m_NeedItemIconinfo.labels[1].text = string.Format("[ff0000]{0} ", cfg.NeeditemNuns);
                        }
                        else
                        {
                            isCanEscort = true;
                            m_accessor.m_NeedItemIconinfo.labels[1].text = string.Format("[43c93d]{0}", cfg.NeeditemNuns);
                            m_accessor.m_NeedItemIconinfo.labels[1].color = Color.green;
                        }
                    }
                    else
                    {
                        if (cfg.NeeditemNuns > haveitenum)
                        {
                            isCanEscort = false;
                            m_accessor.m_NeedItemIconinfo.labels[1].text = string.Format("[ff0000]{0}/{1}", haveitenum, cfg.NeeditemNuns);
                        }
                        else
                        {
                            isCanEscort = true;
                            m_accessor.m_NeedItemIconinfo.labels[1].text = string.Format("[43c93d]{0}/{1}", haveitenum, cfg.NeeditemNuns);
                            m_accessor.m_NeedItemIconinfo.labels[1].color = Color.green;
                        }
                    
                    }
                }
            }
        }

        m_accessor.m_SelectPanel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Resources are read by sub type from the player's resource totals, and other items are
    /// counted across the bag.
    /// </summary>
    long getHaveItemNum(ItemConfig itemcfg)
    {
        long num = 0;
        if (itemcfg.type == (uint)E_ITEM_TYPE.RES)
        {
            E_ITEM_RES_SUBTYPE restype = (E_ITEM_RES_SUBTYPE)itemcfg.sub_type;
            num = Helper.GetResNumber(restype);
        }
        else
        { 
            num = BagManager.Instance().getItemTotalNum(itemcfg.id);
        }
        return num;
    }

    /// <summary>
    /// Moves the highlight onto the slot of the given quality; other values leave it where it is.
    /// </summary>
    void setCarque(int que)
    {
        switch (que)
        {
            case 1:
                m_accessor.m_highlighttf.position = m_accessor.m_escortitem1.transform.position;
                break;
            case 2:
                m_accessor.m_highlighttf.position = m_accessor.m_escortitem2.transform.position;
                break;
            case 3:
                m_accessor.m_highlighttf.position = m_accessor.m_escortitem3.transform.position;
                break;
        }
    }

    void GetPlunderEscortInfoRst(GCGetPlunderEscortInfoRst data)
    {
        
        
        // Drops a detail result for any escort other than the chosen cart, such as the answer to
        // an earlier click.
        if (data.escortId != m_CurrentLootTage.m_EscortID)  
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("返回任务id与当前所选押运ID不符 msg.Escortid = {0}, CurrentEscortID = ()");
            }
            return;
        }
        //变更为剩余时间
        m_CurrentLootTage.m_currTime = data.escortDurationTime;
        // The cart is updated before the panel is built, because showLootUIpanl reads from it.
        m_CurrentLootTage.setState(data.escortState);
        showLootUIpanl();
    }

    void StartLootEscort(GameObject go)
    {
        // The plunder request is sent only for a cart in state 0; other states do nothing. The
        // false flag marks a plunder, while the own escort sends true with the player's id.
        if (m_CurrentLootTage.m_DartCarState == 0) 
        {
            GUIGlobalEventHandler.Instance().RequestStartEscortOrPlunder(false, m_CurrentLootTage.m_GuardianRoleID, m_CurrentLootTage.m_EscortID);
        }
    }
	
	void setEscorTaskRst(uint escortid)
	{
        // Called with the task chosen by the server after RequestSelectEscort, then opens the
        // panel for it.
        CurrentEscortId = escortid;
        openEscorTotalPanel();
	}

    void CancelEscortaskrst()
    {
        // After a cancel, the select panel and model are closed and the self info is requested
        // again, refreshing counts and progress.
        CurrentEscortId = 0;
        CloseSelectButtonOnClick(null);
        GUIGlobalEventHandler.Instance().RequestSelfEscortInfo();
    }

    void ExitOnClick(GameObject go)
    {
        GlobalEvent.Instance().OpenEscortDartCarUI(false);
    }

    /// <summary>
    /// Escort button handler: with a task already selected it opens the panel directly; otherwise
    /// it asks the server for one, and the result arrives in setEscorTaskRst.
    /// </summary>
    void openEscorTotalPanel(GameObject go)
    {
        if (CurrentEscortId > 0)
        {
            openEscorTotalPanel();
        }
        else
        {
            GUIGlobalEventHandler.Instance().RequestSelectEscort(false);
        }
    }

    void CloseSelectButtonOnClick(GameObject go)
    {
        m_accessor.m_SelectPanel.transform.localPosition = new Vector3(2000, 0, 0);
        UIModleCameraController.DestroyAllUIModleCamera();
        if (m_showGo != null)
        {
            destroyShowModel(m_showGo);
        }
    }

    void OnChangePlunderList(GameObject go)
    {
        GUIGlobalEventHandler.Instance().RequestStartEscortOrPlunder();
    }

    void CloseLootButtonOnClick(GameObject go)
    {
        GameInfo.Instance().m_CurrentEscortRolelevel = 0;
        m_accessor.m_LootPanel.transform.localPosition = new Vector3(2000, 0, 0);
    }


    //申请任务押运
    void GetEscortaskBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().RequestSelectEscort(false);
    }
    //放弃任务
    void CanceltaskBtnClick(GameObject go)
    {
        if(CurrentEscortId>0)
        {
            GUIGlobalEventHandler.Instance().RequestCancelSelectEscort(CurrentEscortId);
        }
    }
    //开始押运
    void startEscortaskBtnClick(GameObject go)
    {


        // Without enough of the required item, a hint box is shown instead of sending the start
        // request.
        if (CurrentEscortId > 0)
        {
            if (!isCanEscort)
            {
                ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(GUIHelper.ParseStringTable(1050422), GUIHelper.ParseStringTable(1050083),
                    () =>
                    {
                        return;
                    }, string.Empty, null);
                return;
            }
            GUIGlobalEventHandler.Instance().RequestStartEscortOrPlunder(true, MyPlayerInfo.Instance().RoleID, CurrentEscortId);
        }
    }

    void getCrystalTaskBtnClick(GameObject go)
    {
        uint rolecry = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
        uint crynood = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.ESCORT_CRYSTAL_TOTAL_NOOD).parValue;
        // The crystal task is refused when no crystal runs are left. When the player's blue
        // crystal is below the cost, a pay prompt is shown; otherwise a task is requested with the
        // crystal flag.
        if (_CurrentCrystalCount <= 0)
        {
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(GUIHelper.ParseStringTable(1050423), GUIHelper.ParseStringTable(1050083),
                () =>
                {
                    return;
                }, string.Empty, null);
            return;
        }

        if (crynood > rolecry)
        {
            Helper.ShowOpMsgWithOkAndCancel(1010501, this.BtnLackMoneyConfirm);
            ComponentSingleton<MSGBoxUI>.Ins.SetMsgBoxTitle(GUIHelper.ParseStringTable(1050424));
            ComponentSingleton<MSGBoxUI>.Ins.SetOkText(GUIHelper.ParseStringTable(1050093));

        }
        else
        {
        
                GUIGlobalEventHandler.Instance().RequestSelectEscort(true);
       }

    }

    //防止弹出支付界面后排师现在在mainui上
    private void BtnLackMoneyConfirm()
    {
        // Hides this menu and the main UI's state before opening the payment screen.
        ComponentSingleton<EscortDartCarUI>.Ins.Hide(true);
        GUIHelper.OpenAndRefreshMainUI(false);
        GamePayManager.Instance().ShowPayUI();
    }

    /// <summary>
    /// Looks up the monster's actor prefab and shows it in the model view. When the asset is not
    /// cached yet, it is extracted first and shown from the callback.
    /// </summary>
    public void show3dModle(int roleID)
    {
        MonsterConfig monstercfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(roleID);
        if (monstercfg == null)
        {
            Logger.LogError("无法找到守卫者 monster ID:"+roleID.ToString());
            return;
        }

        ActorConfig curActorCfg = ActorConfigManager.Instance().GetActorConfig(monstercfg.ActorCfgID);
        GameObject go = null;
        string rawName = AssetBundleHelper.getMonsterPrefabRawName(curActorCfg.Prefab);
        go = AssetBundleHelper.getAsset(rawName, E_LOADASSET_TYPE.MONSTER) as GameObject;
        if (go == null)
        {
            string localPathMonster = AssetBundleHelper.getMonsterLoadPathByRawName(rawName);

            AssetBundleHelper.extractLevelAssets(new string[] { localPathMonster }, (o) =>
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("EscortDartCartUI rawName:" + rawName);
                }
                go = AssetBundleHelper.getAsset(rawName, E_LOADASSET_TYPE.MONSTER) as GameObject;
                GameObject outingo = Instantiate(go) as GameObject;
                showGameobjto3dview(outingo, curActorCfg);

            });

        }
        else
        {
            showGameobjto3dview(Instantiate(go) as GameObject, curActorCfg);
        }

    }


    void showGameobjto3dview(GameObject go,ActorConfig curActorCfg)
    {
        
        // Without an instance passed in, one is made from the cached prefab.
        if (go == null)
        {
            string rawName = AssetBundleHelper.getMonsterPrefabRawName(curActorCfg.Prefab);
            UnityEngine.Object m_loadAssetM = AssetBundleHelper.getAsset(rawName, E_LOADASSET_TYPE.MONSTER);
            go = Instantiate(m_loadAssetM) as GameObject;
        }


        go.layer = 8;
        // GetComponentsInChildren includes the root, so every object in the model ends up on layer
        // 8.
        foreach(Transform trans in go.transform.GetComponentsInChildren<Transform> ())
        {
            trans.gameObject.layer = 8;
        }


        Vector3 modlePos;
        Vector3 modleRot;
        modlePos = new Vector3(0, -0.7f, 6.5f);
        modleRot = new Vector3(355f, 286.8f, 18.5f);
        // ----- 显示在3d界面上

        UIModleCameraController uiModleCtr = UIModleCameraController.GetUIModleCameraCtr(0);
        // When the view already has a render texture and camera controller 0 exists, that
        // controller is reused and the previous model is destroyed first. Otherwise a new 378 by
        // 210 render-texture view is built.
        if (m_accessor.m_ModleView.IsHasUITex() && uiModleCtr != null)
        {
            if (uiModleCtr.MModleTrans != null)
            {
                destroyShowModel(uiModleCtr.MModleTrans.gameObject);
            }
            uiModleCtr.AttachModle(go, modlePos, modleRot, new Vector3(1, 1, 1));
        }
        else
        {
            GUIHelper.UIModleViewParm modleViewParm = new GUIHelper.UIModleViewParm();
            modleViewParm.modlecameraControllerIndex = 0;
            modleViewParm.renderTexWidth = 378;
            modleViewParm.renderTexHeight = 210;
            modleViewParm.modle = go;
            modleViewParm.modlePos = modlePos;
            modleViewParm.modleRot = modleRot;
            modleViewParm.modleScale = new Vector3(1.0f, 1.0f, 1.0f);
            modleViewParm.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255);
            modleViewParm.modleview = m_accessor.m_ModleView;
            modleViewParm.viewPlanePos = new Vector3(0, 53, 0);
            modleViewParm.viewPlaneDepth = 6;
            modleViewParm.viewPlaneSize = new Vector2(378, 210);
            modleViewParm.useRTT = true;
            GUIHelper.CreateUIModleView(modleViewParm);
        }

        // Records the model and its config for the next destroyShowModel call and for
        // DestroyMenuProc.
        m_showGo = go;
        mCurObjCfg = curActorCfg;

        Animation anim = go.GetComponent<Animation>();
        if (anim != null)
        {
            // Queues the second idle animation with a 0.3 crossfade after the other animations
            // finish.
            anim.CrossFadeQueued(curActorCfg.IdleAnims[1], 0.3f, QueueMode.CompleteOthers);
        }

        SpinWithMouse swm = m_accessor.m_ModleView.GetComponent<SpinWithMouse>();
        if (swm != null)
        {
            swm.target = go.transform;
        }

    }

    /// <summary>
    /// Destroys the model and unloads the cached prefab of mCurObjCfg, so it must be called while
    /// that field still matches the model shown.
    /// </summary>
    void destroyShowModel(GameObject go)
    {

        Destroy(go);
        m_showGo = null;
        AssetBundleHelper.unloadCachedAssetByType(AssetBundleHelper.getMonsterPrefabRawName(mCurObjCfg.Prefab), E_LOADASSET_TYPE.MONSTER);
    }




}
