/*
 * Drives the lottery box menu, which has up to three paper tabs, a prize table grouped by rarity,
 * single and ten-draw buttons, and a scrolling list of other players' wins. On open, InitMenuProc
 * sorts the level-filtered prize configs into rarity buckets, builds the table for the current
 * paper, and subscribes to three global events. It also polls for broadcasts every five seconds.
 * Server replies arrive through those events: box info refreshes the free-draw countdown and daily
 * counts, draw results fill the reward panel, and broadcasts feed the text list. m_CurrentPaper is
 * shared by every step and selects the config, the array entries and the table rows;
 * DestroyMenuProc undoes the subscriptions, polling and rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LotteryBoxUI : UILogicBase<LotteryBoxUI>
{
    /// <summary>
    /// Fetched from uiCtrlObj in InitMenuProc, so every other method expects it to be set by then.
    /// </summary>
    public LotteryBoxAccessor m_accessor;
    /// <summary>
    /// Set by updateFreeTime only when the free cooldown has run out, and sent with a single-draw
    /// request to mark it as free.
    /// </summary>
    private bool m_isFreeOneTime = false;
    /// <summary>
    /// Next free-draw end times indexed by paper number; null until the first info reply, and
    /// updateFreeTime does nothing while it is null.
    /// </summary>
    private uint[] m_nextClickTimes = null;
    /// <summary>
    /// Records which buy button was pressed last; it picks the reward panel layout and which panel
    /// button is greyed by the remaining count.
    /// </summary>
    private bool isClickOneTimebutton = true;
    private ushort[] todayOpenTimes;
    /// <summary>
    /// Realtime of the last accepted click, read by isBtnClick for its one-second throttle.
    /// </summary>
    private float btnclicktime;

    /// <summary>
    /// Selected tab, 1 to 3; reset to 1 when the menu is destroyed.
    /// </summary>
    private System.Int32 m_CurrentPaper = 1;

    /// <summary>
    /// Only the entries of the latest broadcast batch that have a role name and a nonzero item ID.
    /// </summary>
    List<BroadcastInOpenValueableBox> list = new List<BroadcastInOpenValueableBox>();
    /// <summary>
    /// dataTime values already added to the text list, so repeated polling of the same broadcast
    /// adds nothing twice; cleared on each open.
    /// </summary>
    List<ulong> datatimelist = new List<ulong>();

    /// <summary>
    /// Free-draw setting of the current paper, copied in updateUI; -1 until then, and 0 or less
    /// means the paper has no free draw.
    /// </summary>
    private int m_freetime = -1;
    /// <summary>
    /// cfg1, cfg2 and cfg3 hold rarity 1, 2 and 3 configs for all papers together; showItems
    /// filters them by paper.
    /// </summary>
    private List<OpenValueableboxConfig> cfg1 = new List<OpenValueableboxConfig>();
    private List<OpenValueableboxConfig> cfg2 = new List<OpenValueableboxConfig>();
    private List<OpenValueableboxConfig> cfg3 = new List<OpenValueableboxConfig>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuLotteryBoxUI;
        }
    }

    // 请求挂载的菜单的信息 
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (null != uiCtrlObj)
        {
            m_accessor = uiCtrlObj.GetComponent<LotteryBoxAccessor>();
        }
        // All three tabs share one handler, which works out the chosen paper from the toggle
        // states.
        m_accessor.PaperBtn_1.GetComponent<UIToggle>().OnClickDelegate = new Action(PaperBtnOnClick);
        m_accessor.PaperBtn_2.GetComponent<UIToggle>().OnClickDelegate = new Action(PaperBtnOnClick);
        m_accessor.PaperBtn_3.GetComponent<UIToggle>().OnClickDelegate = new Action(PaperBtnOnClick);

        WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.WONDER_PROBABILITY_SHOW);
        if (parConfig != null)
        {
            // The probability button is shown only when the parameter equals 1; with no config its
            // state is left as is.
            GUIHelper.ShowActive(m_accessor.showProbabilityBtn.transform, parConfig.parValue == 1);
        }

        // CfgSort must run first: it fills the rarity buckets and tab visibility that updateUI
        // reads.
        CfgSort();
        updateUI();

        // Each subscription here is removed in DestroyMenuProc; delegate removal matches on method
        // and target, so the new delegate instances there still unhook these.
        GUIGlobalEvent.Instance().OnCGOpenValueableBoxInfoRes += new GUIGlobalEvent.CGOpenValueableBoxInfoResDelegate(setOpenValueableBoxInfo);
        GUIGlobalEvent.Instance().OnGetValueableBoxRes += new GUIGlobalEvent.GetValueableBoxResDelegate(GetValueableBoxRes);
        GUIGlobalEvent.Instance().OnOpenValueableBoxBroadcast += new GUIGlobalEvent.OpenValueableBoxBroadcastDelegate(OpenValueableBoxBroadcast);
        // First broadcast request after 0.5 seconds, then every 5 seconds until the menu is
        // destroyed.
        InvokeRepeating("getlotterybroadlist", 0.5f, 5.0f);
        datatimelist.Clear();
        // Set while this menu is open and set back to false in DestroyMenuProc.
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
    }

    // 退出时 
    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnCGOpenValueableBoxInfoRes -= new GUIGlobalEvent.CGOpenValueableBoxInfoResDelegate(setOpenValueableBoxInfo);
        GUIGlobalEvent.Instance().OnGetValueableBoxRes -= new GUIGlobalEvent.GetValueableBoxResDelegate(GetValueableBoxRes);
        GUIGlobalEvent.Instance().OnOpenValueableBoxBroadcast -= new GUIGlobalEvent.OpenValueableBoxBroadcastDelegate(OpenValueableBoxBroadcast);
        if (IsInvoking("getlotterybroadlist"))
        {
            CancelInvoke("getlotterybroadlist");
        }
        // Removes the header, item and closing rows that updateUI and showItems added.
        foreach (var childscript in m_accessor.UITableGo.transform.GetComponentsInChildren<UIVisitor>())
        {
            UnityEngine.Object.Destroy(childscript.gameObject);
        }
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
        this.m_CurrentPaper = 1;
    }



    /// <summary>
    /// Handler for the box info reply: stores both arrays, then refreshes the free-draw and count
    /// widgets for the current paper.
    /// </summary>
    void setOpenValueableBoxInfo(uint[] nextClickTime, ushort[] todayOpenTimes)
    {
        m_nextClickTimes = nextClickTime;
        this.todayOpenTimes = todayOpenTimes;
        updateFreeTime();
    }

    void updateFreeTime()
    {
        ulong nextEndTime = 0;
        if (m_nextClickTimes == null)
        {
            if (Logger.ms_bEnabled)
                Logger.LogWarning("m_nextClickTimes == null");
            return;
        }
        if (m_nextClickTimes != null)
        {
            // The paper number is used directly as the array index, so entry 0 is never read here.
            nextEndTime = m_nextClickTimes[m_CurrentPaper];
        }

        // Seconds left until the next free draw of this paper.
        uint freecd = Helper.EndTimeToTimeSpanSeconds(nextEndTime);


         // Paper without a free draw: hide the countdown and show the cost icon.
         if (m_freetime <= 0)
        {
            this.m_accessor.OneTimeFreeTimeLabel.gameObject.SetActive(false);
            this.m_accessor.OneTimeBtnLabel.text = string.Empty;
            this.m_accessor.OneTimeNeedIco.gameObject.SetActive(true);
            m_isFreeOneTime = false;
            return;
        }
        else
        {
            // Cooldown still running: show a countdown that re-requests box info when it ends, and
            // that reply switches the button to the free state.
            if (freecd > 0)
            {
                this.m_accessor.OneTimeFreeTimeLabel.gameObject.SetActive(true);
                this.m_accessor.OneTimeBtnLabel.text = string.Empty;
                this.m_accessor.OneTimeNeedIco.gameObject.SetActive(true);
                m_isFreeOneTime = false;
                TimeCoolDown tcd = TimeCoolDown.Begin(this.m_accessor.OneTimeFreeTimeLabel, freecd);
                tcd.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
                tcd.OnFinish = () =>
                {
                    GUIGlobalEventHandler.Instance().GetLotteryBoxInfo();
                };
            }
            else
            {
                // Cooldown over: the button shows the free text and hides the cost icon.
                m_isFreeOneTime = true;
                this.m_accessor.OneTimeFreeTimeLabel.gameObject.SetActive(false);
                this.m_accessor.OneTimeBtnLabel.text = GUIHelper.ParseStringTable(1050523);
                this.m_accessor.OneTimeNeedIco.gameObject.SetActive(false);
            }
        }

        WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.WONDER_DAY_TIMES_OPEN);
        // Daily limits are displayed only when this parameter equals 1 and counts have arrived.
        if (parConfig != null && parConfig.parValue == 1 && todayOpenTimes != null && m_CurrentPaper <= todayOpenTimes.Length)
        {
            var todayOpenTimes = this.todayOpenTimes[m_CurrentPaper];
            // Default limit of 15; paper 1 and paper 2 read their own limit parameters, and paper
            // 3 keeps 15.
            var max = 15;
            if (m_CurrentPaper == 1)
            {
                var _parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.WONDER_PET_MAX);
                if (_parConfig != null)
                {
                    max = (int)_parConfig.parValue;
                }
            }
            else if (m_CurrentPaper == 2)
            {
                var _parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.WONDER_DECORATE_MAX);
                if (_parConfig != null)
                {
                    max = (int)_parConfig.parValue;
                }
            }
            // With a limit of 15 and 7 opened, 8 remain: the single button gets true, the ten
            // button gets false, and the label reads 8/15; a negative remainder is shown as 0.
            OpenActivityTaskElement.SetBtnBlack(max - todayOpenTimes >= 10, this.m_accessor.TenTimesBtn);
            OpenActivityTaskElement.SetBtnBlack(max - todayOpenTimes >= 1, this.m_accessor.OneTimeBtn);
            this.m_accessor.labBuyTimes.text = (max - todayOpenTimes > 0 ? max - todayOpenTimes : 0) + "/" + max;

            // index is the number of draws the last-used button needs; _index selects the matching
            // "again" button on the reward panel, 0 for single and 1 for ten.
            int index = isClickOneTimebutton ? 1 : 10;
            int _index = isClickOneTimebutton ? 0 : 1;
            var visitor = m_accessor.rewardpanel.GetComponent<UIVisitor>();
            // The button is switched on only around the SetBtnBlack call and left hidden, matching
            // the hidden state set in GetValueableBoxRes.
            visitor.buttons[_index].gameObject.SetActive(true);
            OpenActivityTaskElement.SetBtnBlack(max - todayOpenTimes >= index, visitor.buttons[_index]);
            visitor.buttons[_index].gameObject.SetActive(false);
        }
    }

    public void GetValueableBoxRes(ItemInOpenValueableBoxReward[] itemlist)
    {
        // Reorders the rewards in place by doing as many random pair swaps as there are items; an
        // empty array skips the loop.
        for (int i = 0; i < itemlist.Length; i++)
        {
            int rand = (int)Mathf.Floor(UnityEngine.Random.value * itemlist.Length);
            int rand1 = (int)Mathf.Floor(UnityEngine.Random.value * itemlist.Length);
            ItemInOpenValueableBoxReward temp = itemlist[rand1];
            itemlist[rand1] = itemlist[rand];
            itemlist[rand] = temp;
        }


        rewardnode roward = m_accessor.rewardpanel.GetComponent<rewardnode>();
        // isClickOneTimebutton tells the panel whether to lay out one reward or ten.
        roward.Show(itemlist, isClickOneTimebutton);
        var visitor = this.m_accessor.rewardpanel.GetComponent<UIVisitor>();
        visitor.buttons[0].gameObject.SetActive(false);
        visitor.buttons[1].gameObject.SetActive(false);
        if (isClickOneTimebutton)
        {
            // Copies the cost icon and amount from the main buttons, so the panel's repeat buttons
            // show the same price; the ten-draw layout also copies the discount text.
            visitor.sprites[1].spriteName = this.m_accessor.OneTimeNeedIco.spriteName;
            visitor.labels[1].text = this.m_accessor.OneTimeNeedL.text;
            visitor.labels[0].text = GUIHelper.ParseStringTable(1050524);
        }
        else
        {
            visitor.sprites[2].spriteName = this.m_accessor.TenTimesNeedIco.spriteName;
            visitor.labels[2].text = this.m_accessor.TenTimesNeedL.text;
            visitor.labels[3].text = this.m_accessor.DiscountLabel.text;
            visitor.labels[0].text = GUIHelper.ParseStringTable(1050525);
        }
        // Re-requests box info so the free state and daily counts reflect the draw just made.
        GUIGlobalEventHandler.Instance().GetLotteryBoxInfo();
    }

    public void OpenValueableBoxBroadcast(BroadcastInOpenValueableBox[] broadcastList)
    {
        list.Clear();
        for (int i = 0; i < broadcastList.Length; i++)
        {
            // Entries without a role name or with item ID 0 are dropped.
            if (!string.IsNullOrEmpty(broadcastList[i].roleName) && broadcastList[i].item.itemID > 0)
            {
                list.Add(broadcastList[i]);
            }
        }
        // The coroutine reads list as it runs, so it shows the batch stored here.
        StartCoroutine(showTextlist());
    }

    /// <summary>
    /// For each entry whose dataTime is not yet recorded, adds three lines: the formatted role
    /// name, the item name and count coloured by rarity, and a blank spacer. It waits 0.5 seconds
    /// between entries.
    /// </summary>
    IEnumerator showTextlist()
    {
        for (var i = 0; i < list.Count; i++)
        {
            if (!datatimelist.Contains(list[i].dataTime))
            {
                string text = list[i].roleName;
                m_accessor.BroadCastList.Add(String.Format(GUIHelper.ParseStringTable(1050526), text));
                ItemConfig itemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(list[i].item.itemID);
                OpenValueableboxConfig valueablecfg = OpenValueableboxConfigManager.Instance().getitemcfg(list[i].item.configID);
                string itemnumstr = string.Empty;
                // Counts of 10000 or more use a string-table format with count / 10000 in integer
                // division, e.g. 25000 gives 2; 9999 is shown as is.
                if (list[i].item.itemNum / 10000 > 0)
                {
                    itemnumstr = String.Format(GUIHelper.ParseStringTable(1050527), (list[i].item.itemNum / 10000));
                }
                else
                {
                    itemnumstr = list[i].item.itemNum.ToString();
                }
                string _text = string.Empty;
                if (valueablecfg != null)
                {
                    _text = SetRareItemColor((itemcfg.name + " X" + itemnumstr), valueablecfg.itemRare);
                }
                else
                {
                    // With no box config for the item, rarity 3 is used.
                    _text = SetRareItemColor((itemcfg.name + " X" + itemnumstr), 3);
                }
                m_accessor.BroadCastList.Add(_text);
                m_accessor.BroadCastList.Add(" ");
                datatimelist.Add(list[i].dataTime);
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Wraps msg in NGUI colour tags: rarity 1 is yellow, 2 is purple, and 3 and any other value
    /// are white.
    /// </summary>
    string SetRareItemColor(String msg, int itemRare)
    {
        String str = "";
        switch (itemRare)
        {
            case 1:
                str = "[ffff00]" + msg + "[-]";
                break;
            case 2:
                str = "[7f00ff]" + msg + "[-]";
                break;
            case 3:
                str = "[FFFFFF]" + msg + "[-]";
                break;
            default:
                str = "[FFFFFF]" + msg + "[-]";
                break;
        }
        return str;
    }

    /// <summary>
    /// Rebuilds the cost, discount and prize table for m_CurrentPaper.
    /// </summary>
    void updateUI()//刷新界面显示
    {
        UIScrollView scrollView = m_accessor.UITableGo.transform.parent.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
        LotteryPaper lotterypaper = OpenValueableboxConfigManager.Instance().getLotteryPaper(m_CurrentPaper);
        if (lotterypaper == null)
        {
            Logger.LogError("GameStateCity_LotteryBox : RequestOpenValueableBox  请求抽奖宝箱页面序列不正确！");
        }

        uint OneTimeNeednum = lotterypaper.useCrystalNum_1;
        // Cost icon is chosen by currency type 1, 2 or anything else; the ten-draw icon below
        // follows the same rule.
        if (lotterypaper.needCrystalTypeForOne == 1)
        {
            m_accessor.OneTimeNeedIco.spriteName = "ue997";
        }
        else if (lotterypaper.needCrystalTypeForOne == 2)
        {
            m_accessor.OneTimeNeedIco.spriteName = "ue999";
        }
        else
        {
            m_accessor.OneTimeNeedIco.spriteName = "ue998";
        }
        m_accessor.OneTimeNeedL.text = OneTimeNeednum.ToString();
        uint TenTimeNeednum = lotterypaper.useCrystalNum_10;

        // Ten price over ten single prices, times 10, truncated: single 100 and ten 900 give 900 /
        // 1000 * 10 = 9.
        int discount = (int)(TenTimeNeednum / (OneTimeNeednum * 10.0f) * 10.0f);
        m_accessor.DiscountLabel.text = String.Format(GUIHelper.ParseStringTable(1050528), discount);

        if (lotterypaper.needCrystalTypeForTen == 1)
        {
            m_accessor.TenTimesNeedIco.spriteName = "ue997";
        }
        else if (lotterypaper.needCrystalTypeForTen == 2)
        {
            m_accessor.TenTimesNeedIco.spriteName = "ue999";
        }
        else
        {
            m_accessor.TenTimesNeedIco.spriteName = "ue998";
        }
        m_accessor.TenTimesNeedL.text = TenTimeNeednum.ToString();
        // Stored for updateFreeTime; PaperBtnOnClick calls updateUI first, so the free state uses
        // the new paper's value.
        m_freetime = lotterypaper.freetime;



        foreach (var childscript in m_accessor.UITableGo.transform.GetComponentsInChildren<UIVisitor>())
        {
            MonoBehaviour.Destroy(childscript.gameObject);
        }

        // Each rarity bucket gets a coloured header row, its item rows, and a closing item2 row.
        // The check is on the whole bucket, so a header appears even when none of its items belong
        // to the current paper.
        if (cfg1.Count > 0)
        {
            GameObject ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item0);
            ptr.SetActive(true);
            var component = ptr.GetComponent<UIVisitor>();
            component.labels[0].text = SetRareItemColor(GUIHelper.ParseStringTable(1050529), 1);
            showItems(cfg1.ToArray());
            ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item2);
            ptr.SetActive(true);
            // Asks the table to lay out its children again on its next update.
            m_accessor.Tablescript.repositionNow = true;
        }
        if (cfg2.Count > 0)
        {
            GameObject ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item0);
            ptr.SetActive(true);
            var component = ptr.GetComponent<UIVisitor>();
            component.labels[0].text = SetRareItemColor(GUIHelper.ParseStringTable(1050530), 2);

            showItems(cfg2.ToArray());
            ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item2);
            ptr.SetActive(true);
            m_accessor.Tablescript.repositionNow = true;
        }
        if (cfg3.Count > 0)
        {
            GameObject ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item0);
            ptr.SetActive(true);
            var component = ptr.GetComponent<UIVisitor>();
            component.labels[0].text = SetRareItemColor(GUIHelper.ParseStringTable(1050254), 3);
            showItems(cfg3.ToArray());
            ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item2);
            ptr.SetActive(true);
            m_accessor.Tablescript.repositionNow = true;
        }
        // The reply comes back through setOpenValueableBoxInfo, which refreshes the free-draw
        // widgets.
        GUIGlobalEventHandler.Instance().GetLotteryBoxInfo();
    }

    /// <summary>
    /// Called by name through InvokeRepeating and CancelInvoke, so the method name must match those
    /// strings.
    /// </summary>
    void getlotterybroadlist()
    {
        GUIGlobalEventHandler.Instance().GetLotteryBroadcast();
    }

    /// <summary>
    /// Keeps the configs of the current paper and places two per item1 row, e.g. five items give
    /// rows (0,1), (2,3) and (4). The left slot uses sprites 0, 1 and 4, labels 0 and 1, and
    /// collider 1; the right slot uses sprites 2, 3 and 5, labels 2 and 3, and collider 2.
    /// </summary>
    void showItems(OpenValueableboxConfig[] itemcfgs)
    {
        List<OpenValueableboxConfig> itembox = new List<OpenValueableboxConfig>();
        for (int i = 0; i < itemcfgs.Length; i++)
        {
            if (itemcfgs[i].paper != m_CurrentPaper)
            {
                continue;
            }
            else
            {
                itembox.Add(itemcfgs[i]);
            }
        }

        for (int i = 0; i < itembox.Count; i++)
        {
            GameObject ptr = NGUITools.AddChild(m_accessor.UITableGo, m_accessor.item1);
            ptr.SetActive(true);
            UIVisitor itemscript = ptr.GetComponent<UIVisitor>();
            if (itemscript != null)
            {
                var collider = ptr.GetComponentsInChildren<BoxCollider>();
                ItemConfig currenceitemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(itembox[i].itemId);
                GUIHelper.FormatEquipView(itemscript.sprites[1], currenceitemcfg, itemscript.sprites[0], true);
                itemscript.sprites[1].color = Color.white;
                // Pressing the slot shows item info under iteminfoshowroot.
                PressShowItemInfo.Get(collider[1].gameObject, m_accessor.iteminfoshowroot.transform, currenceitemcfg, collider[1], 20);
                if (itembox[i].itemNum / 10000 > 0)
                {
                    itemscript.labels[0].text = String.Format(GUIHelper.ParseStringTable(1050527), itembox[i].itemNum / 10000);
                }
                else
                {
                    itemscript.labels[0].text = itembox[i].itemNum.ToString();
                }
                // Type 5 items get a level label.
                if (currenceitemcfg.type == 5u)// 宝石的等级显示
                {
                    int gemlevel = GUIHelper.GetGemLevel(currenceitemcfg);
                    itemscript.labels[1].text = string.Format("Lv{0}", gemlevel);
                }

                // The extra sprite is enabled only for rarity 1 items.
                if (itembox[i].itemRare == 1)
                {
                    itemscript.sprites[4].enabled = true;
                }
                if (i + 1 < itembox.Count)
                {
                    currenceitemcfg = ItemConfigManager.Instance().GetItemConfigFromCSV(itembox[i + 1].itemId);
                    GUIHelper.FormatEquipView(itemscript.sprites[3], currenceitemcfg, itemscript.sprites[2], true);
                    itemscript.sprites[3].color = Color.white;
                    PressShowItemInfo.Get(collider[2].gameObject, m_accessor.iteminfoshowroot.transform, currenceitemcfg, collider[2], 20);
                    itemscript.labels[2].text = itembox[i + 1].itemNum.ToString();
                    if (currenceitemcfg.type == 5u)// 宝石的等级显示
                    {
                        int gemlevel = GUIHelper.GetGemLevel(currenceitemcfg);
                        itemscript.labels[3].text = string.Format("Lv{0}", gemlevel);
                    }

                    if (itembox[i + 1].itemRare == 1)
                    {
                        itemscript.sprites[5].enabled = true;
                    }
                    // Skips the item just placed in the right slot.
                    i++;
                }
            }
        }
    }

    void PaperBtnOnClick()
    {
        // Takes the first toggle that is on, in order 1, 2, 3, and defaults to 1 if none is on;
        // nothing is redrawn when the paper is unchanged.
        int index = 1;
        if (m_accessor.PaperBtn_1.GetComponent<UIToggle>().value == true)
        {
            index = 1;
        }
        else if (m_accessor.PaperBtn_2.GetComponent<UIToggle>().value == true)
        {
            index = 2;
        }
        else if (m_accessor.PaperBtn_3.GetComponent<UIToggle>().value == true)
        {
            index = 3;
        }
        if (this.m_CurrentPaper != index)
        {
            this.m_CurrentPaper = index;
            updateUI();
            updateFreeTime();
            // Background sprite name is built from the paper number.
            m_accessor.m_BGSprite.spriteName = String.Format("valueableboxBG_{0}", m_CurrentPaper);
        }

    }
    void OpenAccessoryToogle()
    {
        // Selects paper 2 through code, then repositions the table after a 0.1 second delay so the
        // newly added rows are laid out.
        m_accessor.PaperBtn_2.GetComponent<UIToggle>().value = true;
        PaperBtnOnClick();
        StartCoroutine(DelayReposition());
    }

    IEnumerator DelayReposition()
    {
        yield return new WaitForSeconds(0.1f);
        m_accessor.Tablescript.Reposition();
    }


    void CfgSort()
    {
        // Configs are filtered by player level. All tabs are hidden first, and each paper's tab is
        // shown with its name taken from the first config of that paper.
        int playerlevel = MyPlayerInfo.Instance().Level;
        var itemcfgs = OpenValueableboxConfigManager.Instance().getShowitemInfolist(playerlevel);
        cfg1.Clear(); cfg2.Clear(); cfg3.Clear();
        m_accessor.PaperBtn_1.SetActive(false);
        m_accessor.PaperBtn_2.SetActive(false);
        m_accessor.PaperBtn_3.SetActive(false);
        for (int i = 0; i < itemcfgs.Length; i++)
        {
            if (itemcfgs[i].paper == 1 && !m_accessor.PaperBtn_1.activeSelf)
            {
                m_accessor.PaperBtn_1.SetActive(true);
                m_accessor.Paper_name_1.text = itemcfgs[i].papername;
            }
            else if (itemcfgs[i].paper == 2 && !m_accessor.PaperBtn_2.activeSelf)
            {
                m_accessor.PaperBtn_2.SetActive(true);
                m_accessor.Paper_name_2.text = itemcfgs[i].papername;
            }
            else if (itemcfgs[i].paper == 3 && !m_accessor.PaperBtn_3.activeSelf)
            {
                m_accessor.PaperBtn_3.SetActive(true);
                m_accessor.Paper_name_3.text = itemcfgs[i].papername;
            }
            // Rarity is checked separately from the tab chain, and values other than 1 to 3 are
            // left out of every bucket.
            if (itemcfgs[i].itemRare == 1)
            {
                cfg1.Add(itemcfgs[i]);
            }
            else if (itemcfgs[i].itemRare == 2)
            {
                cfg2.Add(itemcfgs[i]);
            }
            else if (itemcfgs[i].itemRare == 3)
            {
                cfg3.Add(itemcfgs[i]);
            }
        }
    }

    void exitLotteryUIOnClick()
    {
        // Closes this menu and refreshes the main UI.
        Hide(true);
        GUIHelper.OpenAndRefreshMainUI(false);
    }

    void BuyOneTimeButtonOnClick()
    {
        // Throttled by isBtnClick, so a second click within a second sends nothing.
        if (!isBtnClick())
            return;
        isClickOneTimebutton = true;
        LotteryPaper lotterypaper = OpenValueableboxConfigManager.Instance().getLotteryPaper(m_CurrentPaper);
        // The single draw sends the free flag from updateFreeTime and the single-draw currency
        // type.
        GUIGlobalEventHandler.Instance().buyOpenValueableBoxReq(m_CurrentPaper, true, m_isFreeOneTime, lotterypaper.needCrystalTypeForOne);
        okButtonOnClick();
    }
    void BuyTenTimesButtonOnClick()
    {
        if (!isBtnClick())
            return;
        isClickOneTimebutton = false;
        LotteryPaper lotterypaper = OpenValueableboxConfigManager.Instance().getLotteryPaper(m_CurrentPaper);
        // A ten draw is always sent as not free.
        GUIGlobalEventHandler.Instance().buyOpenValueableBoxReq(m_CurrentPaper, false, false, lotterypaper.needCrystalTypeForTen);
        okButtonOnClick();
    }

    /// <summary>
    /// The reward panel's "again" buttons reuse the main handlers, with the same paper, throttle
    /// and request.
    /// </summary>
    void BuyOneTimeAgainButtonOnClick()
    {
        BuyOneTimeButtonOnClick();
    }
    void BuyTenTimesGgainButtonOnClick()
    {
        BuyTenTimesButtonOnClick();
    }
    void okButtonOnClick()
    {
        if (!isBtnClick())
            return;
        rewardnode roward = m_accessor.rewardpanel.GetComponent<rewardnode>();
        roward.close();
    }

    /// <summary>
    /// Accepts at most one click per second of real time, unaffected by time scale, and records the
    /// time of each accepted click.
    /// </summary>
    bool isBtnClick()
    {
        if (Time.realtimeSinceStartup - btnclicktime < 1.0f)
        {
            return false;
        }
        btnclicktime = Time.realtimeSinceStartup;
        return true;
    }
    void HelpButtonOnClick()
    {
        // Paper 1 opens the pet probability view; the other papers open the Kingdom view.
        ComponentSingleton<ProbabilityShowUI>.Ins.ShowWithType((m_CurrentPaper == 1 ? ProbabilityShowUI.EProbabilityType.Pet : ProbabilityShowUI.EProbabilityType.Kingdom));
    }
}
