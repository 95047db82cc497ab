/*
 * Drives the mining screen from server refresh events and a one-second timer. InitMenuProc resets
 * the counters, subscribes to the global refresh and rank events and binds the buttons;
 * DestroyMenuProc undoes the subscriptions and stops the timer and the buff countdown. Each
 * RefreshMineUIInfo event stores the status, rebuilds the reward table through _RefreshInfo,
 * lights the map icons through IntiMineMap and updates the panda buff button. In the mining state,
 * updatetime computes the elapsed work time, the chargeable overtime hours in m_ExpTime and the
 * treasure box state. It also requests fresh mine info every ten minutes. Stopping needs at least
 * 600 s of work and may ask the player to pay crystals for the overtime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//*******************************************************************
/// <summary>
///                  ***      挖矿界面 UI     ***
/// </summary>
//*******************************************************************

public class ScoopMineUI : UILogicBase<ScoopMineUI>
{
    // 金币物品ID
    const int GoldItemId = 65535;
    // 水晶物品ID
    const int CrystalItemId = 65530;

    /// <summary>
    /// Taken from uiCtrlObj in InitMenuProc; every other method dereferences it.
    /// </summary>
    MineAccessor m_accessor;

    //当前正在哪一层挖矿
    int m_CurrenMineCount = 0;
    // 挖矿开始时间
    double m_StartTime = 0.0f;
    // 挖矿收益经验时间
    int m_ExpTime = 0;
    // 挖矿多少时间物品满 /s
    int m_inbagFulltime = 0;
    // 挖矿是否超时
    bool m_isExcess = false;

    int itemsnumber = 0;
    // 工作时间
    int m_currworktime = 0;
    // 刷新时间
    int m_shuaxinshijian = 0;

    /// <summary>
    /// Status from the latest refresh event; the panda button only reacts while this is
    /// Scooping_Mine.
    /// </summary>
    CurMineStatus m_CurMineStatus;
    /// <summary>
    /// Countdown shown on the panda button label while buff time remains; it is stopped and nulled
    /// when bufftime drops to 0 or below, or when the menu is destroyed.
    /// </summary>
    TimeCoolDown m_bufftcd;
    /// <summary>
    /// True when the refresh reported no remaining buff time; showTip then shows base yields only,
    /// and when it is false showTip adds the buff bonus.
    /// </summary>
    bool m_isHavebyBuff = false;
    /// <summary>
    /// Set by the panda button and consumed by OnGetMineRankCallBack, which uses the buff once and
    /// clears it; cancelling the confirm dialog also clears it.
    /// </summary>
    bool isWantUseBuffer = false;
    /// <summary>
    /// When true, the next updatetime tick recomputes the box state and records the current
    /// ten-minute block.
    /// </summary>
    bool m_updateitembox = true;



    // 地图信息
    string[] mapsName = new string[]{"",GUIHelper.ParseStringTable(1050689) ,GUIHelper.ParseStringTable(1050690) ,GUIHelper.ParseStringTable(1050691) ,GUIHelper.ParseStringTable(1050692) ,GUIHelper.ParseStringTable(1050693) ,GUIHelper.ParseStringTable(1050694) ,GUIHelper.ParseStringTable(1050695) ,GUIHelper.ParseStringTable(1050696) ,GUIHelper.ParseStringTable(1050697) ,GUIHelper.ParseStringTable(1050698)};


    // 放 挖矿收益的 ui 列表
    List<GameObject> tablelist = new List<GameObject>();

    /// <summary>
    /// VIP-level free time; updatetime subtracts it from elapsed hours, so it is counted in hours.
    /// </summary>
    int getVipFreeTime()
    {
        uint currentVipLevel = VipManager.Instance().VipLevel;
        int vfc = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.TreasureFreeTime, (int)currentVipLevel);
        return vfc;
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuScoopMine; }
    }
    protected override bool GameCameraMark
    {
        get { return true; }
    }
    /// <summary>
    /// Every subscription made here is removed in DestroyMenuProc.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<MineAccessor>();
        }
        m_StartTime = 0.0f;
        m_ExpTime = 0;
        m_inbagFulltime = 0;
        m_isExcess = false;
        itemsnumber = 0;
        m_currworktime = 0;
        m_shuaxinshijian = 0;
        m_updateitembox = true;
        GUIGlobalEvent.Instance().OnRefreshMineUIInfo += RefreshMineUIInfo;
        GUIGlobalEvent.Instance().OnGetMineRankCallBack += OnGetMineRankCallBack;
        UIEventListener.Get(m_accessor.m_StartMineBtn).onClick = StartScoopMineBtnOnClick;
        UIEventListener.Get(m_accessor.m_StopMineBtn).onClick = StopScoopMineBtnOnClick;


        // The config value is multiplied by 3600, so it is read as hours and stored as seconds;
        // for example, 4 gives 14400 s.
        m_inbagFulltime = ((int)WorldParConfigManager.Instance().getParConfig(61u).parValue) * 3600;

        // Both panels and the animation stay hidden until the first refresh event decides which
        // one to show.
        m_accessor.m_MineInfoGo.SetActive(false);
        m_accessor.m_GainsInfoGo.SetActive(false);
        m_accessor.mineAnimi.SetActive(false);
        UIEventListener.Get(m_accessor.m_PandaBtn.gameObject).onClick = OnPandaBtnClick;
        isWantUseBuffer = false;

    }
    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnRefreshMineUIInfo -= RefreshMineUIInfo;
        GUIGlobalEvent.Instance().OnGetMineRankCallBack -= OnGetMineRankCallBack;
        m_CurrenMineCount = 0;
        // The one-second tick is started by _RefreshInfo, so it only needs cancelling when it is
        // running.
        if (IsInvoking("updatetime"))
        {
            CancelInvoke("updatetime");
        }
        if (m_bufftcd != null)
        {
            TimeCoolDown.StopTimeCoolDown(m_bufftcd);
            m_bufftcd = null;
        }
    }



    /// <summary>
    /// Only acts while mining. It sets the buff flag and then stops mining through
    /// StopScoopMineBtnOnClick with a null object. Past 600 s of work it first asks for
    /// confirmation, and cancelling clears the flag. Under 600 s, the stop handler raises the rank
    /// event, which uses the buff, and the null object suppresses its hint.
    /// </summary>
    private void OnPandaBtnClick(GameObject go)
    {
        if (m_CurMineStatus != CurMineStatus.Scooping_Mine)
        {
            return;
        }
        isWantUseBuffer = true;
        if (m_currworktime > 10 * 60)
        {
            ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(GUIHelper.ParseStringTable(1050685), GUIHelper.ParseStringTable(1050686), () =>
            {
                StopScoopMineBtnOnClick(null);
            }, GUIHelper.ParseStringTable(1050687), () =>
            {
                isWantUseBuffer = false;
            }); //确定 取消
        }
        else
        {
            StopScoopMineBtnOnClick(null);
        }
    }

    /// <summary>
    /// Uses the panda buff only if the panda button asked for it, so rank events from other causes
    /// do nothing here.
    /// </summary>
    private void OnGetMineRankCallBack()
    {
        if (isWantUseBuffer)
        {
            GUIGlobalEventHandler.Instance().UsePandaBuff();
            isWantUseBuffer = false;
        }
    }

    /// <summary>
    /// 退出挖矿地图
    /// </summary>
    void quitMineOnClick()
    {
        GUIGlobalEventHandler.Instance().quitMineUI();
    }
    /// <summary>
    /// 开始挖矿按钮委托
    /// </summary>
    /// <param name="go"></param>

    void StartScoopMineBtnOnClick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().StartScoopMine();
    }

    /// <summary>
    /// Has three paths. Over 600 s with overtime rewards, a dialog offers to pay m_num crystals:
    /// confirming stops with the crystals and cancelling stops without them. Over 600 s without
    /// overtime, it stops at once without crystals. Under 600 s, it raises the rank event and, for
    /// a real button press, shows a hint.
    /// </summary>
    void StopScoopMineBtnOnClick(GameObject go)
    {
        if (m_currworktime > 10 * 60)                // 10分钟后方可停止挖掘
        {
            if (m_isExcess)
            {
                int m_num = 0;
                // The cost is overtime hours times a config rate; for example, m_ExpTime 3 with a
                // rate of 5 gives 15. Zero or negative hours cost nothing.
                if (m_ExpTime > 0)
                {
                    m_num =m_ExpTime* (int)WorldParConfigManager.Instance().getParConfig(73u).parValue;
                }


                string str = StringTable.GetString(EStrCategory.OperationFeedback, 1040000);
                string content = string.Format(str, m_num);
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040001); //确认
                string str2 = StringTable.GetString(EStrCategory.OperationFeedback, 1040002); //取消
                ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(content, str, () =>
                {
                    GetMineRewar(true, m_num);
                }, str2,
                    () =>
                    {
                        GetMineRewar(false, 0);
                    });
                // Called right after the dialog opens, with the same crystal total.
                AutoBuyManager.Instance().ChargeCostTipByTotalCrystal((uint)m_num, true);
            }
            else
            {
                GetMineRewar(false, 0);
            }
        }
        else
        {
            GUIGlobalEvent.Instance().GetMineRankCallBack();
            // The panda button passes null, so it gets the rank event without the hint.
            if (go == null)
                return;
            string str = StringTable.GetString(EStrCategory.OperationFeedback, 1040003);
            ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(str);
        }
    }

    /// <summary>
    /// Both dialog choices and the no-overtime path end here, passing whether crystals are spent
    /// and how many.
    /// </summary>
    void GetMineRewar(bool consumeCrystal, int nums)
    {
        GUIGlobalEventHandler.Instance().StopScoopMine(consumeCrystal, nums);
    }
    /// <summary>
    /// 更新界面信息
    /// </summary>
    /// <param name="status"></param> 挖矿状态 true 工作，false 未工作
    /// <param name="mineid"></param> 地图层数
    /// <param name="goldcount"></param>地图可以获得的金币
    /// <param name="expcount"></param>挖矿水晶可以获得的经验
    /// <param name="outgoldcount"></param> 超出时间范围可以获得的金币
    /// <param name="outexpcount"></param>超出时间范围可以获得的经验
    /// <param name="inbagrewar"></param> 地图限时可以获得的物品奖励
    /// <param name="outbagrewar"></param> 超出时间的物品奖励
    /// <param name="startTime"></param> 开始挖矿的时间
    void RefreshMineUIInfo(CurMineStatus status, int mineid, int goldcount, int expcount, int outgoldcount, int outexpcount, Dictionary<int, int> inbagrewar, Dictionary<int, int> outbagrewar, ulong startTime, int bufftime)
    {
        m_CurMineStatus = status;
        StartCoroutine(_RefreshInfo(status, mineid, goldcount, expcount, outgoldcount, outexpcount, inbagrewar, outbagrewar, startTime));
        StartCoroutine(IntiMineMap(mineid));

        UIVisitor PandaBtnVisitor = m_accessor.m_PandaBtn.GetComponent<UIVisitor>();
        uint bufferMineEffect = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SCOOPMINE_BUFF_EFFECT).parValue;
        PandaBtnVisitor.labels[0].text = string.Format(GUIHelper.ParseStringTable(1050688), bufferMineEffect);
        // With no buff time left, the countdown stops and the button is enabled with a black
        // sprite. Otherwise the button is disabled and whitened, and a countdown starts only if
        // none is running, so later refreshes keep the existing timer. When the countdown
        // finishes, it requests fresh mine info.
        if (bufftime <= 0)
        {
            if (m_bufftcd != null)
            {
                TimeCoolDown.StopTimeCoolDown(m_bufftcd);
                m_bufftcd = null;
            }
            m_isHavebyBuff = true;
            m_accessor.m_PandaBtn.isEnabled = true;
            PandaBtnVisitor.labels[1].text = GUIHelper.ParseStringTable(1050282);
            PandaBtnVisitor.sprites[0].color = new Color(0, 0, 0, 1);
        }
        else
        {
            m_isHavebyBuff = false;
            m_accessor.m_PandaBtn.isEnabled = false;
            PandaBtnVisitor.sprites[0].color = new Color(1, 1, 1, 1);
            if (m_bufftcd == null)
            {
                m_bufftcd = TimeCoolDown.Begin(PandaBtnVisitor.labels[1], (uint)bufftime);
                m_bufftcd.OnFinish = () =>
                {
                    GUIGlobalEventHandler.Instance().updateScoopMineInfo();
                };
            }

            // The display format is reapplied on every refresh: over 86400 s it uses days, over
            // 360 s hours and minutes, otherwise minutes and seconds; for example, 7200 s shows
            // hours and minutes.
            if (bufftime > 86400)
            {
                m_bufftcd.mTimeType = TimeCoolDown.TimeType.FormatDayTimeSpanInt;
            }
            else if (bufftime > 360)
            {
                m_bufftcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHM;
            }
            else
            {
                m_bufftcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanMS;
            }
        }
    }
    /// <summary>
    /// Splits seconds into days, hours, minutes and seconds; for example, 90061 s gives 1, 1, 1, 1.
    /// Seconds are always appended. Hours also appear when they are zero if days and minutes are
    /// both set. As a side effect it sets m_ExpTime.
    /// </summary>
    string secondstotimestr(int seconds)
    {
        string sec = string.Empty;
        int day = seconds / (24 * 3600);
        int hour = (seconds % (24 * 3600)) / 3600;
        int min = (seconds % (24 * 3600) % 3600) / 60;
        int sece = (seconds % (24 * 3600) % 3600) % 60;
        if (day > 0)
        {
            sec += day.ToString() + GUIHelper.ParseStringTable(1050206);
        }
        if (hour > 0 || (day > 0 && min > 0))
        {
            sec += hour.ToString() + GUIHelper.ParseStringTable(1050207);
        }
        if (min > 0)
        {
            sec += min.ToString() + GUIHelper.ParseStringTable(1050208);
        }
        // Overtime hours are whole elapsed hours minus the VIP free hours, plus one more hour once
        // 10 minutes of the current hour have passed; for example, 3 h 15 min with 2 free hours
        // gives 3 - 2 + 1 = 2. Below the free time the value goes negative.
        m_ExpTime = hour + day * 24 - getVipFreeTime();                                 // 获取超出时间
        if (min >= 10)
        {
            m_ExpTime++;
        }

        sec += sece.ToString() + GUIHelper.ParseStringTable(1050209);
        return sec;
    }

    /// <summary>
    /// 更新挖矿界面地图显示
    /// </summary>
    /// <param name="nums"></param>
    ///
    IEnumerator IntiMineMap(int nums)
    {
        yield return null;
        foreach (GameObject go in m_accessor.m_MapIco)
        {
            UIEventListener.Get(go).onPress = mapbtnOnPress;
            if (nums <= 0)
            {
                go.GetComponent<UISprite>().enabled = false;
            }
            else
            {
                go.GetComponent<UISprite>().enabled = true;
                nums--;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }
    /// <summary>
    /// Press shows the tip and release hides it.
    /// </summary>
    void mapbtnOnPress(GameObject go, bool press)
    {
        showTip(press, go);
    }
    /// <summary>
    /// 地图挖掘收益tip
    /// </summary>
    /// <param name="show"></param>
    /// <param name="go"></param>
    void showTip(bool show, GameObject go)
    {
        if (show)
        {
            string str = StringTable.GetString(EStrCategory.OperationFeedback, 1040023);
            // The icon's GameObject name must be an integer from 1 to 10; int.Parse throws on
            // anything else.
            int tipLabel = int.Parse(go.name);
            m_accessor.m_MinesTip.SetActive(true);
            m_accessor.m_MinesTip.transform.localPosition = go.transform.localPosition + new Vector3(0, 50, 0);
            UIVisitor visitor = m_accessor.m_MinesTip.GetComponent<UIVisitor>();
            if (tipLabel <= m_CurrenMineCount)
            {
                visitor.labels[0].text = mapsName[tipLabel];
            }
            else
            {
                visitor.labels[0].text = string.Format(str, mapsName[tipLabel]);
            }
            ScoopMineConfig data = ScoopMineConfigmanager.Instance().GetMineConfig(tipLabel);
            if (m_isHavebyBuff)
            {
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040004);
                string experiencestr = string.Format(str, data.CoinPerTenMinu, data.ExpPerTenMinu);
                visitor.labels[1].text = experiencestr;
            }
            else
            {
                float bufferMineEffect = (float)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SCOOPMINE_BUFF_EFFECT).parValue;
                string bufferInfo = string.Format(GUIHelper.ParseStringTable(1050699), data.CoinPerTenMinu, Mathf.RoundToInt(data.CoinPerTenMinu * bufferMineEffect * 0.01f),
                    data.ExpPerTenMinu, Mathf.RoundToInt(data.ExpPerTenMinu * bufferMineEffect * 0.01f));                           // 加上判断熊猫有没有使用
                    visitor.labels[1].text = bufferInfo;
            }
            if (data.FallItem1_ID > 0)
            {
                visitor.sprites[0].enabled = true;
                ItemConfig itemcfg1 = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)data.FallItem1_ID);
                // The first slot is filled through FormatEquipView, while the other two set the
                // atlas and icon directly.
                GUIHelper.FormatEquipView(visitor.sprites[0], itemcfg1);
                visitor.labels[2].text = GUIHelper.GetItemName(itemcfg1);
            }
            else
            {
                visitor.sprites[0].enabled = false;
                visitor.labels[2].text = string.Empty;
            }
            if (data.FallItem2_ID > 0)
            {
                visitor.sprites[1].enabled = true;
                ItemConfig itemcfg1 = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)data.FallItem2_ID);
                visitor.sprites[1].atlas = UIAtlasManager.Ins.GetAtlas(itemcfg1.icon_atlas);
                visitor.sprites[1].spriteName = itemcfg1.icon;
                visitor.labels[3].text = GUIHelper.GetItemName(itemcfg1);
            }
            else
            {
                visitor.sprites[1].enabled = false;
                visitor.labels[3].text = string.Empty;
            }
            if (data.FallItem3_ID > 0)
            {
                visitor.sprites[2].enabled = true;
                ItemConfig itemcfg1 = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)data.FallItem3_ID);
                visitor.sprites[2].atlas = UIAtlasManager.Ins.GetAtlas(itemcfg1.icon_atlas);
                visitor.sprites[2].spriteName = itemcfg1.icon;
                visitor.labels[4].text = GUIHelper.GetItemName(itemcfg1);
            }
            else
            {
                visitor.sprites[2].enabled = false;
                visitor.labels[4].text = string.Empty;
            }
        }
        else
        {
            m_accessor.m_MinesTip.SetActive(false);
        }
    }

    /// <summary>
    /// Runs once per second through InvokeRepeating. Exceptions inside the try are swallowed, so a
    /// failure only skips the rest of that tick.
    /// </summary>
    void updatetime()
    {
        // Uses the previous tick's work time: once it enters a new 600 s block, this requests
        // fresh info and flags a box update, which then records the new block so the request fires
        // once per block.
        if (m_currworktime / 600 > m_shuaxinshijian)
        {
            GUIGlobalEventHandler.Instance().updateScoopMineInfo();
            m_updateitembox = true;
        }
        try
        {
            // Before any mining refresh stores a start time, nothing else is updated.
            if (m_StartTime == 0)
                return;
            DateTime startTime = GUIHelper.ConvertClientTime_GMT((ulong)m_StartTime);
            // Elapsed time is server-side current time minus the start time, clamped to 0 so clock
            // skew cannot go negative.
            int sec = (int)(GameInfo.Instance().CurrentTime - startTime).TotalSeconds;
            if (sec < 0)
            {
                sec = 0;
            }
            m_currworktime = sec;
            string str = StringTable.GetString(EStrCategory.OperationFeedback, 1040005);
            // secondstotimestr also refreshes m_ExpTime here, which the stop dialog and the
            // overtime header later read.
            m_accessor.m_workTimeLabel.text = string.Format(str, secondstotimestr(sec));
            if (m_updateitembox)
            {
                m_shuaxinshijian = m_currworktime / 600;
                // 修改挖矿宝箱状态
                if (m_currworktime < m_inbagFulltime / 2)                               // 有宝物
                {
                    m_accessor.m_anim.setItemBoxState(0);
                }
                else if (m_currworktime < m_inbagFulltime + 10)                         // 背包已满
                {
                    m_accessor.m_anim.setItemBoxState(1);
                }
                else if (m_currworktime > m_inbagFulltime + 10)                         // 需要开始拿钱
                {
                    m_accessor.m_anim.setItemBoxState(2);
                }
                m_updateitembox = false;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Rebuilds the info table from a refresh event, using one-frame yields to spread row creation
    /// across frames. The idle state stops the tick and lists the layer's rewards. The mining state
    /// restarts the tick, plays the animation, and lists in-time and overtime rewards. Any other
    /// status only clears the rows and relabels the layer.
    /// </summary>
    IEnumerator _RefreshInfo(CurMineStatus status, int mineid, int goldcount, int expcount, int outgoldcount, int outexpcount, Dictionary<int, int> inbagrewar, Dictionary<int, int> outbagrewar, ulong startTime)
    {
        //隐藏两个prefab
        m_accessor.m_MineInfoGo.SetActive(false);
        m_CurrenMineCount = mineid;
        cleartable();
        string str = StringTable.GetString(EStrCategory.OperationFeedback, 1040006);
        m_accessor.m_ExplainLabel.text = string.Format(str, mineid);
        if ((int)status == (int)CurMineStatus.None)
        {
            CancelInvoke("updatetime");
            m_accessor.m_MineInfoGo.SetActive(true);
            m_accessor.m_GainsInfoGo.SetActive(false);
            yield return 0;
            str = StringTable.GetString(EStrCategory.OperationFeedback, 1040007);
            addItemGroupHead(str);
            yield return 0;
            str = StringTable.GetString(EStrCategory.OperationFeedback, 1040008);
            addItemInfoObj(GoldItemId, goldcount, str);
            yield return 0;
            addItemInfoObj(CrystalItemId, expcount, str);
            yield return 0;
            // Only the keys are used: each positive item ID gets a row with count -1, so its label
            // shows the text alone.
            foreach (int a in inbagrewar.Keys)
            {
                yield return 0;
                if (a > 0)
                {
                    str = GUIHelper.ParseStringTable(1050700);
                    addItemInfoObj(a, -1, str);
                }
            }
            // Hides the animation root; the animation coroutine is not told to stop here.
            m_accessor.mineAnimi.SetActive(false);
        }
        else if (status == CurMineStatus.Scooping_Mine)
        {
            m_StartTime = startTime;
            // The once-per-second tick is started on every refresh in the mining state. Any
            // earlier tick is cancelled before it is started again.
            CancelInvoke("updatetime");
            // Starts after 0.01 s and repeats every second.
            InvokeRepeating("updatetime", 0.01f, 1f);
            yield return new WaitForSeconds(0.02f);
            m_accessor.mineAnimi.SetActive(true);
            m_accessor.m_MineInfoGo.SetActive(false);
            m_accessor.m_GainsInfoGo.SetActive(true);
            m_accessor.m_anim.Play(true);
            m_updateitembox = true;
            // Overtime rewards are what mark mining as excess, which makes the stop button ask for
            // crystals.
            if (outgoldcount > 0)
            {
                m_isExcess = true;
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040010);
                addItemGroupHead(str);
            }
            else
            {
                m_isExcess = false;
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040011);
                addItemGroupHead(str);
                yield return 0;
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040012);
                addItemGroupHead(string.Format(str, getVipFreeTime()));
            }
            if (goldcount > 0)
            {
                yield return 0;
                addItemInfoObj(GoldItemId, goldcount);
                addItemInfoObj(CrystalItemId, expcount);
                foreach (int a in inbagrewar.Keys)
                {
                    yield return 0;
                    if (a > 0)
                        addItemInfoObj(a, inbagrewar[a]);
                }
            }
            else
            {
                yield return 0;
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040013);
                addItemGroupHead(str);
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040014);
                addItemGroupHead(str);
            }
            // Two rows of spaces act as a visual gap before the overtime section.
            addItemGroupHead("    ");
            addItemGroupHead("    ");
            yield return 0;
            str = StringTable.GetString(EStrCategory.OperationFeedback, 1040015);
            addItemGroupHead(str);
            yield return 0;
            if (outgoldcount > 0)
            {
                // Uses whatever m_ExpTime the tick computed last, times the same config rate the
                // stop dialog uses.
                int nums = m_ExpTime * (int)WorldParConfigManager.Instance().getParConfig(73u).parValue;
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040016);
                addItemGroupHead(string.Format(str, nums));
                addItemInfoObj(GoldItemId, outgoldcount);
                addItemInfoObj(CrystalItemId, outexpcount);
                foreach (int a in outbagrewar.Keys)
                {
                    yield return 0;
                    if (a > 0)
                        addItemInfoObj(a, outbagrewar[a]);
                }
            }
            else
            {
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040017);
                addItemGroupHead(str);
                yield return 0;
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040018);
                str = string.Format(str, getVipFreeTime());
                addItemGroupHead(str);
                str = StringTable.GetString(EStrCategory.OperationFeedback, 1040019);
                addItemGroupHead(str);
            }
        }
    }

    #region     挖矿收益奖励的显示

    /// <summary>
    /// Destroys every row the two add methods created; tablelist holds all of them and is emptied
    /// afterwards.
    /// </summary>
    void cleartable()
    {
        foreach (GameObject a in tablelist)
        {
            Destroy(a);
        }
        tablelist.Clear();
    }


    /// <summary>
    /// Clones the header template into the table, sets its first label, records it for cleartable
    /// and asks the table to lay out again. It returns false and adds nothing when the template is
    /// missing.
    /// </summary>
    bool addItemGroupHead(string text)
    {

        if (m_accessor.m_headgo)
        {
            GameObject go = NGUITools.AddChild(m_accessor.m_infoTablego, m_accessor.m_headgo);
            go.SetActive(true);
            UIVisitor visitor = go.GetComponent<UIVisitor>();
            if (visitor != null)
            {
                visitor.labels[0].text = text;
            }
            tablelist.Add(go);
            m_accessor.m_infoTablego.GetComponent<UITable>().repositionNow = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clones the item row at 0.7 scale and fills its icon from the item config. A negative count
    /// shows only the text; otherwise the count is prefixed, so 120 with an empty string shows 120.
    /// It returns false when the template is missing.
    /// </summary>
    bool addItemInfoObj(int itemid, int conut, string str = "")
    {

        if (m_accessor.m_iteminfogo)
        {
            GameObject go = NGUITools.AddChild(m_accessor.m_infoTablego, m_accessor.m_iteminfogo);
            go.SetActive(true);
            ItemConfig wupincfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemid);
            UIVisitor visitor = go.GetComponent<UIVisitor>();
            go.transform.localScale = Vector3.one * 0.7f;
            if (visitor != null)
            {
                if (conut < 0)
                {
                    visitor.labels[0].text = str;
                }
                else
                {
                    visitor.labels[0].text = conut.ToString() + str;
                }
                GUIHelper.FormatEquipView(visitor.sprites[0], wupincfg);
            }
            tablelist.Add(go);
            m_accessor.m_infoTablego.GetComponent<UITable>().repositionNow = true;
            return true;
        }
        return false;
    }

    #endregion
}
