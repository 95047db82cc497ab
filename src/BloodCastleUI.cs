/*
 * Runs the Blood Castle menu. It shows the opening hours and two reward icons, tracks the
 * remaining challenge count and best score to decide whether sweeping is allowed, and drives the
 * matchmaking panel. InitMenuProc wires buttons and subscribes to global events, and
 * DestroyMenuProc removes those subscriptions, so the Refresh handlers only fire while the menu
 * exists. Matching runs in this order: the start button asks the handler to start, the start-match
 * event shows the panel and begins the rolling slots and a countdown, match-result events stop
 * each slot's roll and fill in players, and a final result waits for the rolls to stop before
 * ending the match UI. Sweep results are built step by step by the CoolShow coroutine, and closing
 * that panel asks the server for castle info again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu logic for the Blood Castle screen, using the singleton UI base so other code can reach it
/// through ComponentSingleton&lt;BloodCastleUI&gt;.Ins.
/// </summary>
public class BloodCastleUI : UILogicBase<BloodCastleUI>
{
    /// <summary>
    /// Tells the base class which menu configuration entry this logic belongs to.
    /// </summary>
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuBloodCastle;
        }
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Cleared each time a match starts in RefreshStartMatch.
    /// </summary>
    private Dictionary<string, UITexture> m_dicOpenIDTexture = new Dictionary<string, UITexture>();

    private const uint _raidItemId = 12013u;

    private const uint _expItemId = 65530u;

    private const uint _goldItemId = 65535u;

    /// <summary>
    /// Vertical gap in units left between one reward block and the next in CoolShow.
    /// </summary>
    private const float intervalDisOffset = 20f;

    /// <summary>
    /// View references for every widget used here; InitMenuProc fills it from uiCtrlObj when it is
    /// not assigned, and every other method assumes it is set.
    /// </summary>
    public BloodCastleAccessor m_accessor;

    /// <summary>
    /// True from the start-match event until a cancel or a final match result.
    /// </summary>
    public bool isMatching;

    /// <summary>
    /// Handle of the looping matching sound started in StartRolling, kept so closeMachUI and a
    /// final result can stop it.
    /// </summary>
    private AudioObject audioObjMatch;

    /// <summary>
    /// Hero job, name, level and force are cached from global events and later used to fill the
    /// player's own slot and to drop the player's own entry from match results by name.
    /// </summary>
    private E_JOB_TYPE m_Herojob;

    private string m_HeroName;

    private int m_HeroLevel;

    private int m_Heroforce;

    public int m_NeedBagNum;

    /// <summary>
    /// Callback passed with the start-match event; it is run once after both rolls have started and
    /// is then cleared.
    /// </summary>
    private Action OnEndStartRollingAction;

    /// <summary>
    /// Remaining challenges from RefreshCastleInfe; the match, solo and sweep buttons refuse to act
    /// when it is zero or less.
    /// </summary>
    public int m_currchallengnum;


    protected override void InitMenuProc()
    {
        // The accessor must be resolved before anything below, since every later step reads
        // widgets through it.
        base.InitMenuProc();
        if (m_accessor == null)
        {
            m_accessor = base.uiCtrlObj.GetComponent<BloodCastleAccessor>();
        }
        // Starts with the match panel hidden and both opponent slots reset.
        closeMachUI();
        // The sweep button stays disabled until RefreshCastleInfe decides the player qualifies.
        GUIHelper.SetButtonActive(false, this.m_accessor.m_SweptButton.GetComponent<UIButton>());
        UIEventListener.Get(this.m_accessor.m_StartMatchBtn).onClick = new UIEventListener.VoidDelegate(this.startMatchBtnOnclick);
        UIEventListener.Get(this.m_accessor.m_OneChallengeBtn).onClick = new UIEventListener.VoidDelegate(this.OneChallengeBtnOnclick);
        UIEventListener.Get(this.m_accessor.m_ExitBtn).onClick = new UIEventListener.VoidDelegate(this.ExitCastleUI);
        UIEventListener.Get(this.m_accessor.m_CancelMatchBtn).onClick = new UIEventListener.VoidDelegate(this.CancelMatchOnclick);
        // Each part is padded to two digits, so hour 9 and minute 5 give "09:05".
        m_accessor.m_OpenTimeLabel.text = string.Format("{0}:{1} - {2}:{3}", new object[] 
        {
            WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_OPENTIME_H).parValue.ToString("00"),
            WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_OPENTIME_M).parValue.ToString("00"),
            WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_CLOSETIME_H).parValue.ToString("00"),
            WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_CLOSETIME_M).parValue.ToString("00")
        });
        // Each subscription here has a matching removal in DestroyMenuProc; adding one without the
        // other would keep calling into a destroyed menu.
        GUIGlobalEvent.Instance().OnRefreshCastleInfe += new GUIGlobalEvent.RefreshCastleInfeDelegate(this.RefreshCastleInfe);
        GUIGlobalEvent.Instance().OnRefreshBloodCastleStartMatch += new GUIGlobalEvent.RefreshBloodCastleStartMatchDelegate(this.RefreshStartMatch);
        GUIGlobalEvent.Instance().OnRefreshBloodCastleCanceMatch += new GUIGlobalEvent.RefreshBloodCastleCanceMatchDelegate(this.RefreshCancelMatch);
        GUIGlobalEvent.Instance().OnRefreshBloodyCastleMatchResult += new GUIGlobalEvent.RefreshBloodyCastleMatchResultDelegate(this.RefreshRefreshBloodyCastleMatchResult);
        GlobalEvent.Instance().OnReconnnectedCallback += new GlobalEvent.ReconnectedCallbackDelegate(this.ReconnectedCallback);
        GUIGlobalEvent.Instance().OnRefreshHeroInfo += new GUIGlobalEvent.RefreshHeroInfoDelegate(this.RefreshHeroInfo);
        GUIGlobalEvent.Instance().OnRefreshFightForce += new GUIGlobalEvent.RefreshFightForceDelegate(this.RefreshHeroFightForce);

        // The first reward item comes from the world parameter, with a fixed item id used only
        // when that parameter is missing.
        var xx = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOODCASTLE_FIRST_REWARD);
        uint raidItemId;
        if (xx != null)
        {
            raidItemId = xx.parValue;
        }
        else
        {
            raidItemId = 1021u;
        }
        var raidConfig = ItemConfigManager.Instance().GetItemConfigFromCSV(raidItemId);
        // Pressing the icon shows the item tip under m_TipsTf, using the icon's own collider.
        PressShowItemInfo.Get(m_accessor.m_Itemico1, m_accessor.m_TipsTf, raidConfig,
            m_accessor.m_Itemico1.gameObject.GetComponent<Collider>(), 0);
        var itemIco = m_accessor.m_Itemico1.GetComponent<UIVisitor>();
        if (itemIco != null)
        {
            // The icon picture is drawn on the first sprite of the UIVisitor, and only when the
            // icon has one.
            GUIHelper.FormatEquipView(itemIco.sprites[0], raidConfig, null, true);
        }

        // The second reward icon follows the same steps, with its own parameter and fallback id.
        xx = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOODCASTLE_SEC_REWARD);
        if (xx != null)
        {
            raidItemId = xx.parValue;
        }
        else
        {
            raidItemId = 65529u;
        }
        raidConfig = ItemConfigManager.Instance().GetItemConfigFromCSV(raidItemId);
        PressShowItemInfo.Get(m_accessor.m_Itemico2, m_accessor.m_TipsTf, raidConfig,
            m_accessor.m_Itemico2.gameObject.GetComponent<Collider>(), 0);
        itemIco = m_accessor.m_Itemico2.GetComponent<UIVisitor>();
        if (itemIco != null)
        {
            GUIHelper.FormatEquipView(itemIco.sprites[0], raidConfig, null, true);
        }

        GUIHelper.RegisterHelpButton(m_accessor.m_helpButton, HelpUI.HelpMenuType.BloodCastle, 10, -10);
        GUIGlobalEvent.Instance().OnRefreshBloodWipeOutDatas += WorldMapUI_OnRefreshWipeOutDatas;
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        // Cancels the delayed RefreshCancelMatch that OnUpdateCallBack may have scheduled, so it
        // cannot run after the menu is torn down.
        if (base.IsInvoking("RefreshCancelMatch"))
        {
            base.CancelInvoke("RefreshCancelMatch");
        }
        GUIGlobalEvent.Instance().OnRefreshBloodCastleStartMatch -= new GUIGlobalEvent.RefreshBloodCastleStartMatchDelegate(this.RefreshStartMatch);
        GUIGlobalEvent.Instance().OnRefreshCastleInfe -= new GUIGlobalEvent.RefreshCastleInfeDelegate(this.RefreshCastleInfe);
        GUIGlobalEvent.Instance().OnRefreshBloodCastleStartMatch -= new GUIGlobalEvent.RefreshBloodCastleStartMatchDelegate(this.RefreshStartMatch);
        GUIGlobalEvent.Instance().OnRefreshBloodCastleCanceMatch -= new GUIGlobalEvent.RefreshBloodCastleCanceMatchDelegate(this.RefreshCancelMatch);
        GUIGlobalEvent.Instance().OnRefreshBloodyCastleMatchResult -= new GUIGlobalEvent.RefreshBloodyCastleMatchResultDelegate(this.RefreshRefreshBloodyCastleMatchResult);
        GUIGlobalEvent.Instance().OnRefreshHeroInfo -= new GUIGlobalEvent.RefreshHeroInfoDelegate(this.RefreshHeroInfo);
        GUIGlobalEvent.Instance().OnRefreshFightForce -= new GUIGlobalEvent.RefreshFightForceDelegate(this.RefreshHeroFightForce);
        GlobalEvent.Instance().OnReconnnectedCallback -= new GlobalEvent.ReconnectedCallbackDelegate(this.ReconnectedCallback);
        GUIGlobalEvent.Instance().OnRefreshBloodWipeOutDatas -= WorldMapUI_OnRefreshWipeOutDatas;
    }

    #region 扫荡奖励相关
    /// <summary>
    /// Shows the sweep reward panel. Both close handlers are cleared and the close button hidden so
    /// the panel cannot be closed while CoolShow is still adding items, and startPosY is reset so
    /// the first block starts at y = 0.
    /// </summary>
    private void WorldMapUI_OnRefreshWipeOutDatas(GCMobileCopySweepRst sweepRst)
    {
        if (sweepRst == null || m_accessor.raidReward == null)
        {
            return;
        }
        m_accessor.raidReward.gameObject.SetActive(true);
        m_accessor.raidReward.closeBt000.onClick = null;
        m_accessor.raidReward.closeBt111.onClick = null;
        GUIHelper.HideTransform(this.m_accessor.raidReward.closeBt111.transform);
        startPosY = 0;
        base.StartCoroutine(CoolShow(sweepRst));
    }

    /// <summary>
    /// Most recent clone of the reward container; CloseRaidReward hides only this one.
    /// </summary>
    private GameObject _lastParent;

    /// <summary>
    /// Running y position for the next block in the reward container; it moves down by each block's
    /// height plus intervalDisOffset.
    /// </summary>
    private float startPosY;

    /// <summary>
    /// True once slot 1's roll has stopped; it is reset when a match starts or the slot empties,
    /// and roolAnimstop polls it.
    /// </summary>
    private bool Anim1stop = false;

    /// <summary>
    /// Same as Anim1stop, for slot 2.
    /// </summary>
    private bool Anim2stop = false;

    private CountDown m_MatchCountDown;

    /// <summary>
    /// Delay in seconds between starting the two rolls, and again before the start callback runs.
    /// </summary>
    private float dur = 0.2f;

    /// <summary>
    /// Player count from the last match result, starting at 1 for the player alone; a different
    /// count resets the countdown.
    /// </summary>
    private int currcount = 1;

    /// <summary>
    /// Whether each opponent slot currently shows a player, so an empty result can restart that
    /// slot's roll.
    /// </summary>
    private bool[] positionHasPlayer = new bool[2];

    /// <summary>
    /// Seconds allowed for matching; showMatchUI replaces the default with the TEAM_MATCH_TIME
    /// parameter.
    /// </summary>
    private int m_matchWaitTime = 20;

    /// <summary>
    /// Builds the sweep reward view in timed stages: it clones the container so each result gets a
    /// fresh layout, adds a reward block with one background row per five items, pops in each item,
    /// then adds the end block and restores the close buttons.
    /// </summary>
    private IEnumerator CoolShow(GCMobileCopySweepRst rst)
    {
        var newParent = GameObject.Instantiate(m_accessor.raidReward.parent) as GameObject;
        if (newParent != null)
        {
            newParent.transform.parent = m_accessor.raidReward.parent.transform.parent;
            newParent.transform.localPosition = m_accessor.raidReward.parent.transform.localPosition;
            newParent.transform.localScale = m_accessor.raidReward.parent.transform.localScale;
            newParent.transform.localRotation = m_accessor.raidReward.parent.transform.localRotation;

            UIPanel rootPanel = m_accessor.GetComponent<UIPanel>();
            UIPanel mePanel = newParent.GetComponent<UIPanel>();
            if (rootPanel != null && mePanel != null)
            {
                // Six depth levels above the root panel keep the clone drawn over the menu.
                mePanel.depth = rootPanel.depth + 6;
            }
            _lastParent = newParent;
        }
        ItemInMsg_CSharp[] items = rst.sweepPrizeItems;
        var delta = new WaitForSeconds(0.2f);
        #region 历练奖励
        yield return delta;
        //历练奖励
        GameObject newObj = CreateTempalte(m_accessor.raidReward.template.gameObject, newParent);
        // Without the reward block nothing else can be placed, so the coroutine ends here.
        if (newObj == null)
            yield break;
        GUISFXHelper.PlaySFX(E_SfxType.jiangli_lingqu);
        var tempPos = newObj.transform.localPosition;
        newObj.transform.localPosition = new Vector3(tempPos.x, startPosY, tempPos.z);
        LevelReward big = newObj.GetComponent<LevelReward>();
        if (big != null)
        {
            big.title.text = GUIHelper.ParseStringTable(1050314);
            // Rows of five, rounded up, with at least one; for example 7 items give 7 % 5 = 2, so
            // 7 / 5 + 1 = 2 rows, 10 items give exactly 2, and 0 items give 1.
            int itemCount = FilterDataNum(items);
            if (itemCount == 0)
                itemCount = 1;
            else if (itemCount % 5 > 0)
                itemCount = itemCount / 5 + 1;
            else
                itemCount = itemCount / 5;
            for (int i = 0; i < itemCount; i++)
            {
                CreateTempalte(big.tempalteBg.gameObject, big.BgParent);
            }
            UIGrid grid = big.BgParent.GetComponent<UIGrid>();
            if (grid != null)
                grid.Reposition();
            // The yields between repositioning and resetting the scroll view spread the stages
            // over 0.2-second steps so each appears in turn.
            yield return delta;
            ResetScrollView(newParent);
            yield return delta;
        }
        else
        {
            yield break;
        }
        // Items appear faster than the blocks, one every 0.08 seconds.
        delta = new WaitForSeconds(0.08f);
        Int32 realIndex = 0;
        for (int i = 0; i < items.Length; i++)
        {
            // Null entries, entries with type 0 and entries with no count are not shown.
            if (items[i] == null || items[i].itemType == 0 || items[i].itemDurableOrNum <= 0)
                continue;
            realIndex++;
            // The cell position comes from realIndex, so skipped entries leave no gaps in the
            // five-wide grid.
            CreateRaidItem(realIndex - 1, items[i].itemType, items[i].itemLev, items[i].itemDurableOrNum, big.template.gameObject, big.parent);
            yield return delta;
        }
        // The next block goes below this one; for example a 300-unit-tall block moves startPosY
        // from 0 to -320.
        Bounds size = NGUIMath.CalculateRelativeWidgetBounds(newObj.transform);
        startPosY -= (size.max.y - size.min.y + intervalDisOffset);
        #endregion 历练奖励
        #region 血色堡垒结束
        yield return new WaitForSeconds(0.1f);
        var end = CreateTempalte(m_accessor.raidReward.raidEndTemplate, newParent);
        if (end != null)
        {
            end.name = "End";
            var _tempPos = end.transform.localPosition;
            end.transform.localPosition = new Vector3(_tempPos.x, startPosY, _tempPos.z);
        }
        ResetScrollView(newParent);
        // The close button is moved into place and both handlers are attached only now, once the
        // whole view has been built.
        m_accessor.raidReward.closeBt111.transform.localPosition = new Vector3(255f, 260f, -19f);
        m_accessor.raidReward.closeBt000.onClick = CloseRaidReward;
        // Added with += and removed with -= in CloseRaidReward; the earlier null assignment in
        // WorldMapUI_OnRefreshWipeOutDatas keeps this to a single handler per show.
        m_accessor.raidReward.closeBt111.onClick += CloseRaidReward;
        GUISFXHelper.PlaySFX(E_SfxType.jiesuan_shengli);
        #endregion 血色堡垒结束

        if (end != null)
        {
            // The end block's first label shows the union bonus.
            InitUnionBuffExtra(end.transform);
        }
    }

	//军团加成
    private void InitUnionBuffExtra(Transform endTs)
	{
		UIVisitor visit = endTs.GetComponent<UIVisitor>();
		if(visit == null)
		{
			return;
		}
		String curEffect = UnionManager.Instance ().GetUnionBuffEffectStr (EBuffTypeInUnion.EBuffType_BloodyCastle_EXP);
		if (string.IsNullOrEmpty (curEffect) == false)
		{
			UnionBuffEffectCreate.Create (EBuffTypeInUnion.EBuffType_BloodyCastle_EXP, visit.labels [0]);
		}
		else
		{
			visit.labels[0].text = string.Empty;
		}
	}

    /// <summary>
    /// Calls KengDieRestrictVertical on the target's UIScrollView after content changes; a null
    /// target or a missing scroll view is ignored.
    /// </summary>
    private void ResetScrollView(GameObject target)
    {
        if (target != null)
        {
            UIScrollView scrollView = target.GetComponent<UIScrollView>();
            if (scrollView != null)
            {
                scrollView.KengDieRestrictVertical();
            }
        }
    }

    /// <summary>
    /// Counts entries with a non-zero item type; a null or empty array gives 0.
    /// </summary>
    private int FilterDataNum(ItemInMsg_CSharp[] items)
    {
        int result = 0;
        if (items != null && items.Length > 0)
        {
            foreach (var item in items)
            {
                if (item.itemType != 0)
                    result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Clones a template, activates it and puts it under the parent with scale 1, no rotation and a
    /// zero local position; callers set the real position afterwards.
    /// </summary>
    private GameObject CreateTempalte(GameObject template, GameObject parent)
    {
        GameObject newObj = GameObject.Instantiate(template) as GameObject;
        newObj.SetActive(true);
        newObj.transform.parent = parent.transform;
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localRotation = Quaternion.identity;
        return newObj;
    }

    /// <summary>
    /// Adds one sweep item to a five-column grid with 100-unit cells, sets its icon, count,
    /// "+level" text and press tip, then plays a pop animation.
    /// </summary>
    private void CreateRaidItem(int index, uint itemId, uint level, uint count, GameObject tempalte, GameObject parent)
    {
        GameObject newObj = CreateTempalte(tempalte, parent);
        if (newObj != null)
        {
            newObj.name = index.ToString();
            LevelRewardDetail details = newObj.GetComponent<LevelRewardDetail>();
            if (details != null)
            {
                ItemConfig config = ItemConfigManager.Instance().GetItemConfigFromCSV(itemId);
                GUIHelper.FormatEquipView(details.icon, config, details.qualityIcon, true);
                details.count.text = count.ToString();
                // Level 0 leaves the level label empty; level 3 shows "+3".
                details.lvLabel.text = level > 0 ? string.Format("+{0}", level) : string.Empty;
                PressShowItemInfo.Get(newObj, m_accessor.raidItemTipRoot, config, newObj.GetComponent<Collider>(), 6);
            }
            // Index 7 gives column 7 % 5 = 2 and row 7 / 5 = 1, so x = 200 and y = -100.
            float offsetX = (index % 5) * 100;
            float offsetY = -(index / 5) * 100;
            newObj.transform.localPosition = new Vector3(offsetX, offsetY, 0);
            TweenScale scale = TweenScale.Begin(newObj, 0.2f, Vector3.one * 1.2f);
            scale.from = Vector3.one;
            // The curve goes 0, 1, 0 over the tween, so the item grows toward 1.2 and returns to
            // its normal size instead of staying enlarged.
            AnimationCurve curve = new AnimationCurve();
            curve.AddKey(new Keyframe(0f, 0f));
            curve.AddKey(new Keyframe(0.5f, 1f));
            curve.AddKey(new Keyframe(1f, 0f));
            scale.animationCurve = curve;
        }
    }

    /// <summary>
    /// Hides the latest reward clone and the reward panel, removes the added close handler, and
    /// asks the server for castle info again.
    /// </summary>
    private void CloseRaidReward(GameObject go)
    {
        if (_lastParent != null) _lastParent.SetActive(false);
        m_accessor.raidReward.gameObject.SetActive(false);
        m_accessor.raidReward.closeBt111.onClick -= CloseRaidReward;
        NetworkProxy.SendGetBloodyCastleInfoReq();
    }
    #endregion

    private void RefreshHeroInfo(E_JOB_TYPE job, string heroName, int heroLevel)
    {
        m_HeroName = heroName;
        m_Herojob = job;
        m_HeroLevel = heroLevel;
    }

    private void RefreshHeroFightForce(int force)
    {
        m_Heroforce = force;
    }

    /// <summary>
    /// Opens the match panel: it re-enables the exit button, hides both blackboards by scaling them
    /// to zero, fills the player's own slot from the cached hero data, resets the opponent slots,
    /// starts rolling after 0.5 seconds and starts the countdown.
    /// </summary>
    private void showMatchUI()
    {
        if (this.m_accessor.m_MatchUINode != null)
        {
            UIButton btn = this.m_accessor.m_ExitBtn.GetComponent<UIButton>();
            if (btn != null)
                btn.enabled = true; 
            UIEventListener.Get(this.m_accessor.m_ExitBtn).onClick = new UIEventListener.VoidDelegate(this.ExitCastleUI);
            m_accessor.m_MatchPlay1BlackBoard.transform.localScale = Vector3.zero;
            m_accessor.m_MatchPlay2BlackBoard.transform.localScale = Vector3.zero;
            this.m_accessor.m_MatchUINode.SetActive(true);
            ShowPlayInfo(m_accessor.m_myplayer, m_HeroName, m_HeroLevel, m_Heroforce,VipManager.Instance().VipLevel);
			SetEndPlayerIcon (m_accessor.m_myplayer, m_Herojob); //设置player的职业
            InitPlayerInfos();
            // Invoke calls by method name, so renaming StartRolling would silently stop the rolls.
            base.Invoke("StartRolling", 0.5f);
            m_matchWaitTime = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEAM_MATCH_TIME).parValue;
            SetMatchWaitTime(m_matchWaitTime);
        }
    }

    /// <summary>
    /// Resets both opponent slots, hides the match panel and stops the matching sound if it is
    /// playing.
    /// </summary>
    private void closeMachUI()
    {
        InitPlayerInfos();
        this.m_accessor.m_MatchUINode.SetActive(false);
        if (audioObjMatch != null)
        {
            GUISFXHelper.Stop(audioObjMatch);
        }
    }

    /// <summary>
    /// Solo entry. With challenges left it compares empty bag slots with the required count; when
    /// there are too few, a hint offers either hiding this menu to open the system menu or entering
    /// anyway. Entering sends the solo request and ends the match UI with true.
    /// </summary>
    private void OneChallengeBtnOnclick(GameObject go)
    {
        if (m_currchallengnum > 0)
        {
            int num = BagManager.Instance().getAllEmptySlot();
            int needNum = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOOD_CASTLE_NEEDBAGNUM).parValue;
            if (num < needNum)
            {
                GUIHelper.CreateCleanBagHint(needNum, delegate
                {
                    ComponentSingleton<BloodCastleUI>.Ins.Hide(true);
                    GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
                }, delegate
                {
                    NetworkProxy.SendSoloEnterBloodyCastleReq();
                    GUIGlobalEventHandler.Instance().BloodCastleMatchUIEnd(true);
                });
            }
            else
            {
                NetworkProxy.SendSoloEnterBloodyCastleReq();
                GUIGlobalEventHandler.Instance().BloodCastleMatchUIEnd(true);
            }

        }
        else
        {
            // With no challenges left a hint box is shown instead.
            string message = GUIHelper.ParseStringTable(1050315);
            ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(message, true);
        }
    }

    private void startMatchBtnOnclick(GameObject go)
    {
        // Resets the roll flags, slot occupancy and player count before the server answers, so
        // results from an earlier match cannot carry over.
        if (m_currchallengnum > 0)
        {
            GUIGlobalEventHandler.Instance().StartBloodMatch(true);
            Anim1stop = false;
            Anim2stop = false;
            positionHasPlayer[0] = false;
            positionHasPlayer[1] = false;
            currcount = 1;
            UIButton btn = this.m_accessor.m_CancelMatchBtn.GetComponent<UIButton>();
            if (btn != null)
            {
                GUIHelper.SetButtonActive(true, btn);
            }

        }
        else
        {
            string message = GUIHelper.ParseStringTable(1050315);
            ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(message, true);
        }
    }

    /// <summary>
    /// Tells the handler to cancel, then closes the panel locally right away without waiting for
    /// the cancel event.
    /// </summary>
    private void CancelMatchOnclick(GameObject go)
    {
        GUIGlobalEventHandler.Instance().CancelBloodMatch();
        RefreshCancelMatch();
        currcount = 1;
    }

    /// <summary>
    /// After a reconnect the cancel button is enabled again so a match still running can be
    /// cancelled.
    /// </summary>
    private void ReconnectedCallback()
    {
        UIButton btn = this.m_accessor.m_CancelMatchBtn.GetComponent<UIButton>();
        if (btn != null)
        {
            GUIHelper.SetButtonActive(true, btn);
        }
    }
    private void ExitCastleUI(GameObject go)
    {
        GUIGlobalEventHandler.Instance().ExitBloodMatchUI();
    }

    /// <summary>
    /// Start-match event: keeps the callback that HandlerRolling will run, marks matching and opens
    /// the panel.
    /// </summary>
    private void RefreshStartMatch(Action action)
    {
        OnEndStartRollingAction = action;
        isMatching = true;
        m_dicOpenIDTexture.Clear();
        showMatchUI();
    }

    /// <summary>
    /// Runs both from the cancel event and from the delayed Invoke in OnUpdateCallBack; a pending
    /// delayed call is cancelled first so it cannot run a second time.
    /// </summary>
    private void RefreshCancelMatch()
    {
        if (base.IsInvoking("RefreshCancelMatch"))
        {
            base.CancelInvoke("RefreshCancelMatch");
        }
        isMatching = false;
        if (this.m_accessor.m_MatchUINode.activeSelf)
        {
            closeMachUI();
        }
    }

    /// <summary>
    /// Sets the cancel button's first UIVisitor button active or inactive.
    /// </summary>
    private void ActiveCancelMatchBtn(bool active)
    {
        UIVisitor visitor = this.m_accessor.m_CancelMatchBtn.GetComponent<UIVisitor>();
        GUIHelper.SetButtonActive(active, visitor.buttons[0]);
    }


    /// <summary>
    /// Applies a match result. count is the number of matched players including the player; each
    /// shown opponent uses up one, so count 3 with [self, A, B] skips self by name, puts A in slot
    /// 0 and B in slot 1, while count 2 fills only slot 0. Slots left over are sent as empty, which
    /// restarts their roll if they held someone.
    /// </summary>
    private void RefreshRefreshBloodyCastleMatchResult(int count, BloodyCastleMatchPlayerInfo[] playerinfo, bool isFinal, int Counttime)
    {
        // A new player count restarts the countdown with the time already spent since the server
        // time; with 20 seconds allowed and 5 passed the timer shows 15, and with 20 or more
        // passed it restarts at the full 20.
        if (m_MatchCountDown != null && currcount != count)
        {
            DateTime dtfainal = GUIHelper.ConvertClientTime_GMT((UInt64)Counttime);
            if (Logger.ms_bEnabled)
            {
                Logger.Log("CurrentTime = " + GameInfo.Instance().CurrentTime.ToString());
            }
            if (Logger.ms_bEnabled)
            {
                Logger.Log("++++++++++++++++ = " + dtfainal.ToString());
            }
            int pastedtime = (int)(GameInfo.Instance().CurrentTime - dtfainal).TotalSeconds;
            
            if (pastedtime < m_matchWaitTime)
            {
                m_MatchCountDown.SetTimer(m_matchWaitTime - pastedtime);
            }
            else
            {
                m_MatchCountDown.SetTimer(m_matchWaitTime);
            }
            currcount = count;
        }
        // A final result stops the countdown and sound, cancels any pending delayed cancel, and
        // lets roolAnimstop end the match UI once the rolls have stopped.
        if (isFinal)
        {
            m_MatchCountDown.Stop();
            GUISFXHelper.Stop(audioObjMatch);
            base.StartCoroutine(roolAnimstop(count));
            isMatching = false;
            if (base.IsInvoking("RefreshCancelMatch"))
            {
                base.CancelInvoke("RefreshCancelMatch");
            }
        }
        int playercount = 0;
        foreach (BloodyCastleMatchPlayerInfo rolePlayerInfo in playerinfo)
        {
            //剔除自己
            if (count > 1 && !string.Equals(rolePlayerInfo.name, m_HeroName))
            {
                MatchPlayerEnd(playercount, rolePlayerInfo.name, rolePlayerInfo.level, (E_JOB_TYPE)rolePlayerInfo.job, (int)rolePlayerInfo.fightNum, rolePlayerInfo.roleOpenID, rolePlayerInfo.vipLv);
                playercount++;
                count--;
            }
        }
        for (; playercount < 2; ++playercount)
        {
            MatchPlayerEnd(playercount, string.Empty, 0, E_JOB_TYPE.NOTLIMIT, 0,string.Empty,0);    // 空位置
        }
    }

    /// <summary>
    /// Grade letter: 0 to 5 give D, C, B, A, S and SS, and any other value gives SSS.
    /// </summary>
    private string getScoreStr(int score)
    {
        switch (score)
        {
            case 0: return "D";
            case 1: return "C";
            case 2: return "B";
            case 3: return "A";
            case 4: return "S";
            case 5: return "SS";
            default: return "SSS";
        }
    }

    private const uint creditsParLevel = 310;
    /// <summary>
    /// Finds the grade by checking score thresholds held in the seven world parameters from 310
    /// upward, in order, and returning the first index whose threshold is at least the score.
    /// Missing parameters are skipped, and a score above every threshold gives 0. For example, if
    /// parameter 310 held 100 and 311 held 200, a score of 150 would give 1, which is "C".
    /// </summary>
    private int creditstogrades(uint credits)
    {
        for (uint i = 0; i < 7; ++i)
        {
            WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(creditsParLevel + i);
            if (parConfig != null)
            {
                if (credits <= parConfig.parValue)
                {
                    return (int)i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Castle info event: stores the remaining challenges, shows the counts and ticket cost, and
    /// enables sweeping only when a best score exists and the VIP level meets the required level.
    /// </summary>
    private void RefreshCastleInfe(int challengnum, int maxchallengnum, uint maxScore)
    {
        m_currchallengnum = challengnum;
        this.m_accessor.m_CurrentCount.text = challengnum.ToString();
        this.m_accessor.m_ChallengCount.text = maxchallengnum.ToString();
        uint viplevel = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOODCASTLE_WIPE_VIPLEVEL).parValue;
        uint ticket = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BLOODCASTLE_WIPE_TICKET).parValue;
        m_accessor.m_SweptneedValueLabel.text = ticket.ToString();

        int grades = creditstogrades(maxScore);
        if ((maxScore > 0)  && (VipManager.Instance().VipLevel >= viplevel))
        {
            m_accessor.m_SweptButtonLabel.text = string.Format(GUIHelper.ParseStringTable(1050316), getScoreStr(grades));
            GUIHelper.SetButtonActive(true, m_accessor.m_SweptButton.GetComponent<UIButton>());
            UIEventListener.Get(m_accessor.m_SweptButton.gameObject).onClick = new UIEventListener.VoidDelegate(SweptBtnOnclick);
            m_accessor.m_OpenConditionLabel.gameObject.SetActive(false);
        }
        else
        {
            // Otherwise the button is disabled and the condition label shows the required VIP
            // sprite, such as "V3" for level 3; it is hidden when no VIP level is required.
            m_accessor.m_SweptButtonLabel.text = string.Format(GUIHelper.ParseStringTable(1050317), getScoreStr(grades));
            GUIHelper.SetButtonActive(false, m_accessor.m_SweptButton.GetComponent<UIButton>());
            m_accessor.m_OpenConditionLabel.gameObject.SetActive(true);
            if (viplevel > 0)
            {
                m_accessor.m_OpenConditionLabel.gameObject.SetActive(true);
                m_accessor.m_NeedVipSprite.spriteName = string.Format("V{0}", viplevel);
            }
            else
            {
                m_accessor.m_OpenConditionLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sweep request, allowed only while challenges remain.
    /// </summary>
    private void SweptBtnOnclick(GameObject go)
    {
        if (m_currchallengnum > 0)
        {
            GUIGlobalEventHandler.Instance().RequestWipeBloodCastleLevel();
        }
        else
        {
            string message = GUIHelper.ParseStringTable(1050315);
            ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(message, true);
        }
    }


    /// <summary>
    /// Stops both opponent rolls and hides both opponent slots.
    /// </summary>
    private void InitPlayerInfos()
    {
        m_accessor.m_rollAnim1.Reset();
        m_accessor.m_rollAnim2.Reset();
        HidePlayerInfo(m_accessor.m_player1);
        HidePlayerInfo(m_accessor.m_player2);
    }

    /// <summary>
    /// Resets the slot's VIP image to level 0 and disables every sprite and label, leaving their
    /// text unchanged.
    /// </summary>
    private void HidePlayerInfo(UIVisitor visitor)
    {
        SetVipImg(visitor, 0);
        if (visitor.sprites.Length > 0)
        {
            foreach (UISprite sprite in visitor.sprites)
            {
                sprite.enabled = false;
            }
        }
        if (visitor.labels.Length > 0)
        {
            foreach (UILabel label in visitor.labels)
            {
                label.enabled = false;
            }
        }
    }

    /// <summary>
    /// When opening, it waits 0.2 seconds and then fades each listed widget in, starting each one
    /// half the duration after the last and setting button colours to white; when closing, it fades
    /// them all out at once.
    /// </summary>
    private IEnumerator OpenUIAnim(bool open, float duration)
    {
        if (open)
        {
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject go in m_accessor.m_AnimWidgetlist)
            {
                yield return new WaitForSeconds(duration / 2);
                TweenAlpha.Begin(go, duration, 1);

                UIButton btn = go.GetComponent<UIButton>();
                if (btn != null)
                {
                    btn.defaultColor = Color.white;
                }
            }
        }
        else
        {
            foreach (GameObject go in m_accessor.m_AnimWidgetlist)
            {
                TweenAlpha.Begin(go, duration, 0);
            }
        }
        yield return null;
    }


    /// <summary>
    /// Updates one opponent slot. An empty job marks an empty slot, which restarts the roll only if
    /// the slot held a player. Otherwise the job icon is set and the roll is stopped, and the info
    /// is filled in once it stops when the level is above 0, or right away if it had already
    /// stopped.
    /// </summary>
    private void MatchPlayerEnd(int position, string playerName, int level, E_JOB_TYPE job, int forces, string roleOpenID,uint viplevel)
    {
        if (position == (int)(CastleMatchInfo.CastleMatchPosition.Player1))
        {
            if (job == E_JOB_TYPE.NOTLIMIT)
            {
                if (positionHasPlayer[position])
                {
                    positionHasPlayer[position] = false;
                    m_accessor.m_rollAnim1.Reset();
                    Anim1stop = false;
                    HidePlayerInfo(m_accessor.m_player1);
                    m_accessor.m_rollAnim1.StartRolling();
                }
                return;
            }
            SetEndPlayerIcon(m_accessor.m_playerMainScroll1, job);
            if (Anim1stop)
            {
                ShowPlayInfo(m_accessor.m_player1, playerName, level, forces, viplevel);
            }
            else
            {
                m_accessor.m_rollAnim1.StopRolling(delegate
                {
                    Anim1stop = true;
                    if (level > 0)
                    {
                        ShowPlayInfo(m_accessor.m_player1, playerName, level, forces, viplevel);
                    }
                }, Vector3.zero);
                positionHasPlayer[position] = true;
                GUISFXHelper.PlaySFX(E_SfxType.pipei_jieshu);
            }
        }
        else if (position == (int)(CastleMatchInfo.CastleMatchPosition.Player2))
        {
            // Slot 2 mirrors slot 1, with its own roll, flag and widgets.
            if (job == E_JOB_TYPE.NOTLIMIT)
            {
                if (positionHasPlayer[position])
                {
                    positionHasPlayer[position] = false;
                    m_accessor.m_rollAnim2.Reset();
                    Anim2stop = false;
                    HidePlayerInfo(m_accessor.m_player2);
                    m_accessor.m_rollAnim2.StartRolling();
                }
                return;
            }
            SetEndPlayerIcon(m_accessor.m_playerMainScroll2, job);
            if (Anim2stop)
            {
                ShowPlayInfo(m_accessor.m_player2, playerName, level, forces, viplevel);
            }
            else
            {
                m_accessor.m_rollAnim2.StopRolling(delegate
                {
                    Anim2stop = true;
                    if (level > 0)
                    {
                        ShowPlayInfo(m_accessor.m_player2, playerName, level, forces, viplevel);
                    }
                }, Vector3.zero);
                positionHasPlayer[position] = true;
                GUISFXHelper.PlaySFX(E_SfxType.pipei_jieshu);
            }
        }
    }

    /// <summary>
    /// Waits until the rolls that this count needs have stopped (none for 1, slot 1 for 2, both for
    /// 3), checking once per frame, then ends the match UI with false.
    /// </summary>
    private IEnumerator roolAnimstop(int count)
    {
        yield return new WaitForSeconds(0.1f);
        bool end = false;
        while (!end)
        {
            if (count <= 1)
            {
                end = true;
            }
            else if (count == 2)
            {
                if (Anim1stop)
                {
                    end = true;
                }
            }
            else if (count == 3)
            {
                if (Anim1stop && Anim2stop)
                {
                    end = true;
                }
            }
            yield return null;
        }
        GUIGlobalEventHandler.Instance().BloodCastleMatchUIEnd(false);
    }

    /// <summary>
    /// 设置本职业小图标
    /// </summary>
    /// <param name="visitor"></param>
    /// <param name="job"></param>
    private void SetEndPlayerIcon(UIVisitor visitor, E_JOB_TYPE jobID)
    {
        // The job icon goes on the first sprite.
        visitor.sprites[0].spriteName = GUIHelper.GetJobIconName(jobID);
    }

    /// <summary>
    /// 显示玩家
    /// </summary>
    /// <param name="visitor"></param>
    /// <param name="job"></param>
    /// <param name="name"></param>
    /// <param name="level"></param>
    /// <param name="forces"></param>
    private void ShowPlayInfo(UIVisitor visitor, string name, int level, int forces, uint viplevel)
    {
        visitor.labels[0].text = name;
        visitor.labels[1].text = "Lv" + level.ToString();
        if (forces > 0)
        {
            visitor.labels[2].text = forces.ToString();
        }
        ShowPlayInfoEffect(visitor);
        SetVipImg(visitor, viplevel);
    }


    /// <summary>
    /// Reuses the VIP image under the slot when there is one and creates it under vipParentTs when
    /// there is not, then moves the name label to x = 70 when a VIP level is shown and to x = 20
    /// when it is 0, leaving room for the badge.
    /// </summary>
    private void SetVipImg(UIVisitor visitor,uint vipLv)
    {
        if (visitor !=null)
        {
            VipImage image = visitor.GetComponentInChildren<VipImage>();
            if (image != null)
            {
                image.ChangeVipLevel(vipLv);
            }
            else 
            {
                VipManager.Instance().CreateVipImage(visitor.vipParentTs.gameObject, vipLv, UIWidget.Pivot.Left, 20, VipImage.Type.v);
            }
            visitor.labels[0].transform.localPosition = (vipLv > 0 ? new Vector3(70f, 52f, 0f) : new Vector3(20f, 52f, 0f));
        }
    }
    /// <summary>
    /// 显示一些效果
    /// </summary>
    /// <param name="visitor"></param>
    private void ShowPlayInfoEffect(UIVisitor visitor)
    {
        float duration = 0.5f;
        if (visitor.sprites.Length > 0)
        {
            foreach (UISprite sprite in visitor.sprites)
            {
                sprite.enabled = true;
            }
        }
        if (visitor.labels.Length > 0)
        {
            foreach (UILabel label in visitor.labels)
            {
                label.enabled = true;
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from showMatchUI; it starts the matching sound and the
    /// staggered rolls.
    /// </summary>
    private void StartRolling()
    {
        audioObjMatch = GUISFXHelper.PlaySFX(E_SfxType.pipei_guocheng);
        base.StartCoroutine(HandlerRolling());
    }

    
    /// <summary>
    /// Starts roll 1, then roll 2 after dur seconds, and runs the start callback after another dur,
    /// 0.4 seconds in all with the default.
    /// </summary>
    IEnumerator HandlerRolling()
    {
        m_accessor.m_rollAnim1.StartRolling();
        yield return new WaitForSeconds(dur);
        m_accessor.m_rollAnim2.StartRolling();
        yield return new WaitForSeconds(dur);
        HandleOnEndStartRollingAction();
    }

    /// <summary>
    /// Runs the callback only once, since it is cleared after use.
    /// </summary>
    private void HandleOnEndStartRollingAction()
    {
        if (OnEndStartRollingAction != null)
        {
            OnEndStartRollingAction();
            OnEndStartRollingAction = null;
        }
    }

    /// <summary>
    /// Stops and drops any earlier countdown before creating the new one, so only one countdown
    /// drives OnUpdateCallBack.
    /// </summary>
    private void SetMatchWaitTime(int counttime)
    {
        if (m_MatchCountDown != null)
        {
            m_MatchCountDown.Stop();
            m_MatchCountDown = null;
        }
        m_MatchCountDown = new CountDown(counttime);
        m_MatchCountDown.OnUpdateCallBack = OnUpdateCallBack;
        ComponentSingleton<CountDownManager>.Ins.AddAction(m_MatchCountDown);
    }

    /// <summary>
    /// On each countdown tick while the menu is shown, the slider shows remaining time over total
    /// time, for example 10 of 20 seconds gives 0.5. When time reaches zero, a cancel is scheduled
    /// 10 seconds later, which a final result or a cancel can still call off.
    /// </summary>
    private void OnUpdateCallBack(ActionBase ab)
    {
        if (m_MatchCountDown != null && IsShow)
        {
            double time = m_MatchCountDown.GetRemaining().TotalSeconds;
            float sliderValue = (float)time / m_matchWaitTime;
            m_accessor.m_match_TimeSlider.value = sliderValue;
            m_accessor.m_match_timeLabel.text = ((int)time).ToString();
            if (time <= 0)
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("服务器没有响应，匹配取消------------------");
                }
                base.Invoke("RefreshCancelMatch", 10f);
            }
        }
    }

}
