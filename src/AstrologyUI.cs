/*
 * Drives the astrology menu, which has three parts: a nine-layer tower where stars are rolled and
 * collected, a 30-slot star bag, and 12 equip slots whose stars add stat bonuses. Server results
 * arrive through GUIGlobalEvent callbacks that InitMenuProc subscribes and DestroyMenuProc
 * removes. User actions go out as GUIGlobalEventHandler requests, so the UI mostly mirrors state
 * it is told about. Rolled stars are kept as tower cards in m_towerStar and m_cacheStars, keyed by
 * server index. Clicks or touches animate them into the bag, and they are sent in one batch once
 * every pick animation finishes. Drags between bag and equip are detected by comparing a star's
 * region before and after a short delay, and the slider pager chooses manual rolling or automatic
 * rolling up to a target layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Menu controller registered under MenuAstrology; its instance fields hold per-open state, which
/// DestroyMenuProc resets before the menu can be opened again.
/// </summary>
public class AstrologyUI : UILogicBase<AstrologyUI>
{
    /// <summary>
    /// Auto-roll target chosen on the tower slider; the pager's page index is cast straight to this
    /// enum. The layer sent to the server is the value plus one, so AutoTwo (1) stops at layer 2
    /// and AutoNine (8) at layer 9, while Normal (0) is a single manual roll.
    /// </summary>
    public enum EAutoType
    {
        Normal = 0,
        AutoTwo,
        AutoThree,
        AutoFour,
        AutoFive,
        AutoSix,
        AutoSever,
        AutoEight,
        AutoNine
    }

    /// <summary>
    /// Number of equip slots; it must match the length of mChirtNames and sizes openLevels.
    /// </summary>
    private const int ChartCount = 12;
    /// <summary>
    /// Bag capacity: InitStarbag builds this many slots, ScrollUpdate walks all of them, and
    /// CheckBagCount refuses picks that would reach it.
    /// </summary>
    private const int BAGLIMIT = 30;

    public AstrologyAccessor m_accessor;
    // 摄像机
    Camera mCamera = null;
    /// <summary>
    /// Bag button position relative to the star cache root, used as the local tween target when
    /// picked tower cards fly into the bag.
    /// </summary>
    Vector3 m_bagPosition;

    AstrologyBagHandler m_astrologyBag;
    AstrologyEquipHandler m_astrologyEquip;
    /// <summary>
    /// Bag star count as last reported by RefreshBagStarAndChipCount.
    /// </summary>
    int m_bagStarCount = 0;

    // 当前显示的数据
    AstrologyData m_curShowData = null;

    //层次开启等级
    int[] openLevels;

    public Transform m_curShowRoot;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuAstrology; }
    }

    /// <summary>
    /// Tower stars waiting to be collected, keyed by server index; m_cacheStars holds the matching
    /// cards in display order, and a card's position in that list decides its grid cell.
    /// </summary>
    Dictionary<int, AstrologyData> m_towerStar = new Dictionary<int, AstrologyData>();
    List<UIVisitor> m_cacheStars = new List<UIVisitor>();

    /// <summary>
    /// Unlocked equip slot count from the last RefreshChirtUsedInfo, -1 until then;
    /// GetCurEuqipInfos reads it to choose its empty-text message.
    /// </summary>
    private int curAllLimitSlot = -1;

    public AstrologyUI()
    {

    }

    // 优化：缓存当前层
    int lastLayer = 0;
    /// <summary>
    /// Tower layer last reported by the server; auto mode compares it with the target, and roll
    /// effects start from its light.
    /// </summary>
    int tempCurLayer = 0;
    EAutoType m_autoType = EAutoType.Normal;
    /// <summary>
    /// Set on the first bag open so the bag scroll view is reset only once per menu lifetime.
    /// </summary>
    private bool updateBagScrollBars = false;

    private bool autoAstrology = false;

    private VipImage img;

    /// <summary>
    /// Whether auto-rolling runs; the setter also shows or hides the auto label. DestroyMenuProc
    /// writes the backing field directly, so the label is not touched there.
    /// </summary>
    bool AutoAstrology
    {
        get { return autoAstrology; }
        set
        {
            autoAstrology = value;
            GUIHelper.ShowActive(m_accessor.m_autoLabel, autoAstrology);
        }    
    }

    /// <summary>
    /// Names of the 12 equip slots; InitChirt uses its length as the number of slots to bind.
    /// </summary>
    string[] mChirtNames = new string[] {
        GUIHelper.ParseStringTable(1050242), GUIHelper.ParseStringTable(1050243), GUIHelper.ParseStringTable(1050244), GUIHelper.ParseStringTable(1050245), // 前
        GUIHelper.ParseStringTable(1050246), GUIHelper.ParseStringTable(1050247), GUIHelper.ParseStringTable(1050248), GUIHelper.ParseStringTable(1050249), GUIHelper.ParseStringTable(1050250), // 中
        GUIHelper.ParseStringTable(1050251), GUIHelper.ParseStringTable(1050252), GUIHelper.ParseStringTable(1050253) // 后
    };
    /// <summary>
    /// One caption per slider page, nine pages for the nine EAutoType values.
    /// </summary>
    string[] m_TowerAuto = new string[]
    {
        GUIHelper.ParseStringTable(1050254), GUIHelper.ParseStringTable(1050255), GUIHelper.ParseStringTable(1050256), GUIHelper.ParseStringTable(1050257), GUIHelper.ParseStringTable(1050258), GUIHelper.ParseStringTable(1050259), GUIHelper.ParseStringTable(1050260), GUIHelper.ParseStringTable(1050261), GUIHelper.ParseStringTable(1050262)
    };

    #region UI operation

    /// <summary>
    /// m_accessor must be fetched first, since the bag offset and every Init step below read it.
    /// Slots, pager pages and the empty info panel are built before the server callbacks are
    /// subscribed, so events arriving through them find the slots already in place.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<AstrologyAccessor>();
        }

        mCamera = MenuPlatform.Ins.m_MenuCamera;

        m_bagPosition = m_accessor.m_MyBagTrans.localPosition - m_accessor.m_starCacheRoot.localPosition;

        InitTowerLayes();
        InitChirt();
        InitStarbag();
        InitUI();

        GUIGlobalEvent.Instance().OnRefreshAstrologyCurTower += RefreshCurLayerInfo;
        GUIGlobalEvent.Instance().OnRefreshAstrologyVipInfo += RefreshVipInfp;
        GUIGlobalEvent.Instance().OnRefreshAstrologyBagCount += RefreshBagStarAndChipCount;
        GUIGlobalEvent.Instance().OnSetStarToAstrologyZone += SetStarToAstrologyZone;
        GUIGlobalEvent.Instance().OnRefreshAstrologyChirpInfo += RefreshChirtUsedInfo;
        GUIGlobalEvent.Instance().OnBackNextAstrologyData += RefreshShowData;
        GUIGlobalEvent.Instance().OnCancelUIAutoAstrology += HandleCancelUIAutoAstrology;
        GUIGlobalEvent.Instance().OnCleanUpAstrologyBagCallback += CleanUpCallback;
        GlobalEvent.Instance().OnVipTotalChargeChangeDelegate += VIPChangeEvent;
        

        // Scrolling the bag panel re-runs ScrollUpdate so star graphics outside the visible band
        // are hidden.
        if (m_accessor.scollPanel.GetComponent<UIPanel>() != null)
        {
            m_accessor.scollPanel.GetComponent<UIPanel>().onClipMove += OnScrollClipMove;
        }

        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.Astrology);

    }

    void OnScrollClipMove(UIPanel panel)
    {
        ScrollUpdate();
    }

    /// <summary>
    /// Resets every per-open field, including firstInit and the cached tween target, and removes
    /// exactly the handlers InitMenuProc added so a reopened menu does not receive each event
    /// twice.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        m_towerStar.Clear();
        m_cacheStars.Clear();
        this.pickCount = 0;

        lastLayer = 0;
        m_bagStarCount = 0;
        m_astrologyEquip.Clear();
        m_astrologyBag.Clear();
        m_curShowData = null;
        this.temp = 0;
        curAllLimitSlot = -1;
        autoAstrology = false;
        firstInit = true;
        targetPos = Vector3.zero;
        updateBagScrollBars = false;

        GUIGlobalEvent.Instance().OnRefreshAstrologyCurTower -= RefreshCurLayerInfo;
        GUIGlobalEvent.Instance().OnRefreshAstrologyVipInfo -= RefreshVipInfp;
        GUIGlobalEvent.Instance().OnRefreshAstrologyBagCount -= RefreshBagStarAndChipCount;
        GUIGlobalEvent.Instance().OnSetStarToAstrologyZone -= SetStarToAstrologyZone;
        GUIGlobalEvent.Instance().OnRefreshAstrologyChirpInfo -= RefreshChirtUsedInfo;
        GUIGlobalEvent.Instance().OnBackNextAstrologyData -= RefreshShowData;
        GUIGlobalEvent.Instance().OnCancelUIAutoAstrology -= this.HandleCancelUIAutoAstrology;
        GUIGlobalEvent.Instance().OnCleanUpAstrologyBagCallback -= this.CleanUpCallback;
        GlobalEvent.Instance().OnVipTotalChargeChangeDelegate -= VIPChangeEvent;

        if (m_accessor.scollPanel.GetComponent<UIPanel>() != null)
        {
            m_accessor.scollPanel.GetComponent<UIPanel>().onClipMove -= OnScrollClipMove;
        }
        base.DestroyMenuProc();
    }

    protected override bool NeedModal
    {
        get
        {
            return false;
        }
    }

    protected override void OnShowActive()
    {
        base.OnShowActive();
        // VIP gating is re-checked each time the menu is shown.
        RefreshVIPAutoFunction();
    }


    /// <summary>
    /// 初始化UI
    /// </summary>
    void InitUI()
    {

        // The menu opens on the tower view with an empty info panel.
        CurShowRoot = m_accessor.m_AstrologyTowerRoot;
        RefreshShowData(null, null);


        UIEventListener listener = UIEventListener.Get(m_accessor.m_pressBtn.gameObject);

        // Holding the press button shows a tooltip whose text OnPressEvent rebuilds from the
        // equipped stars.
        PressHint hint = PressHint.Get(m_accessor.m_pressBtn, m_accessor.m_pressVisitor, m_accessor.m_pressVisitor.mTrans, OnPressEvent);
        listener.onPress = hint.OnPressEvent;
    }

    private void OnPressEvent()
    {
        m_accessor.m_pressVisitor.labels[0].text = GetCurEuqipInfos();
        GUIHelper.AdaptionByLabel(Vector3.zero, m_accessor.m_pressVisitor.sprites[0], m_accessor.m_pressVisitor.labels[0], 20, 20);
    }

    /// <summary>
    /// Builds one coloured entry per equipped star in unlocked slots: name and level, then each
    /// attribute name with its value scaled for display and truncated to int.
    /// </summary>
    private string GetCurEuqipInfos()
    {
        string str = string.Empty;
        bool nullStr = true;
        // temp records the slot index of the last written entry once that index is non-zero; a
        // newline goes before an entry only when temp already held a non-zero index.
        int temp = 0;
        for (int i = 0, max = ChartCount; i < max; i++)
        {
            AstrologyEquipSlot slot = m_astrologyEquip.GetSlot((E_AstrologyEquipSlotIndex)(i));
            if (slot != null && !slot.MIsLock)
            {
                AstrologyData data = slot.RealItem;
                if (data != null)
                {
                    if (temp != i)
                    {
                        if (temp != 0)
                        {
                            str += "\n";
                        }
                        temp = i;
                    }
                    
                    str += GUIHelper.SetQulityItemColor(data.name + "Lv" + data.level, (int)data.cfg.quality);
                    str += GUIHelper.ConvertProperty((int)data.cfg.attributeType1);
                    int value1 = (int)PropertyForShow.scaleProperty(data.cfg.attributeValue1, E_PropertyScaleType.ASTROLOGY, (uint)(int)data.cfg.attributeType1, 0, 0);
                    str += "+" + value1;
                    str += GUIHelper.ConvertProperty((int)data.cfg.attributeType2);
                    int value2 = (int)PropertyForShow.scaleProperty(data.cfg.attributeValue2, E_PropertyScaleType.ASTROLOGY, (uint)(int)data.cfg.attributeType2, 0, 0);
                    str += "+" + value2;
                    if (nullStr)
                    {
                        nullStr = false;
                    }
                }
            }
        }
        // With nothing equipped, the text tells apart no unlocked slots (curAllLimitSlot of -1 or
        // 0) from unlocked but empty slots.
        if (nullStr)
        {
            if (curAllLimitSlot <= 0)
            {
                str = GUIHelper.ParseStringTable(1050263);
            }
            else
            {
                str = GUIHelper.ParseStringTable(1050264);
            }
        }
        return str;
    }

    int GetBagStarCount()
    {
        return m_astrologyBag.GetAllStarCount();
    }

    int GetEquipStarCount()
    {
        return m_astrologyEquip.GetAllStarCount();
    }

    public Transform CurShowRoot
    {
        get
        {
            return m_curShowRoot;
        }
        set
        {
            // Switching roots hides the previous one and shows the new one; assigning the root
            // already shown does nothing.
            if (m_curShowRoot != value)
            {
                if (m_curShowRoot != null)
                    SetRoot(m_curShowRoot, false);

                m_curShowRoot = value;
                SetRoot(m_curShowRoot, true);
            }
        }
    }

    void SetRoot(Transform target, bool show)
    {
        if (show)
            GUIHelper.ShowTransform(target);
        else
            GUIHelper.HideTransform(target);
    }




    void HighlightCurTowerLayer(int layer)
    {
        // The layer is stored and applied after a 0.05 s delay; the coroutine reads lastLayer when
        // it runs, so rapid calls all end up showing the latest layer.
        lastLayer = layer;

        SetCurProbabilityPos();
    }

    void SetCurProbabilityPos()
    {
        StartCoroutine(SetProbabilityRootPos());
    }

    private IEnumerator SetProbabilityRootPos()
    {
        yield return new WaitForSeconds(0.05f);
        SetProbability(lastLayer);
    }

    private void SetProbability(int layer)
    {
        // In auto mode the probability panel is left where it is (AstrologyBtnOnClick hides it)
        // and only the tower lights follow the layer. Layers 1 to 9 each have a fixed panel and
        // arrow position, and any other layer, such as 0, hides the panel.
        if (!AutoAstrology)
        {   
            switch (layer)
            {
                case 1:
                    SetProbilityPoses(new Vector3(47f, -195, 0), new Vector3(-74, 0, 0));
                    break;
                case 2:
                    SetProbilityPoses(new Vector3(28f, -120f, 0), new Vector3(-74, 8, 0));
                    break;
                case 3:
                    SetProbilityPoses(new Vector3(15f, -69f, 0), new Vector3(-74, 16, 0));
                    break;
                case 4:
                    SetProbilityPoses(new Vector3(9f, -38f, 0), new Vector3(-74, 32, 0));
                    break;
                case 5:
                    SetProbilityPoses(new Vector3(9f, 2f, 0), new Vector3(-74, 40, 0));
                    break;
                case 6:
                    SetProbilityPoses(new Vector3(0f, 43f, 0), new Vector3(-74, 48, 0));
                    break;
                case 7:
                    SetProbilityPoses(new Vector3(-7f, 70f, 0), new Vector3(-74, 56, 0));
                    break;
                case 8:
                    SetProbilityPoses(new Vector3(-28f, 91f, 0), new Vector3(-74, 64, 0));
                    break;
                case 9:
                    SetProbilityPoses(new Vector3(-38f, 118f, 0), new Vector3(-74, 72, 0));
                    break;
                default:
                    GUIHelper.HideTransform(m_accessor.m_probabilityRoot);
                    break;
            }
        }
        // set light
        SetTowerLight(layer);
    }

    void SetProbilityPoses(Vector3 root, Vector3 arrow)
    {
        m_accessor.m_probabilityArrow.localPosition = arrow;
        // Only root's y and z are applied; the panel's x is set to 47 for every layer.
        m_accessor.m_probabilityRoot.localPosition = new Vector3(47f, root.y, root.z);
    }

    void SetTowerLight(int curLayer)
    {
        // Lights layers up to curLayer: layer 3 gives index 2, so lights 0, 1 and 2 are on and the
        // rest off. Layer 0 or below turns all nine off, and m_TowerLights needs at least nine
        // entries.
        int index = curLayer - 1;
        bool isNull = index < 0;
        for (int i = 0; i < 9; i++)
        {
            if (isNull)
            {
                m_accessor.m_TowerLights[i].enabled = false;
            }
            else
            {
                m_accessor.m_TowerLights[i].enabled = (i <= index);
            }
            
        }
    }

    /// <summary>
    /// Chip count last reported by the server; the chip labels are set from it when chip effects
    /// land, not at report time.
    /// </summary>
    int cacheChipCount = 0;

    void RefreshCurLayerInfo(int curLayer, int[] quality, int[] value, int cost, int successProbability, bool playFX)
    {
        // quality and value are parallel arrays, and value entries are percentages; a zero value
        // leaves that quality out of the list. With playFX, a chip effect flies from the current
        // layer's light to the chip counter, and the counter label changes when the effect lands.
        tempCurLayer = curLayer;
        HighlightCurTowerLayer(curLayer);

        string msg = string.Empty;
        for (int i = 0; i < quality.Length; i++)
        {
            if (value[i] == 0)
                continue;
            msg += GetProbabilityStrs(quality[i], GetStrByQuality(quality[i]))
                      + GetProbabilityStrs(quality[i], value[i].ToString() + "%");
            msg += "\n";
        }
        m_accessor.m_probabilityLabel.text = msg;
        m_accessor.m_towerCostLabel.text = cost.ToString();
        m_accessor.m_towerSuccessPropability.text = successProbability.ToString() + "%";
        m_accessor.m_probabilityLayerLabel.text = string.Format(GUIHelper.ParseStringTable(1050265), curLayer);

        if (playFX)
        {
            GameObject fx = GUIHelper.PlayVFXByName("ui_zhanxing_01", m_accessor.m_AstrologyTowerRoot
                ,new Vector3(100, 100, 100)
                , GetFromPos(curLayer)
                + new Vector3(-141.33f, 0, 0)
                , 2);
            if (fx != null)
            {
                // The target is computed once and cached; Vector3.zero means not yet computed, and
                // DestroyMenuProc resets it.
                if (targetPos == Vector3.zero)
                {
                    targetPos
                        = m_accessor.ownAstrologyChipVFXTarget.localPosition
                        + new Vector3(-380, 159f, 0);
                }
                
                TweenPosition tp = TweenPosition.Begin(fx, 0.5f, targetPos);
                EventDelegate.Add(tp.onFinished, () => {
                    m_accessor.m_towerOwnChirtCount.text = cacheChipCount.ToString();
                    GameObject.Destroy(fx);
                }, true);
            }
        }
    }

    Vector3 targetPos = Vector3.zero;

    Vector3 GetFromPos(int layer)
    {
        // Start point for tower effects: the light of layers 1 to 9, otherwise the origin.
        if (layer <= 0 || layer > 9)
        {
            return Vector3.zero;
        }
        return m_accessor.m_TowerLights[layer - 1].transform.localPosition;
    }

    void RefreshVipInfp(int vipcostlimit, int viptargetLayer)
    {
        m_accessor.m_vipCostLabel.text = vipcostlimit.ToString();
        m_accessor.m_vipAstrologyTitle.text = string.Format(GUIHelper.ParseStringTable(1050266), viptargetLayer);
    }

    void RefreshVIPAutoFunction()
    {
        RefreshVIPAutoToggleState();
    }

    void VIPChangeEvent(uint vipLv)
    {
        RefreshVIPAutoToggleState();
    }

    
    /// <summary>
    /// 刷新VIP 自动6层小训
    /// </summary>
    void RefreshVIPAutoToggleState()
    {
        // Auto options unlock when the VIP config value for the player's level equals 1. The extra
        // toggle is usable only for targets beyond AutoSix, which are AutoSever, AutoEight and
        // AutoNine.
        bool open = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.OccupyStarLock, (int)VipManager.Instance().VipLevel) == 1;
        GUIHelper.SetButtonActive((open && m_autoType > EAutoType.AutoSix), m_accessor.vipAutoToggle.GetComponent<UIButton>());
        GUIHelper.SetButtonActive(open, m_accessor.m_vipAstrologyBtn.GetComponentsInChildren<UISprite>(), m_accessor.m_vipAstrologyBtn.GetComponentsInChildren<UILabel>(),
            m_accessor.m_vipAstrologyBtn.GetComponent<Collider>());

        m_accessor.vipAutoLabel.text = open ? string.Empty : GUIHelper.ParseStringTable(1050267);
        

        // While the feature is locked, a VIP badge for the first unlocking level is created once
        // next to the label; when the feature opens, the badge is destroyed.
        if (!open && img == null)
        {
            int needVip = GetVIPOpenLimit();
            img = VipImage.CreateVipImage(m_accessor.vipAutoLabel, (uint)(needVip), UIWidget.Pivot.Right, m_accessor.vipAutoLabel.depth, VipImage.Type.v);
        }
        else if (open && img != null)
        {
            GameObject.Destroy(img.gameObject);
        }
    }

    int GetVIPOpenLimit()
    {
        // Scans VIP levels 0 to 19 for the first whose config enables the feature; returns 0 if
        // none does.
        int temp = 0;
        for (int i = 0; i < 20; i++)
        {
            if (VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.OccupyStarLock, i) == 1)
            {
                temp = i;
                break;
            }
        }
        return temp;
        
    }

    bool getVipAutoSix()
    {
        // The toggle value is sent to BeginAstrology only for targets beyond AutoSix; lower
        // targets send false.
        if (m_autoType > EAutoType.AutoSix)
            return m_accessor.vipAutoToggle.value;
        else
            return false;
    }

    void AddStar(int index, AstrologyData data, bool playFX)
    {
        // Syncs one tower card with server data at index. An existing card is removed when data is
        // null, or otherwise gets the new name, level and star effect. A new card is created only
        // for non-null data. With playFX, the card is hidden while an effect flies to its grid
        // cell, then shown there.
        UIVisitor visitor = null;

        if (m_towerStar.ContainsKey(index))
        {
            //判定数据是否为空,若为空则删除信息卡
            if (data == null)
            {
                visitor = m_cacheStars.Find((UIVisitor x) => {
                    return x.Index == index;
                });
                m_towerStar.Remove(index);
                m_cacheStars.Remove(visitor);
                m_accessor.m_towerStarEX.Remove(visitor.mTrans);
            }
            else
            {
                m_towerStar[index] = data;
                visitor = m_cacheStars.Find((UIVisitor x) =>
                {
                    return x.Index == index;
                });
                visitor.labels[0].text = GUIHelper.SetQulityItemColor(data.name, (int)data.cfg.quality);
                visitor.labels[1].text = "Lv" + data.level;
                // The old star effect child is destroyed before the new one is attached, so one
                // effect stays under the icon.
                GameObject.Destroy(visitor.sprites[0].transform.GetChild(0).gameObject);
                // 负责替换星座的特效
                GUIHelper.AttachStarVFX(data.IconName, visitor.sprites[0].transform, data.cfg.quality);
            }
        }
        else
        {
            if (data == null)
            {
                return;
            }
            Transform obj = m_accessor.m_towerStarEX.Add(string.Empty, true, false);
            visitor = obj.GetComponent<UIVisitor>();
            // Clicking a card collects it through PickStar, the same path as a raycast touch.
            GUIHelper.RegistButtonEvent(visitor.gameObject, CacheStarClickEvent, false);
            visitor.indexStr = "CacheStar_";
            visitor.Index = index;
            visitor.labels[0].text = GUIHelper.SetQulityItemColor(data.name, (int)data.cfg.quality);
            visitor.labels[1].text = "Lv" + data.level;
            GUIHelper.AttachStarVFX(data.IconName, visitor.sprites[0].transform, data.cfg.quality);
            m_towerStar[index] = data;
            m_cacheStars.Add(visitor);
        }

        if (playFX && visitor != null)
        {
            GUIHelper.ShowActive(visitor.mTrans, false);

            GameObject fx = GUIHelper.PlayVFXByName("ui_zhanxing_01", m_accessor.m_AstrologyTowerRoot
                , new Vector3(100f, 100f, 100f)
                , GetFromPos(tempCurLayer)
                + new Vector3(-141.33f, 0, 0)
                , 2);
            if (fx != null)
            {
                // The star's list index is its grid cell, and the effect flies there before the
                // card is shown.
                int uiIndex = m_cacheStars.IndexOf(visitor);
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("m_cacheStars uiIndex : " + uiIndex);
                }
                Vector2 standOffset = GetCacheStarPos(uiIndex);
                Vector3 endPos = (Vector3)standOffset;
                // Effect destination is the card's cell offset plus a fixed offset to the card
                // grid in the effect's parent space.
                Vector3 destPos = new Vector3(150f, 218.6f, 0f) + endPos;
                TweenPosition tp = TweenPosition.Begin(fx, 0.5f, destPos);

                EventDelegate.Add(tp.onFinished, () =>
                {
                    GUIHelper.ShowActive(visitor.mTrans, true);
                    visitor.mTrans.localPosition = endPos;
                    GameObject.Destroy(fx);
                }, true);
            }
        }
    }

    Vector2 GetCacheStarPos(int uiIndex)
    {
        // Four columns 85 units apart, with rows going down: index 5 gives row 1, column 1, so
        // (85, -85).
        int row = (int)((float)uiIndex / 4);
        int col = uiIndex % 4;
        return new Vector2(col * 85, row * -85);
    }

    void CacheStarClickEvent(GameObject go)
    {
        PickStar(go.transform);
    }



    string GetStrByQuality(int quality)
    {
        // Label text for qualities 1 to 4; any other value yields an empty string.
        switch (quality)
        {
            case 1:
                return GUIHelper.ParseStringTable(1050268);
            case 2:
                return GUIHelper.ParseStringTable(1050269);
            case 3:
                return GUIHelper.ParseStringTable(1050270);
            case 4:
                return GUIHelper.ParseStringTable(1050271);
        }
        return string.Empty;
    }


    string GetProbabilityStrs(int quliaty, string msg)
    {
        return GUIHelper.SetQulityItemColor(msg, quliaty);
    }

    void InitTowerLayes()
    {
        // Builds one slider page per m_TowerAuto caption and starts on page 0, which
        // CheckSliderPager maps to Normal.
        Transform[] storeRoots = new Transform[m_TowerAuto.Length];

        for (int i = 0, max = m_TowerAuto.Length; i < max; i++)
        {
            Transform temp = m_accessor.m_autoLabelEx.Add(string.Empty, false, false);
            UILabel lab = temp.GetComponent<UILabel>();
            lab.text = m_TowerAuto[i];
            storeRoots[i] = temp;
        }

        m_accessor.m_autoLabelEx.transform.parent.GetComponent<UIPanel>().Refresh();
        m_accessor.m_autoLabelEx.repositionNow = true;

        UIEventListener listener = UIEventListener.Get(m_accessor.m_sliderDragGo);
        listener.onDrag = m_accessor.m_sliderPager.OnSliderPageDragEvent;

        //固定显示第一个层次
        m_accessor.m_sliderPager.Init(storeRoots, null, null, null);
        // Both move directions re-read the page index, so m_autoType follows the page on screen.
        m_accessor.m_sliderPager.OnMoveLeft = CheckSliderPager;
        m_accessor.m_sliderPager.OnMoveRight = CheckSliderPager;
        m_accessor.m_sliderPager.SetCurIndex(0);

        CheckSliderPager();
    }

    void CheckSliderPager()
    {
        // The page index becomes the auto type directly. Normal shows the single-roll caption, and
        // the other pages show the start or stop caption for auto mode.
        m_autoType = (EAutoType)m_accessor.m_sliderPager.curIndex;

        if (m_autoType == EAutoType.Normal)
        {
            m_accessor.m_astrologyVisitor.labels[0].text = GUIHelper.ParseStringTable(1050179);
        }
        else
        {
            SetAutoAstrologyBtnName();
        }
        RefreshVIPAutoToggleState();
    }

    void SetAutoAstrologyBtnName()
    {
        m_accessor.m_astrologyVisitor.labels[0].text = AutoAstrology ?
                GUIHelper.ParseStringTable(1050272) : GUIHelper.ParseStringTable(1050273);
    }

    void ActiveAstrologyBtn(bool active)
    {
        GUIHelper.SetButtonActive(active, m_accessor.m_astrologyVisitor.buttons[0]);
    }

    /// <summary>
    /// Picks started but not yet sent to the bag; CheckBagCount adds it to the bag count so stars
    /// still flying count toward the limit.
    /// </summary>
    int temp = 0;// 吸取的星座数目

    private IEnumerator PickChipAnimation(Transform target)
    {
        // A negative leftover is clamped to 0 first, so the batch in CheckRemoveStar waits for
        // exactly the picks now in flight.
        if (pickCount < 0)
            pickCount = 0;

        this.pickCount++;
        temp++;
        float tempDur = 0.25f;
        // The card flies and shrinks to half size toward the bag over 0.25 s; it is queued in
        // m_removeList now, and CheckRemoveStar runs when the flight ends.
        TweenPosition tp = TweenPosition.Begin(target.gameObject, tempDur, m_bagPosition);
        TweenScale.Begin(target.gameObject, tempDur, new Vector3(0.5f, 0.5f, 1f));

        m_removeList.Add(target.GetComponent<UIVisitor>());
        
        EventDelegate.Add(tp.onFinished, () =>
        {
            target.gameObject.SetActive(false);
            CheckRemoveStar();
            GUISFXHelper.PlaySFX(E_SfxType.xingzuo_fenjie);
        }, true);

        yield return null;
    }

    List<UIVisitor> m_removeList = new List<UIVisitor>();

    void CheckRemoveStar()
    {
        // Only when the last in-flight pick lands are all queued stars removed from the tower maps
        // and list and sent in one PickStarToBag call, after which temp is reset. Example: three
        // quick picks raise pickCount to 3, and the batch goes out when the third tween finishes.
        if ((pickCount -= 1) <= 0 && m_removeList.Count > 0)
        {
            AstrologyData[] data = new AstrologyData[m_removeList.Count];
            int tempIt = 0;
            foreach (UIVisitor uv in m_removeList)
            {
                data[tempIt++] = m_towerStar[uv.Index];
                m_towerStar.Remove(uv.Index);
                m_cacheStars.Remove(uv);
                m_accessor.m_towerStarEX.Remove(uv.mTrans);
            }

            GUIGlobalEventHandler.Instance().PickStarToBag(data);
            m_removeList.Clear();
            temp = 0;
        }
    }

    void Update()
    {
        // Touch pick: while the primary button or touch is held and no auto run is active, a ray
        // up to 1000 units is cast, and a hit tagged StarPickable is picked unless the newbie
        // guide is showing. Multi-touch input is ignored.
        if (mCamera == null)
            return;
        if (Input.touchCount > 1)
            return;
        if (AutoAstrology)
            return;
        
        
        if (Input.GetMouseButton(0))
        {
            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000) && hit.transform.tag == "StarPickable" && !ComponentSingleton<NewbieUI>.Ins.IsShow)
            {
                PickStar(hit.transform);
            }
        }
    }


    int pickCount = 0;

    /// <summary>
    /// 选择星团
    /// </summary>
    /// <param name="star"></param>
    void PickStar(Transform star)
    {
        if (ComponentSingleton<MSGBoxUI>.Ins.IsShow)
            return;
        // The card's anim state guards against picking the same card twice while it is flying.
        UIAnimVisitor visitor = star.GetComponent<UIAnimVisitor>();
        if (visitor.mType == UIAnimVisitor.Type.Playing)
            return ;

        visitor.mType = UIAnimVisitor.Type.Playing;

        // When the bag is full, the state stays Playing until the player confirms the message,
        // which sets it back to Ready and clears temp.
        if (!CheckBagCount())
        {
            Helper.showOpMsgWithOK(1006011, () => {
                visitor.mType = UIAnimVisitor.Type.Ready;
                temp = 0;
            });
            return;
        }
        StartCoroutine(PickChipAnimation(star));
    }

    bool CheckBagCount()
    {
        // Counts both stored stars and picks in flight: 28 in the bag plus 2 flying makes 30, so a
        // further pick is refused.
        if (temp + m_bagStarCount >= BAGLIMIT)// 达到上限
        {
            return false;
        }
        return true;
    }

    bool firstInit = true;

    void RefreshBagStarAndChipCount(int count, int chipCount, bool upgrade = false)
    {
        // Counts are cached on every report, but the chip labels are written here only on the
        // first report and after an upgrade; other changes reach the labels through effect
        // callbacks or view switches.
        m_bagStarCount = count;
        cacheChipCount = chipCount;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("cacheChipCount : " + cacheChipCount  + "-=-= m_bagStarCount : " +  m_bagStarCount);
        }

        if (firstInit || upgrade)
        {
            firstInit = false;
            m_accessor.m_ownChipCount.text = chipCount.ToString();
            m_accessor.m_towerOwnChirtCount.text = chipCount.ToString();
        }
    }

    bool showAutoStrologyHint = false;
    public bool CheckAutoStrologyHint()
    {
        // Returns true while auto-rolling so callers abort their action. It cancels the run on the
        // server and asks the player: confirming ends auto mode, and declining restarts it toward
        // the same target layer with the same VIP setting.
        if (AutoAstrology)
        {
            // While this flag is set, HandleCancelUIAutoAstrology ignores cancel events, so the UI
            // stays in auto mode until the player answers.
            this.showAutoStrologyHint = true;
            GUIGlobalEventHandler.Instance().CancelAstrology();
            Helper.ShowOpMsgWithOkAndCancel(1006012, ()=>{
                this.showAutoStrologyHint = false;
                AutoAstrology = false;

                GUIGlobalEventHandler.Instance().CancelAstrology();

            }, 
            ()=>{
                this.showAutoStrologyHint = false;
                GUIGlobalEventHandler.Instance().BeginAstrology((int)m_autoType + 1, getVipAutoSix());
            });
        }
        return AutoAstrology;
    }

    void HandleCancelUIAutoAstrology()
    {
        // Ends auto mode in the UI, restores the start caption and redraws the probability panel
        // for the current layer.
        if (this.showAutoStrologyHint)
        {
            return;
        }

        AutoAstrology = false;
        SetAutoAstrologyBtnName();
        HighlightCurTowerLayer(tempCurLayer);
    }

    #endregion

    #region starChirt

    void InitChirt()
    {
        // Reads each slot's open level from config, using -1 when no config exists.
        if (openLevels == null)
        {
            openLevels = new int[ChartCount];
        }
        for (int i = 0; i < ChartCount; i++)
        {
            uint index = (uint)i;
            AstrologyHoleConfig config = AstrologyConfigManager.Instance().GetAstrologyHoleConfigFromCSV(index);
            if (config == null)
            {
                openLevels[i] = -1;
            }
            else
            {
                openLevels[i] = (int)config.openLevel;
            }
        }

        if (m_astrologyEquip == null)
        {
            m_astrologyEquip = new AstrologyEquipHandler();
        }

        int maxSlot = mChirtNames.Length;
        AstrologyEquipSlot[] array = m_accessor.m_chirt.GetComponentsInChildren<AstrologyEquipSlot>();
        // Binds the first 12 AstrologyEquipSlot children, in hierarchy order, to slot indices 0 to
        // 11 and locks each with its open level.
        for (int i = 0; i < maxSlot; i++)
        {
            AstrologyEquipSlot slot = array[i];
            slot.mSlotType = (E_AstrologyEquipSlotIndex)i;
            slot.mHandler = m_astrologyEquip;
            slot.OnChangeAction = this.OnStarChangeEvent;
            slot.OnClickItem = this.RequestShowItemInfo;
            slot.SetLock(openLevels[i], true);
            m_astrologyEquip.AddSlot(slot);
        }

        // The optional background slot shares the handler and change callback and is set unlocked.
        if (m_accessor.m_BGSlot != null)
        {
            m_accessor.m_BGSlot.mHandler = this.m_astrologyEquip;
            m_accessor.m_BGSlot.OnChangeAction = this.OnStarChangeEvent;
            m_accessor.m_BGSlot.SetLockValue(false);
        }
    }

    void InitStarbag()
    {
        if (m_astrologyBag == null)
        {
            m_astrologyBag = new AstrologyBagHandler();
        }
        // Creates the 30 bag slots, named BagStar_00 to BagStar_29, each wired to the shared
        // handler and callbacks.
        for (int i = 0; i < BAGLIMIT; i++)
        {
            Transform obj = m_accessor.m_chirtBagEX.Add(string.Empty, false, false);
            AstrologyBagSlot slot = obj.GetComponent<AstrologyBagSlot>();
            slot.mIndex = i;
            obj.name = string.Format("BagStar_{0:D2}", i);
            slot.mHandler = m_astrologyBag;
            slot.OnCheckIsEquiped = this.HandleCheckStarIsEquiped;
            slot.OnChangeAction = this.OnStarChangeEvent;
            slot.OnClickItem = this.RequestShowItemInfo;
            slot.scrollView = m_accessor.m_bagScrollView;
            m_astrologyBag.AddSlot(slot);
        }
        m_accessor.m_chirtBagEX.repositionNow = true;
    }

    //~~~~~~~~~~ 装备星座面板相关逻辑 ~~~~~~~~~~

    void OnStarChangeEvent(AstrologySlot _dropSlot, AstrologySlot _itemSlot)
    {
        // Drop handler shared by bag and equip slots. The dragged star's region is recorded now
        // and read again after 0.1 s, and only a change of region is reported as a move. If both
        // slots are empty, nothing happens.
        AstrologyData dropItem = _dropSlot.RealItem;
        AstrologyData item = _itemSlot.RealItem;

        if (dropItem == null && Logger.ms_bEnabled)
        {
            Logger.Log("*/*/*/*/*/*/* dropItem is null!");
        }
        // A null star maps to region value 0.
        AstrologyData.Region _startDropRegion = (dropItem == null ? 0 : dropItem.mRegion);
        int _dropItemID = _dropSlot.SlotIndex;
        int _itemSlotID = _itemSlot.SlotIndex;


        // tempBagIndex takes the item slot's index when the star started in the bag, and the drop
        // slot's index when it started equipped.
        if (dropItem == null && item == null)
        {
            return;
        }
        else if (_startDropRegion == AstrologyData.Region.Bag)
        {
            this.tempBagIndex = _itemSlotID;
        }
        else if (_startDropRegion == AstrologyData.Region.Equip)
        {
            this.tempBagIndex = _dropItemID;
        }

        if (Logger.ms_bEnabled)
        {
            Logger.Log("tempBagIndex : " + tempBagIndex);
        }

        StartCoroutine(HandlerItemsChangeEvent(dropItem, item, _dropItemID, _itemSlotID, _startDropRegion));  
    }

    private int tempBagIndex = 0;
    private IEnumerator HandlerItemsChangeEvent(AstrologyData _dropItem, AstrologyData _item, 
        int _dropSlotID, int _itemSlotID,
        AstrologyData.Region _startDropRegion)
    {
        yield return new WaitForSeconds(0.1f);
        // The same region after the delay means the slots did not move the star across regions, so
        // nothing is sent.
        AstrologyData.Region endDropRegion = (_dropItem == null ? 0 : _dropItem.mRegion);
        if (endDropRegion == _startDropRegion)
        {
            yield break;
        }

        if (Logger.ms_bEnabled)
        {
            Logger.Log("Success");
        }

        AstrologyData tempEquip = null;
        AstrologyData tempBag = null;

        int tempIndex = 0; 
        int tempDropIndex = 0;

        // For a move into equip, the start index is the now-equipped star's own Index, or the item
        // slot id if that slot is empty. For a move into the bag, the end index is the equipped
        // star's Index, or the bag's free server index.
        if (endDropRegion == AstrologyData.Region.Equip)
        {
            tempEquip = m_astrologyEquip.GetSlot((E_AstrologyEquipSlotIndex)_dropSlotID).RealItem;
            tempBag = m_astrologyBag.GetSlot(_itemSlotID).RealItem;
            tempIndex = tempEquip != null ? tempEquip.Index : _itemSlotID;
            tempDropIndex = _dropSlotID;
        }
        else if (endDropRegion == AstrologyData.Region.Bag)
        {
            tempEquip = m_astrologyEquip.GetSlot((E_AstrologyEquipSlotIndex)_itemSlotID).RealItem;
            tempBag = m_astrologyBag.GetSlot(_dropSlotID).RealItem;
            tempIndex = _itemSlotID;
            tempDropIndex = tempEquip != null ? tempEquip.Index : m_astrologyBag.GetNullServerIndex();
        }

        Logger.Log(string.Format("_startRegion : {0}  , _startIndex : {1} , endDropRegion : {2} , _EndIndex : {3}", _startDropRegion.ToString(), tempIndex.ToString(), endDropRegion.ToString(), tempDropIndex.ToString()));
        //startIndex 需要从Bag的服务器index计算 _EndIndex需要计算从butIndex或者 -1
        GUIGlobalEventHandler.Instance().AstrologyPositionChange(_startDropRegion, 
            tempIndex, endDropRegion, tempDropIndex, this.tempBagIndex);
        
        RefreshShowItemInfo();
    }


    #endregion

    #region starInfo

    bool HandleCheckStarIsEquiped(AstrologyData data)
    {
        // Asks the equip handler whether a star of this type is equipped; bag slots use the answer
        // to mark their stars.
        if (m_astrologyEquip == null || data == null)
            return false;

        return m_astrologyEquip.CheckEquipStar(data.mType);
    }

    /// <summary>
    /// 请求星座信息
    /// </summary>
    /// <param name="data"></param>
    void RequestShowItemInfo(AstrologyData data)
    {
        // Null clears the info panel at once; otherwise the star is remembered and the server is
        // asked for its next-level data, which comes back through RefreshShowData.
        if (data == null)
        {
            RefreshShowData(null, null);
            return;
        }
        m_curShowData = data;
        GUIGlobalEventHandler.Instance().RequestAstrologyNextData(m_curShowData);
    }
    /// <summary>
    /// 刷新当前
    /// </summary>
    void RefreshShowItemInfo()
    {
        RequestShowItemInfo(m_curShowData);
    }

    /// <summary>
    /// 刷新星座详情数据
    /// </summary>
    /// <param name="curData"></param>
    /// <param name="nextData"></param>
    void RefreshShowData(AstrologyData curData, AstrologyData nextData)
    {
        // The name line is coloured by quality and followed by both attribute bonuses in NGUI
        // colour tags, with values truncated to int.
        m_curShowData = curData;

        bool noneData = curData == null;

        GUIHelper.ShowActive(m_accessor.m_starInfotRoot, !noneData);
        GUIHelper.ShowActive(m_accessor.m_starNoneRoot, noneData);
		if (curData != null)
		{
			string name = GUIHelper.SetQulityItemColor(m_curShowData.name + "Lv" + m_curShowData.level, (int)m_curShowData.cfg.quality);
            float value1 = PropertyForShow.scaleProperty(m_curShowData.cfg.attributeValue1, E_PropertyScaleType.ASTROLOGY, (uint)(int)m_curShowData.cfg.attributeType1, 0, 0);
            float value2 = PropertyForShow.scaleProperty(m_curShowData.cfg.attributeValue2, E_PropertyScaleType.ASTROLOGY, (uint)(int)m_curShowData.cfg.attributeType2, 0, 0);

			name += " [FFECB4]+" + (int)value1;
			name += "[-][FFC766]" + GUIHelper.ConvertProperty((int)m_curShowData.cfg.attributeType1);
			name += " [FFECB4]+" + (int)value2;
			name += "[-][FFC766]" + GUIHelper.ConvertProperty((int)m_curShowData.cfg.attributeType2);
			m_accessor.m_info_name.text = name;

			m_accessor.m_info_decompose.text = "x" + m_curShowData.cfg.decomposedNum;

			// The upgrade section and button appear only when a next level exists.
			if (nextData == null)
			{
				m_accessor.m_info_upgradeRoot.gameObject.SetActive(false);
				SetUpgradeBtnActive(false);
			}
			else
			{
				m_accessor.m_info_upgradeRoot.gameObject.SetActive(true);
				SetUpgradeBtnActive(true);

				m_accessor.m_info_upgradeNeed.text = "x" + m_curShowData.cfg.upgradeNeedNum;
			}

			// Decomposition is enabled only for stars in the bag.
			GUIHelper.SetButtonActive(curData.mRegion == AstrologyData.Region.Bag, m_accessor.m_info_decompse.GetComponent<UIButton>());
			SetHighlight();
		}
		else
		{
			HideHighlight();
		}
    }

    void SetHighlight()
    {
        // Moves the shared highlight under the slot holding the shown star, using bagIndex as the
        // slot index in either region. Nothing moves if that slot is missing.
        if (m_curShowData == null) return;

        Transform p = null;
        if (m_curShowData.mRegion == AstrologyData.Region.Equip)
        {
            AstrologyEquipSlot curSlot = m_astrologyEquip.GetSlot((E_AstrologyEquipSlotIndex)m_curShowData.bagIndex);
            if (curSlot != null)
                p = curSlot.m_starroot.transform;
        }
        else if (m_curShowData.mRegion == AstrologyData.Region.Bag)
        {
            AstrologyBagSlot curSlot = m_astrologyBag.GetSlot(m_curShowData.bagIndex);
            if (curSlot != null)
                p = curSlot.m_starroot.transform;
        }
        if (p != null)
        {
            GUIHelper.ShowActive(this.mAHightlight.transform, true);
            Transform t = this.mAHightlight.transform;
            t.parent = p;
            // Bag slots centre the highlight; equip slots raise it by 11.75 units.
            if (m_curShowData.mRegion == AstrologyData.Region.Bag)
                t.localPosition = Vector3.zero;
            else
                t.localPosition = new Vector3(0f, 11.75f, 0f);
            t.localScale = Vector3.one;
        }
    }

    public void DelaySetHighlight()
    {
        // Re-applies the highlight 0.1 s later, after the slots have taken their new contents.
        StartCoroutine(DelayShowHighlight());
    }

    private IEnumerator DelayShowHighlight()
    {
        yield return new WaitForSeconds(0.1f);
        SetHighlight();
    }

    public void DragingHideHighlight()
    {
        // Hides the highlight while the star being dragged is the one shown in the info panel.
        if (this.mAHightlight != null
            && AstrologySlot.s_DrageAstrology != null
            && m_curShowData == AstrologySlot.s_DrageAstrology)
        {
            HideHighlight();
        }
    }

    void HideHighlight()
    {
        if(this.mAHightlight != null)
            GUIHelper.ShowActive(this.mAHightlight.transform, false);
    }

    GameObject m_aHightlight = null;
    GameObject mAHightlight
    {
        get
        {
            // Loaded on first use under the probability root and kept hidden until SetHighlight
            // places it.
            if (m_aHightlight == null)
            {
                m_aHightlight = GUIHelper.LoadMenuComponent("AstrologyHighlight", m_accessor.m_probabilityRoot, this.gameObject, 0);
                if (m_aHightlight != null)
                {
                    GUIHelper.ShowActive(m_aHightlight.transform, false);
                }
            }
            return m_aHightlight;
        }
    }

    #endregion


    /// <summary>
    /// 获取空的装备栏槽位的同时
    /// </summary>
    /// <returns></returns>
    public GameObject GetEmptyEquipSlot()
    {
        // Returns null before InitChirt has created the equip handler.
        if (m_astrologyEquip != null)
        {
            return m_astrologyEquip.GetNullSlot();
        }
        return null;
    }

    public GameObject GetValidAstrologyBagSlot()
    {
        if (m_astrologyBag != null)
        {
            return m_astrologyBag.GetValidSlot();
        }
        return null;
    }

    //================================================
    // 滑动的时候调用刷新Scroll
    //================================================
    public void ScrollUpdate()
    {
        // Hides the star graphic of each bag slot whose name label has scrolled outside y -186 to
        // 224 and shows it again inside that band.
        for (int i = 0; i < BAGLIMIT; i++)
        {
            Vector3 offset = GUIHelper.GetOffset(m_astrologyBag.GetSlot(i).m_name.transform);
            if (offset.y > 224f || offset.y < -186)
            {
                m_astrologyBag.GetSlot(i).m_starroot.gameObject.SetActive(false);
            }
            else
            {
                m_astrologyBag.GetSlot(i).m_starroot.gameObject.SetActive(true);
            }
        }
    }

    //~~~~~~~~~~ 按钮面板相关逻辑 ~~~~~~~~~~

    void SetUpgradeBtnActive(bool active)
    {
        GUIHelper.SetButtonActive(active, m_accessor.m_info_upgradeBtn.GetComponent<UIButton>());
    }

    void RefreshChirtUsedInfo(int curUsed, int allLimit)
    {
        if (m_astrologyEquip != null)
        {
            // The server's unlocked-slot count becomes the equip limit, and slots 0 to allLimit-1
            // are unlocked; for example, allLimit 4 unlocks slots 0 to 3. This method only unlocks
            // and never locks a slot.
            m_astrologyEquip.equipCountLimit = allLimit;
        }

        for (int i = 0; i < allLimit; i++)
        {
            UnLockChirt(i);
        }
        if (allLimit != this.curAllLimitSlot)
        {
            this.curAllLimitSlot = allLimit;
        }
    }

    void UnLockChirt(int index)
    {
        AstrologyEquipSlot slot = m_astrologyEquip.GetSlot((E_AstrologyEquipSlotIndex)index);
        // Only slots that are locked are changed, and missing slot indices are skipped.
        if (slot != null && slot.MIsLock)
        {
            slot.SetLock(0, false);
        }
    }

    void SetStarToAstrologyZone(int index, AstrologyData.Region region, AstrologyData data, bool isDec)
    {
        // Routes a server star update by region. For the bag, isDec marks a decomposition: a chip
        // effect flies from the slot to the chip counter, which updates on arrival, and the
        // highlight is hidden if no star is shown.
        if (region == AstrologyData.Region.Bag)
        {
            m_astrologyBag.SetStarToSlot(index, data);
            if (isDec)
            {
                

                GameObject fx = GUIHelper.PlayVFXByName("ui_zhanxing_01", m_accessor.m_AstrologyBagRoot, new Vector3(100, 100, 100)
                    , m_astrologyBag.GetSlot(index).transform.localPosition + new Vector3(37.59f, 156.1f, 0f), 2);
                if (fx != null)
                {
                    TweenPosition tp = TweenPosition.Begin(fx, 0.5f, new Vector3(226.2f, 201.3f, 0f));
                    EventDelegate.Add(tp.onFinished, () =>
                    {
                        m_accessor.m_ownChipCount.text = cacheChipCount.ToString();
                        GameObject.Destroy(fx);
                    }, true);
                }

                if (m_curShowData == null)
                    HideHighlight();
            }

        }
        else if (region == AstrologyData.Region.Equip)
        {
            // After an equip change, bag slots re-check which of their stars are equipped.
            m_astrologyEquip.SetDataToSlot((E_AstrologyEquipSlotIndex)index, data);
            m_astrologyBag.CheckAllIsEquipedInBag();
        }
        else if (region == AstrologyData.Region.Cache)
        {
            // For tower cards, isDec is passed on as AddStar's effect flag.
            AddStar(index, data, isDec);
        }
    }

    void GetChipBtnOnClick()
    {
        // Collecting all tower stars is blocked while auto-rolling.
        if (AutoAstrology)
            return;
        GUIGlobalEventHandler.Instance().PickTowerStar();
    }

    void AstrologyBtnOnClick()
    {
        // One button serves three cases: it stops auto mode, rolls once in Normal mode with a
        // cooldown, or starts auto mode toward layer m_autoType + 1.
        if (AutoAstrology)
        {
            GUIGlobalEventHandler.Instance().CancelAstrology();
        }
        else
        {
            if (this.m_autoType == EAutoType.Normal)
            {
                SetAstrologyBtnCD();

                GUIGlobalEventHandler.Instance().BeginAstrology(0, false);
            }
            else
            {
                // Auto start is refused when the tower is already at or above the target. With
                // AutoFour (3) the target is 4, so layer 4 or higher shows a message instead.
                if (tempCurLayer >= (int)m_autoType + 1)
                {
                    Helper.showOpMsg(1006010);
                    return;
                }

                this.showAutoStrologyHint = false;
                AutoAstrology = true;
                // The probability panel stays hidden during auto mode, because SetProbability does
                // not place it then.
                GUIHelper.HideTransform(m_accessor.m_probabilityRoot);
                SetAutoAstrologyBtnName();
                GUIGlobalEventHandler.Instance().BeginAstrology((int)m_autoType + 1, getVipAutoSix());
            }
        }
    }

    void SetAstrologyBtnCD()
    {
        // Disables the button for GUIHelper.ButtonCDTime seconds and enables it again when the
        // cooldown ends.
        ActiveAstrologyBtn(false);
        TimeCoolDown.Begin(m_accessor.m_astrologyVisitor.mTrans.gameObject, (float)GUIHelper.ButtonCDTime).OnFinish = () =>
        {
            ActiveAstrologyBtn(true);
        };
    }

    public void MyAstrologyBtnOnClick()
    {
        // Blocked while auto-rolling; otherwise it asks for bag data, switches to the bag view and
        // shows the cached chip count.
        if (CheckAutoStrologyHint())
        {
            return;
        }

        GUIGlobalEventHandler.Instance().RequestAstrologyOpenMyBag();
        CurShowRoot = m_accessor.m_AstrologyBagRoot;
        GUIHelper.HideTransform(m_accessor.m_probabilityRoot);
        m_accessor.m_ownChipCount.text = cacheChipCount.ToString();
        if (!updateBagScrollBars)
        {
            updateBagScrollBars = true;
            m_accessor.scollPanel.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    public void DelayOpenAstrologyBag()
    {
        // Opens the astrology menu and then its bag view after a 0.2 s delay.
        StartCoroutine(handleDelayOpenAstrologyBag());
    }

    IEnumerator handleDelayOpenAstrologyBag()
    {
        yield return new WaitForSeconds(0.2f);
        Helper.QuickOpenMenu(E_COMMON_UI.ASTROLOGY);
        this.MyAstrologyBtnOnClick();
    }

    void VipAstrolotyBtnOnClick()
    {
        if (CheckAutoStrologyHint())
        {
            return;
        }
        GUIGlobalEventHandler.Instance().VipAstrology();
    }

    public void StarTowerBtnOnClick()
    {
        // Returns to the tower view, places the probability panel for lastLayer again and shows
        // the cached chip count.
        CurShowRoot = m_accessor.m_AstrologyTowerRoot;
        SetCurProbabilityPos();
        m_accessor.m_towerOwnChirtCount.text = cacheChipCount.ToString();
    }

    void BatchDecomponseBtnOnClick()
    {
        // Batch decompose is sent without a star. A shown star below quality 3 is then cleared
        // from m_curShowData, so later refreshes do not request it.
        GUIGlobalEventHandler.Instance().RequestAstrologyDecompose(null, true);
        if (m_curShowData != null && m_curShowData.cfg.quality < 3)
        {
            m_curShowData = null;
        }
    }

    void DecomponseBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestAstrologyDecompose(m_curShowData, false);
    }

    void UpgradeBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestAstrologyUpgrade(m_curShowData);
    }

    public void AddSlotBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestAddAstrologyChirpSlot();
    }

    void leftButtonOnClick()
    {
        // The left button calls MoveRight and the right button calls MoveLeft; each move then runs
        // CheckSliderPager.
        if (CheckAutoStrologyHint())
        {
            return;
        }
        m_accessor.m_sliderPager.MoveRight();
    }

    void rightButtonOnClick()
    {
        if (CheckAutoStrologyHint())
        {
            return;
        }
        m_accessor.m_sliderPager.MoveLeft();
    }

    void CleanUpBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestCleanUpAstrologyBag();
    }

    void CleanUpCallback()
    {
        // After the bag is tidied, the highlight moves to wherever the shown star now sits.
        this.SetHighlight();
    }
}
