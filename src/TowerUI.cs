using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerUI : UILogicBase<TowerUI>
{
    #region 变量

    public TowerAccessor m_accessor;

    public enum E_GuideButtons
    {
        OccupyFloor,
        PVPRoot,
        Size,
    };

    private enum E_ToggleType
    {
        None,
        One = 0,
        Two,
        Three,
    };

    private float BGscale = 0;
    private float towerFirstH = 0;
    private float BGOriPosY = 470;
    private float BGEndPosY = 160;
    private float towerheight = -1;

    private int mCurLayer = 0;
    private const float fSliderAnimBeforeDur = 0.8f;
    private const int OCCUPYTIME = 3;

    public static string PlayerPrefsTowerID = MyPlayerInfo.Instance().RoleID + "TowerReward";
    private List<TowerElement> m_layers = new List<TowerElement>();
    private bool m_pvpTowerOpen = false;
    private bool pveInfoInit = false;
    private bool pvpInfoInit = false;
    private int pveLastLayer = 0;
    private int pvpLastLayer = 0;
    private Vector3 m_levelRootVec = Vector3.zero;
    private Vector3 m_leftPressRoot = new Vector3(185, 300, 0);
    private Vector3 m_rightPressRoot = new Vector3(-98, 300, 0);
    private Vector3 m_topRootVec = new Vector3(43, -43, 0);
    private Vector3 m_rootVec = new Vector3(0, 0, 0);
    private Vector3 m_topRootBtnVec1 = new Vector3(6, -60, 0);
    private Vector3 m_topRootBtnVec2 = new Vector3(6, 237, 0);
    private Vector3 m_rootBtnVec = new Vector3(6, -135, 0);

    private int m_avaliableYayer = 0;
    private bool m_init = false;
    private bool bHasOccupy = false;
    private bool bHasCheckCurLayer = false;
    private float fSliderAnimBeginTime = 0;
    private bool bLoadingUIOK = false;
    private bool hasGain = false;
    private int m_baseGainCoin = 0;
    private uint challengeTimes = 0;
    private int m_lastRefreshLayer = 0;
    private E_ToggleType pvetoggleType = E_ToggleType.None;
    private TimeCoolDown m_towerBtnTCD;
    private Dictionary<UInt64, TowerElement> m_roleIDElemDic = new Dictionary<ulong, TowerElement>();

    #endregion
    #region Mono
    private int LAYERCOUNT
    {
        get
        {
            return Helper.TOWER_MAX_LAYER;
        }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuTower;
        }
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<TowerAccessor>();
        }
        m_init = true;
        bHasOccupy = false;
        InitPvpOpenLevel();

        GUIGlobalEvent.Instance().OnRefreshTowerDatas += RefreshLayerDatas;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += TowerUI_OnRoleVipInfoRstDelegate;
        GUIGlobalEvent.Instance().OnRefreshTowerOwnPVEData += RefreshOwnPVEData;
        GUIGlobalEvent.Instance().OnRefreshTowerOvenPVPData += RefreshOwnPVPData;
        GUIGlobalEvent.Instance().OnRefreshTowerVIPBtns += RefreshVIPBtns;
        GUIGlobalEvent.Instance().OnRefreshTowerEnergyPoint += RefreshEnergyPoint;
        GUIGlobalEvent.Instance().OnInitTowerLayers += TowerUI_OnInitTowerLayers;

        GUIGlobalEvent.Instance().OnRefreshCoin += HandleRefreshCoin;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal += HandleRefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal += HandleRefreshBlueCrystal;

        GUIHelper.RegisterHelpButton(m_accessor.m_helpButtonRoot, HelpUI.HelpMenuType.Tower, 30, -20);

        ResetTowerAnim();

        Logger.Log("Open TowerUI");

        if (ComponentSingleton<LoadingUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<LoadingUI>.Ins.ForceRefreshNewSlider(towerLoadingID);
            RefreshLoadingSlider();
        }
        else
        {
            LoadUIEndCallback();
        }
        LoadingTimeout();
    }

    private void LoadingTimeout()
    {
        TimeCoolDown cdtimer = TimeCoolDown.Begin(m_accessor.gameObject, 8f);
        cdtimer.OnFinish = () =>
            {
                if (bLoadingUIOK)
                {
                    return;
                }
                Helper.showOpMsgWithOK(1015005, LoadingTimeOutOkClicked);
            };
    }
    private void LoadingTimeOutOkClicked()
    {
        ComponentSingleton<LoadingUI>.Ins.Hide();
        MenuPlatform.Ins.CloseAndCacheMenus(false);
        GUIHelper.OpenAndRefreshMainUI();
    }

    private void InitPvpOpenLevel()
    {
        WorldParConfig worldConfig = WorldParConfigManager.Instance().getParConfig(21u);
        if (worldConfig != null)
        {
            if (worldConfig.parValue <= MyPlayerInfo.Instance().Level)
            {
                m_pvpTowerOpen = true;
            }
            else
            {
                m_pvpTowerOpen = false;
            }
        }
        else
        {
            m_pvpTowerOpen = false;
        }
    }

    private void TowerUI_OnInitTowerLayers()
    {
        InitLayers();
    }

    protected override void DestroyMenuProc()
    {
        m_layers.Clear();
        mCurLayer = 0;
        pveInfoInit = false;
        pvpInfoInit = false;
        StartTowerBtnActive = true;
        lastTowrH = 300;
        towerheight = -1;

        m_lastRefreshLayer = 0;
        bHasCheckCurLayer = false;
        bLoadingUIOK = false;
        bLoadingContinue = true;

        m_roleIDElemDic.Clear();
        m_baseGainCoin = 0;

        GUIGlobalEvent.Instance().OnRefreshTowerDatas -= RefreshLayerDatas;
        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= TowerUI_OnRoleVipInfoRstDelegate;
        GUIGlobalEvent.Instance().OnRefreshTowerOwnPVEData -= RefreshOwnPVEData;
        GUIGlobalEvent.Instance().OnRefreshTowerOvenPVPData -= RefreshOwnPVPData;
        GUIGlobalEvent.Instance().OnRefreshTowerVIPBtns -= RefreshVIPBtns;
        GUIGlobalEvent.Instance().OnRefreshTowerEnergyPoint -= RefreshEnergyPoint;
        GUIGlobalEvent.Instance().OnInitTowerLayers -= TowerUI_OnInitTowerLayers;

        GUIGlobalEvent.Instance().OnRefreshCoin -= HandleRefreshCoin;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal -= HandleRefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= HandleRefreshBlueCrystal;
        base.DestroyMenuProc();
    }

    /// <summary>
    /// 初始化楼层
    /// </summary>
    private void InitLayers()
    {
        if (!m_init)
            return;
        m_init = false;
        m_avaliableYayer = (int)TowerInfo.Instance().LocalTowerInfo.uiPVEFloor + 2;
        if (m_avaliableYayer > LAYERCOUNT)
        {
            m_avaliableYayer = LAYERCOUNT;
        }
        if (m_avaliableYayer < 4)
        {
            m_avaliableYayer = 4;
        }
        InitTowerPanel();
        for (int i = 1; i <= m_avaliableYayer; i++)
        {
            Transform tran = m_accessor.m_towerDatasEX.Add();
            GUIHelper.RegistButtonEvent(tran.gameObject, OnLayerClickEvent);
            TowerElement element = tran.GetComponent<TowerElement>();
            element.Index = i;
            m_layers.Add(element);
        }
        m_accessor.m_towerDatasEX.Reposition();
        m_levelRootVec = m_accessor.m_ScrollView.transform.localPosition;
    }
    private void InitTowerPanel()
    {
        var size = GUIHelper.GetRealScreenSize();
        float height = size.y;
        Vector4 baseRegi = m_accessor.m_towerPanel.baseClipRegion;
        float remainder = (height - baseRegi.w) * 0.5f;
        m_accessor.m_towerPanel.baseClipRegion = new Vector4(baseRegi.x, baseRegi.y + remainder, baseRegi.z, height + 2);
    }

    /// <summary>
    /// 楼层元素
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    private TowerElement GetLayer(int layer)
    {
        return m_layers.Find(x => x.Index == layer);
    }
    /// <summary>
    /// 设置楼层信息
    /// </summary>
    /// <param name="data"></param>
    private void RefreshLayerDatas(UITowerData data)
    {
        if (data != null)
        {
            LocalTowerInfo localInfo = TowerInfo.Instance().LocalTowerInfo;
            if (data.layer <= m_avaliableYayer)
            {
                TowerElement element = GetLayer(data.layer);
                if (element == null)
                    return;
                if (data.type == E_UI_TOWER_TYPE.Monster)
                {
                    element.RefreshPVEData(data, localInfo.uiPVEFloor);
                }
                else
                {
                    element.RefreshPVPData(data, CheckButton);
                    //请求VIP信息
                    if (m_roleIDElemDic.ContainsKey(element.playerId))
                    {
                        m_roleIDElemDic[element.playerId] = element;
                    }
                    else
                    {
                        m_roleIDElemDic.Add(element.playerId, element);
                    }
                    VipManager.Instance().RequestPlayerVipInfo(new ulong[] { element.playerId });

                    //是否有自己信息
                    if (element.playerId == MyPlayerInfo.Instance().RoleID)
                    {
                        bHasOccupy = true;
                    }
                }
                if (data.layer == m_avaliableYayer)
                {
                    if (!bHasCheckCurLayer) //初始化完成
                    {
                        bHasCheckCurLayer = true;
                        bLoadingUIOK = true;
                    }
                    else //刷新数据
                    {
                        if (m_towerBtnTCD != null)
                        {
                            m_towerBtnTCD.OnFinish = null;
                        }
                        CheckButton();
                    }
                }
            }
        }
    }
    //VIP信息
    void TowerUI_OnRoleVipInfoRstDelegate(List<RoleVipLvData> VipInfoList)
    {
        if (VipInfoList == null)
            return;
        for (int i = 0; i < VipInfoList.Count; i++)
        {
            if (m_roleIDElemDic.ContainsKey(VipInfoList[i].roleUID))
            {
                TowerElement element = m_roleIDElemDic[VipInfoList[i].roleUID];
                if (element != null)
                {
                    VipImage vip = element.m_VipParent.GetComponentInChildren<VipImage>();
                    if (vip != null)
                    {
                        vip.ChangeVipLevel((uint)VipInfoList[i].vipLv);
                    }
                    else
                    {
                        if (VipInfoList[i].vipLv > 0)
                        {
                            VipManager.Instance().CreateVipImage(element.m_VipParent.gameObject, VipInfoList[i].vipLv, UIWidget.Pivot.Left, 20, VipImage.Type.v);
                            element.pvp_playerName.transform.localPosition = new Vector3(-55, -11, 0);
                        }
                        else
                        {
                            element.pvp_playerName.transform.localPosition = new Vector3(-107, -11, 0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loading进度条
    /// </summary>
    private void RefreshLoadingSlider()
    {
        StartCoroutine(RefreshLoadingSliderAnim());
    }
    private bool bLoadingContinue = true;
    private int towerLoadingID = 1;

    IEnumerator RefreshLoadingSliderAnim()
    {
        fSliderAnimBeginTime = Time.realtimeSinceStartup;
        float dur = 0;
        Logger.Log("RefreshLoadingSliderAnim begin:" + Time.realtimeSinceStartup);

        while (dur <= fSliderAnimBeforeDur)
        {
            dur += Time.deltaTime;
            yield return null;
            GUIGlobalEvent.Instance().RefreshLoadingSlider(dur, towerLoadingID);
        }

        ComponentSingleton<LoadingUI>.Ins.AttachEndCallbackEvent(LoadUIEndCallback);

        while (bLoadingContinue)
        {
            yield return null;
            while (bLoadingUIOK)
            {
                dur = fSliderAnimBeforeDur;
                while (dur < 1)
                {
                    dur += Time.deltaTime;
                    yield return null;
                    GUIGlobalEvent.Instance().RefreshLoadingSlider(dur, towerLoadingID);
                }
                bLoadingContinue = false;
                break;
            }
        }
        GUIGlobalEvent.Instance().RefreshLoadingSlider(1, towerLoadingID);
        Logger.Log("++++++LoadingUIOK++++++ RefreshLoadingSliderAnim end:" + Time.realtimeSinceStartup);
    }

    private void LoadUIEndCallback()
    {
        SetTowerHeight();
        CheckCurlayer();
        StartCoroutine(DelayHideLodingUI());
        PlayTowerInitAnim();
        bLoadingContinue = false;
        Logger.Log("+++++LoadingUI CallBack");
        ComponentSingleton<MSGBoxUI>.Ins.Hide();
    }

    IEnumerator DelayHideLodingUI()
    {
        yield return new WaitForSeconds(0.2f);
        ComponentSingleton<LoadingUI>.Ins.Hide();
    }

    /// <summary>
    /// 初始入场动画
    /// </summary>
    private void PlayTowerInitAnim()
    {
        if (!IsUIAnimOpen || TSingleton<GuideHandler>.Instance().InGuide)
            return;
        StartCoroutine(TowerInitAnim());
    }
    IEnumerator TowerInitAnim()
    {
        Logger.Log("#$##^^^& TowerInitAnim");

        if (m_avaliableYayer <= 20)
        {
            m_accessor.m_towerRootTweenScale.ResetToBeginning();
            m_accessor.m_towerRootTweenScale.PlayForward();
        }
        else
        {
            m_accessor.m_towerRootTweenScale.transform.localScale = Vector3.one;
        }

        yield return new WaitForSeconds(0.5f);

        TweenAlpha.Begin(m_accessor.m_leftAnchor.gameObject, 0.3f, 1);
        TweenAlpha.Begin(m_accessor.m_topRightAnchor.gameObject, 0.3f, 1);
        TweenAlpha.Begin(m_accessor.m_seo.gameObject, 0.3f, 1);

        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// 隐藏界面与入场动画
    /// </summary>
    private void ResetTowerAnim()
    {
        if (!IsUIAnimOpen || TSingleton<GuideHandler>.Instance().InGuide)
            return;
        TweenAlpha.Begin(m_accessor.m_leftAnchor.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_topRightAnchor.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_seo.gameObject, 0, 0);
    }
   
    
    private void SetTowerHeight()
    {
        TowerElement layer100 = m_layers.Find(x => x.Index == 100);
        TowerElement layer1 = m_layers.Find(x => x.Index == 1);

        if (layer100 == null || layer1 == null)
            return;
        towerFirstH = layer1.mTrans.localPosition.y;

        towerheight = layer100.mTrans.localPosition.y - towerFirstH;
        BGscale = Mathf.Abs(BGOriPosY - BGEndPosY) / Mathf.Abs(towerheight);
    }

    //-------------------------------star3
    private const string m_vfxCandle1 = "Prefabs/VFX/ui/ui_candle";
    private const string m_vfxCandle2 = "Prefabs/VFX/ui/ui_candle2";
    public static void DestoryChildren(Transform root)
    {
        int count = root.childCount;
        if (count > 0)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                GameObject.Destroy(root.GetChild(i).gameObject);
            }
        }
    }
    public static void ShowVFX(string strVFX, Transform root)
    {
        Transform fire1 = GUIHelper.LoadGUIPrefab(strVFX).transform;
        DestoryChildren(root);
        fire1.parent = root;
        fire1.localPosition = Vector3.zero;
        fire1.localScale = Vector3.one;
    }
    
    /// <summary>
    /// 播放小烛光
    /// </summary>
    public static void ShowCandle1(Transform root1, Transform root2)
    {
        ShowVFX(m_vfxCandle1, root1);
        ShowVFX(m_vfxCandle1, root2);
        root1.parent.localScale = new Vector3(100, 100, 100);
        root1.localPosition = new Vector3(-1.66f, 0.02f, 0);
        root2.localPosition = new Vector3(1.62f, 0.02f, 0);
    }
    /// <summary>
    /// 播放大蜡烛光
    /// </summary>
    public static void ShowCandle2(Transform root1, Transform root2)
    {
        ShowVFX(m_vfxCandle2, root1);
        ShowVFX(m_vfxCandle2, root2);
        root1.parent.localScale = new Vector3(200, 200, 200);
        root1.localPosition = new Vector3(-0.83f, 0.02f, 0);
        root2.localPosition = new Vector3(0.81f, 0.02f, 0);
    }
    private int CurLayer
    {
        set
        {
            if (value == 0)
                return;
            if (mCurLayer != 0)
            {
                TowerElement element1 = GetLayer(mCurLayer);
                if (element1 != null && element1.IsPvp)
                {
                    ShowCandle1(element1.m_candle1, element1.m_candle2);
                }
                else
                {
                    DestoryChildren(element1.m_candle1);
                    DestoryChildren(element1.m_candle2);
                }
            }
            mCurLayer = value;
            TowerElement element2 = GetLayer(mCurLayer);
            if (element2 != null)
            {
                ShowCandle2(element2.m_candle1, element2.m_candle2);
            }
            CheckButton();
        }
        get
        {
            return mCurLayer;
        }
    }
    //--------------------------end star3

    #endregion
    #region click handle
    /// <summary>
    /// 点击了楼层
    /// </summary>
    private void OnLayerClickEvent(GameObject go)
    {
        int index;
        if (int.TryParse(go.name, out index))
        {
            if (index == CurLayer)
                return;
            CurLayer = index;
        }
    }
    public void ShowLeftPressEvent()
    {
        m_accessor.m_shorRoot.localPosition = m_leftPressRoot;
    }
    private void ShowRightPressEvent()
    {
        m_accessor.m_shorRoot.localPosition = m_rightPressRoot;
    }
    #endregion
    #region btn logic

    //Vip信息
    private void RefreshVIPBtns(int vipLevel, int pve_double_cost, int pve_three_cost)
    {
        m_accessor.m_Pvetoggle_crystals[0].text = pve_double_cost.ToString();
        m_accessor.m_Pvetoggle_crystals[1].text = pve_three_cost.ToString();
        string str_double_vip = string.Empty;
        string str_three_vip = string.Empty;
        m_accessor.m_pvetoggle_vips[0].text = str_double_vip;
        m_accessor.m_pvetoggle_vips[1].text = str_three_vip;

       //根据用户Vip等级，取到相应奖励次数
        int baseTimes = (int)Helper.GetMyVipValue(VipPlusConfig.Type.TowerDoubleReward);
        switch (baseTimes)
        {
            case 1:
                PveOneToggleOnClick();
                break;
            case 2:
                PveTwoToggleOnClick();
                break;
            case 3:
                PveThreeToggleOnClick();
                break;
        }
        m_accessor.m_PVEAward_coin.text = (baseTimes * m_baseGainCoin).ToString();
        //Marks
        for (int i = 0; i < m_accessor.m_Pvetoggle_Marks.Length; i++)
        {
            Transform trans = m_accessor.m_Pvetoggle_Marks[i].transform.parent;
            GUIHelper.SetButtonActive(false, trans.GetComponentsInChildren<UISprite>(), null, trans.GetComponent<Collider>());
            UISprite spMark = m_accessor.m_Pvetoggle_Marks[i].GetComponent<UISprite>();
            if (i + 1 == baseTimes)
            {
                spMark.color = Color.white;
                spMark.enabled = true;
            }
            else
            {
                spMark.enabled = false;
            }
        }

        CreateVipImg(m_accessor.m_pvetoggle_vips[0], m_Double_NeedVIP);
        CreateVipImg(m_accessor.m_pvetoggle_vips[1], m_Three_NeedVIP);
    }

    private int m_Double_NeedVIP
    {
        get
        {
            return FirstLevAwardTimes(2);
        }
    }
    private int m_Three_NeedVIP
    {
        get
        {
            return FirstLevAwardTimes(3);
        }
    }

    private void CreateVipImg(UILabel lbl, int vipLev)
    {
        if (lbl.transform.childCount == 0)
        {
            VipImage vipImage = VipImage.CreateVipImage(lbl, (uint)vipLev, UIWidget.Pivot.Right, lbl.depth, VipImage.Type.v);
        }
        UISprite[] sps = lbl.transform.GetComponentsInChildren<UISprite>();
        if (sps != null)
        {
            for (int i = 0; i < sps.Length; i++)
            {
                sps[i].color = Color.white;
            }
        }
    }

    private void RefreshOwnPVEData(int curLayer, int lastLayer, int coin, int exp)
    {
        pveLastLayer = lastLayer;
        m_accessor.m_DPLabel.text = curLayer.ToString();
        m_accessor.m_DPLabel2.text = curLayer.ToString();
        m_accessor.m_lblGoTo.text = string.Format(GUIHelper.ParseStringTable(1050758), CurLayer);

        m_accessor.m_PVEAward_coin.text = coin.ToString();
        m_baseGainCoin = coin;
        if (coin == 0)
        {
            m_accessor.m_PVERewardLabel.text = GUIHelper.ParseStringTable(1050759);//已领奖
            hasGain = true;
            m_accessor.m_PVEGetTip.text = GUIHelper.ParseStringTable(1050760);//本层尚无可领奖励
            GUIHelper.ShowActive(m_accessor.m_TopRootTip, false);
        }
        else
        {
            m_accessor.m_PVEGetTip.text = GUIHelper.ParseStringTable(1050761);//恭喜你获得
            m_accessor.m_PVERewardLabel.text = GUIHelper.ParseStringTable(1050375);//马上领取
            GUIHelper.ShowActive(m_accessor.m_TopRootTip, true);
            hasGain = false;
        }
        pveInfoInit = true;
        SetPVERewardBtn(!(coin == 0 || hasGain));
    }
    private void RefreshOwnPVPData(int layr, UInt64 remainTime, uint challengeTimes, uint protectTime, int itemID, int count)
    {
        pvpLastLayer = layr;
        this.challengeTimes = challengeTimes;
        m_accessor.m_PVPChallengeTime.text = challengeTimes.ToString();
        m_accessor.m_PVPChallengeTime2.text = challengeTimes.ToString();
        int coinPerHour = 0;
        if (layr == 0)
        {
            m_accessor.m_PVPCaptch.text = GUIHelper.ParseStringTable(1050762);//暂无塔主
            m_accessor.m_PVPLayer.text = "---";
        }
        else
        {
            m_accessor.m_PVPLayer.text = string.Format(GUIHelper.ParseStringTable(1050763), layr);
            m_accessor.m_PVPCaptch.text = string.Format(GUIHelper.ParseStringTable(1050764), layr);
            coinPerHour = TowerConfig.Instance().GetFloorConfig(layr).PVPRewardCoinPerHour;
        }
        WorldParConfig worldConfig = WorldParConfigManager.Instance().getParConfig(21u);
        if (worldConfig != null && MyPlayerInfo.Instance().Level >= worldConfig.parValue)
        {
            GUIHelper.ShowActive(m_accessor.m_RootTip, challengeTimes > 0 && TowerInfo.Instance().LocalTowerInfo.uiPVPOccupyFloor == 0);
        }
        TimeCoolDown tcd = TimeCoolDown.Begin(m_accessor.m_PVPRemainTime, (uint)remainTime);
        tcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMZhShort;
        tcd.OnFinish = () =>
            {
                m_accessor.m_PVPRemainTime.text = "---";
            };
        int durHour = 0;
        tcd.OnUpdate = () =>
        {
            durHour = OCCUPYTIME - tcd.CountTimeSpan.Hours - 1;
            if (durHour <= 0)
                durHour = 0;
            m_accessor.m_pvpCoinIcon.color = durHour == 0 ? GUIHelper.DisableColor : Color.white;
            m_accessor.m_pvpCoinAward.text = (coinPerHour * durHour).ToString();
        };

        TimeCoolDown tcd2 = TimeCoolDown.Begin(m_accessor.m_PVPProtectTime, protectTime);
        tcd2.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMZhShort;
        tcd2.OnFinish = () =>                       
            {
                m_accessor.m_PVPProtectTime.text = "---";
            };


        ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemID);
        if (itemConfig != null)
        {
            GUIHelper.FormatEquipView(m_accessor.m_AwardItemIcon, itemConfig);
            m_accessor.m_AwardItemCount.text = count.ToString();
            m_accessor.m_AwardItemIcon.color = count == 0 ? GUIHelper.DisableColor : Color.white;

            m_accessor.m_rightItemLabel.text = GUIHelper.GetItemName(itemConfig);
            m_accessor.m_rightItemLabel.color = GUIHelper.GetQulityEquipColor((int)itemConfig.quality);
            m_accessor.m_rightItemLine.color = GUIHelper.GetQulityEquipColor((int)itemConfig.quality);

            PressShowItemInfo info = PressShowItemInfo.Get(m_accessor.rightItem, m_accessor.m_shorRoot, itemConfig, m_accessor.rightItem.GetComponent<Collider>(), 0);
            info.onPressEvent = ShowRightPressEvent;
        }
        else
        {
            m_accessor.m_rightItemLabel.text = "---";
            m_accessor.m_rightItemLabel.color = GUIHelper.MakeColor(255, 236, 180);
            m_accessor.m_rightItemLine.color = GUIHelper.MakeColor(255, 236, 180);
        }
        m_accessor.m_rightItemLine.width = m_accessor.m_rightItemLabel.width;

        pvpInfoInit = true;
    }
    private void RefreshEnergyPoint(int cur, int max)
    {
        if (cur <= 0)
        {
            m_accessor.m_energyPoint.text = "--/--";
        }
        else
        {
            m_accessor.m_energyPoint.text = string.Format("{0}%", cur * 100 / max);
            TowerElement element = GetLayer(pvpLastLayer);
            if (element != null)
                element.pvp_energyPoint.text = m_accessor.m_energyPoint.text;
        }
    }
   
    private void ShowSecondBtns(Transform btnRoot, bool show)
    {
        if (show)
        {
            GUIHelper.ShowTransform(btnRoot);
        }
        else
        {
            GUIHelper.HideTransform(btnRoot);
        }
    }
    private void ScrollToCurLayer()
    {
        if (m_lastRefreshLayer == CurLayer)
            return;
        TowerElement element = GetLayer(CurLayer);
        if (element != null)
        {
            if (TSingleton<GuideHandler>.Instance().InGuide)
                return;
            if (CurLayer <= 3)
            {
                return;
            }
            float scroll;
            if (CurLayer == LAYERCOUNT)
            {
                scroll = -(CurLayer - 4) * 162;
            }
            else
            {
                scroll = -(CurLayer - 3) * 162;
            }
            Vector3 newLevelRootVec = new Vector3(m_levelRootVec.x, scroll, m_levelRootVec.z);

            StartCoroutine_Auto(Waiting(
                () =>
                {
                    m_accessor.m_ScrollView.MoveRelative(newLevelRootVec);
                }));

            m_lastRefreshLayer = CurLayer;
        }
    }

    IEnumerator Waiting(Action action)
    {
        yield return new WaitForEndOfFrame();
        if (action != null) action();
    }

    private void CheckButton()
    {
        TowerElement element = GetLayer(CurLayer);
        if (element == null)
        {
            return;
        }
        m_accessor.m_btnlabel.spacingX = 0;
        m_accessor.m_btnlabel.fontSize = 32;
        if (element.IsPvp)
        {
            WorldParConfig worldConfig = WorldParConfigManager.Instance().getParConfig(21u);
            if (m_pvpTowerOpen || worldConfig == null)
            {
                m_accessor.m_btnlabel.text = GUIHelper.ParseStringTable(1050765);//围攻楼层
            }
            else
            {
                m_accessor.m_btnlabel.text = GUIHelper.ParseStringTable(1050766) + worldConfig.parValue + GUIHelper.ParseStringTable(1050767);//战士达到x级开放围攻楼层
                m_accessor.m_btnlabel.spacingX = -2;
                m_accessor.m_btnlabel.fontSize = 26;
            }
        }
        else
        {
            m_accessor.m_btnlabel.text = GUIHelper.ParseStringTable(1050768);//挑战楼层
        }
        m_accessor.m_startTowerUIBtn.GetComponent<UIEventListener>().sfxType = element.IsPvp ? E_SfxType.SFX_UI_OpenChest : E_SfxType.SFX_UI_BtnClick;
        bool hasOther = challengeTimes == 0 || bHasOccupy;
        bool pveNotOpen = hasOther && element.IsPvp || (element.IsPvp && !m_pvpTowerOpen);
        m_accessor.m_lblGoTo.text = string.Format(GUIHelper.ParseStringTable(1050758), CurLayer);

        if (CurLayer > pveLastLayer + 1 || pveNotOpen)
        {
            if (StartTowerBtnActive)
            {
                StartTowerBtnActive = false;
                GUIHelper.SetButtonActive(false, m_accessor.m_BtnTrans.GetComponentsInChildren<UISprite>(), m_accessor.m_BtnTrans.GetComponentsInChildren<UILabel>(), m_accessor.m_BtnTrans.GetComponent<Collider>());
            }
        }
        else if (!StartTowerBtnActive)
        {
            StartTowerBtnActive = true;
            GUIHelper.SetButtonActive(true, m_accessor.m_BtnTrans.GetComponentsInChildren<UISprite>(), m_accessor.m_BtnTrans.GetComponentsInChildren<UILabel>(), m_accessor.m_BtnTrans.GetComponent<Collider>());
        }
    }
    private void CheckCurlayer()
    {
        if (pveInfoInit == true && pvpInfoInit == true)
        {
            if (pveLastLayer < LAYERCOUNT)
            {
                CurLayer = pveLastLayer + 1;
            }
            else
            {
                CurLayer = LAYERCOUNT;
            }
        }
        else if (pveInfoInit == false && pvpInfoInit == false)
        {
            CurLayer = 1;
        }
        ScrollToCurLayer();
    }

    private void HandleRefreshBlueCrystal(string blueCrystal)
    {
        m_accessor.m_blueCrystal.text = blueCrystal;
    }
    private void HandleRefreshRedCrystal(string redCrystal)
    {
        m_accessor.m_redCrystal.text = redCrystal;
    }
    private void HandleRefreshCoin(string coin)
    {
        m_accessor.m_coin.text = coin;
    }

    private E_ToggleType PveToggleType
    {
        set
        {
            pvetoggleType = value;
        }
        get
        {
            return pvetoggleType;
        }
    }

    private void InitToggles()
    {
        for (int i = 0; i < m_accessor.m_Pvetoggle_Marks.Length; i++)
        {
            GUIHelper.ShowActive(m_accessor.m_Pvetoggle_Marks[i], i == 0);
        }
        PveToggleType = E_ToggleType.None;
    }

    private void ShowTopRoot(bool show)
    {
        if (show)
        {
            m_accessor.m_topRoot.localPosition = m_topRootVec;
            GUIHelper.HideTransform(m_accessor.m_topRootBtn);
        }
        else
        {
            ShowLayerInfoBtn();
        }
    }
    private void ShowRoot(bool show)
    {
        if (show)
        {
            m_accessor.m_root.localPosition = m_rootVec;
            m_accessor.m_topRootBtn.localPosition = m_topRootBtnVec2;
            GUIHelper.HideTransform(m_accessor.m_rootBtn);
        }
        else
        {
            ShowLayerInfoBtn();
        }
    }
    private void ShowLayerInfoBtn()
    {
        GUIHelper.HideTransform(m_accessor.m_root);
        GUIHelper.HideTransform(m_accessor.m_topRoot);
        m_accessor.m_topRootBtn.localPosition = m_topRootBtnVec1;
        m_accessor.m_rootBtn.localPosition = m_rootBtnVec;
    }

    /// <summary>
    /// 用户VIP等级是否能得到该次数的奖励
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    private bool CanAwardTimes(int times)
    {
        return VipManager.Instance().VipLevel >= (FirstLevAwardTimes(times));
    }
    /// <summary>
    /// 能得到该次数的第一个VIP等级
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    private int FirstLevAwardTimes(int times)
    {
        int lev = 0;
        for (int i = 0; i < 20; i++)
        {
            int val = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.TowerDoubleReward, i);
            if (val == times)
            {
                lev = i;
                break;
            }
        }
        return lev;
    }

    void HandlePVPRewardBtn(int times)
    {
        GUIGlobalEventHandler.Instance().GetTowerPVPReward(times);
    }

    private void PVERewardBtnOnClick()
    {
        HandlePVERewardBtn((int)PveToggleType + 1);
        SetPVERewardBtn(false);
        m_accessor.m_PVERewardLabel.text = GUIHelper.ParseStringTable(1050759);//已领奖
        m_accessor.m_PVEGetTip.text = GUIHelper.ParseStringTable(1050760);//本层尚无可领奖励
        GUIHelper.ShowActive(m_accessor.m_TopRootTip, false);
    }
    private void SetPVERewardBtn(bool enable)
    {
        GUIHelper.SetButtonActive(enable, m_accessor.m_PVERewardBtn.GetComponent<UIButton>());
    }
    private void PveOneToggleOnClick()
    {
        PveToggleType = E_ToggleType.One;
    }
    private void PveTwoToggleOnClick()
    {
        PveToggleType = E_ToggleType.Two;
    }
    private void PveThreeToggleOnClick()
    {
        PveToggleType = E_ToggleType.Three;
    }

    /// <summary>
    /// 点击领取奖励按钮
    /// </summary>
    /// <param name="times"></param>
    void HandlePVERewardBtn(int times)
    {
        GUIGlobalEventHandler.Instance().GetTowerPVEReward(times);
    }
    /// <summary>
    /// 2.5        [T] 爬塔界面层数获取中点击开始爬塔1s内只能有一次请求出现
    /// </summary>
    bool StartTowerBtnActive = true;
    private void StartTowerBtnOnClick(GameObject go)
    {
        const bool ITS_TRUE = true;
        GUIHelper.SetButtonActive(false, m_accessor.m_startTowerUIBtn); //停止交互
        m_towerBtnTCD = TimeCoolDown.Begin(go, GUIHelper.ButtonCDTime);
        m_towerBtnTCD.OnFinish = () =>
        {
            GUIHelper.SetButtonActive(true, m_accessor.m_startTowerUIBtn); //恢复交互
        };

        TowerElement element = GetLayer(CurLayer);
        if (element != null)
        {
            bool enabled = element.m_protectTCD != null ? element.m_protectTCD.enabled == ITS_TRUE : false;
            if (enabled)
            {
                Helper.ShowOpMsg(1015001, element.m_protectTCD.GetCoolTime());
            }
            else
            {
                GUIGlobalEventHandler.Instance().TowerStart(CurLayer);
            }
        }
    }
    private void BackBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().ExitTowerMenu();
    }
    private void AddEnergyBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().AddEnergyPoint();
    }
    private void RootBtnOnClick(GameObject go)
    {
        ShowTopRoot(false);
        ShowRoot(true);
    }
    private void CloseRootBtnOnClick(GameObject go)
    {
        ShowRoot(false);
    }
    void TopRootBtnOnClick(GameObject go)
    {
        ShowRoot(false);
        ShowTopRoot(true);
    }
    void CloseTopRootBtnOnClick(GameObject go)
    {
        ShowTopRoot(false);
    }
    #endregion
    float lastTowrH = 300;
    void LateUpdate()
    {
        if (m_accessor == null)
            return;
        if (towerheight != -1)
        {
            Vector3 showpos = m_accessor.m_ScrollView.transform.localPosition;
            if (lastTowrH != showpos.y)
            {
                float cha = (showpos.y - towerFirstH) * BGscale;
                m_accessor.m_BG.localPosition = new Vector3(0, BGOriPosY + cha, 0);
                lastTowrH = showpos.y;
            }
        }

    }

    protected override void InitGuideButtons()
    {
        if (m_guideButtons == null)
            m_guideButtons = new Dictionary<string, Transform>();

        for (int i = 0; i < (int)E_GuideButtons.Size; i++)
        {
            m_guideButtons[((E_GuideButtons)i).ToString()] = GetGuideBtn((E_GuideButtons)i);
        }
    }

    Transform GetGuideBtn(E_GuideButtons btn)
    {
        switch (btn)
        {
            case E_GuideButtons.OccupyFloor: return m_accessor.m_BtnTrans;
            case E_GuideButtons.PVPRoot: return m_accessor.m_rootBtn;
        }

        return null;
    }

    public override void ActiveGuideButtons(string[] names, bool active)
    {
        if (m_guideButtons == null)
            return;
        if (names == null)
            return;

        for (int i = 0, max = names.Length; i < max; ++i)
        {
#if UNITY_EDITOR
            if (!m_guideButtons.ContainsKey(names[i])) Debug.Log(names[i]);
#endif
            Transform trans = null;
            if (m_guideButtons.TryGetValue(names[i], out trans) && trans != null)
            {
                if (names[i] == E_GuideButtons.OccupyFloor.ToString())
                {
                    if (TSingleton<GuideHandler>.Instance().InGuide)
                    {
                        DisableTowerStartBtn(active);
                    }
                }
                else
                {
                    OpenTowerSiege(active);
                }
            }
        }
    }

    public override void ShowGuideButton(string name, bool show, EShowButtonType showbuttonType, Action ac)
    {
        if (m_guideButtons == null)
            return;

        Transform trans = null;
        if (m_guideButtons.TryGetValue(name, out trans))
        {
            if (name == E_GuideButtons.OccupyFloor.ToString())
            {
                DisableTowerStartBtn(show);
            }
            else
            {
                OpenTowerSiege(show);
            }
            if (ac != null)
            {
                ac();
            }
        }
    }

    void OpenTowerSiege(bool show)
    {
        if (show)
        {
            GUIHelper.HideTransform(m_accessor.m_rootBtn);
        }
        else
        {
            m_accessor.m_rootBtn.localPosition = m_rootVec;
        }
    }
    void DisableTowerStartBtn(bool enable)
    {
        TowerElement element = GetLayer(CurLayer);
        if (element == null)
        {
            return;
        }
        if (element.IsPvp)
        {
            StartTowerBtnActive = enable;
            GUIHelper.SetButtonActive(enable, m_accessor.m_startTowerUIBtn);
        }
    }
}
