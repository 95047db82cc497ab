/*
 * Runs the local PVP main menu: the player's portrait, VIP buff and opening hours, a match button
 * with a 15-second cooldown, and three award boxes that unlock at 3, 7 and 10 wins. A match click
 * passes the cooldown, opening-hours and remaining-tries checks, then switches to the match view
 * and sends the match request; a match-end or timeout event later switches back. Self-info events
 * redraw the win counter and the award boxes, a click on the one claimable box sends a prize
 * request, and the prize result stores the new progress and redraws the boxes. LocalPvpVisitor is
 * the rank card used by the ranking menu and switches between its model and its equipment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LocalPvpVisitor : UIVisitor
{
    public Transform m_equipmentRoot;
    public UIModleView m_modelView;
    public UIVisitor[] m_equipments;
    public Transform m_tipRoot;
    public Transform m_hasBodyTs;
    public Transform m_noBodyTs;
    public ForceRankWingPress m_wingPress;

    /// <summary>
    /// Starts false so the call in Start flips it to true, which means a card first shows its
    /// model.
    /// </summary>
    private bool m_showModel = false;

    public void Start()
    {
        UIEventListener.Get(buttons[0].gameObject).onClick = ShowModelOrEquip;
        ShowModelOrEquip(null);
    }

    /// <summary>
    /// Each call flips the mode: the model view and the equipment root are never shown together,
    /// and labels[3] gets the text for the current mode.
    /// </summary>
    void ShowModelOrEquip(GameObject go)
    {
        m_showModel = !m_showModel;
        labels[3].text = m_showModel ? GUIHelper.ParseStringTable(1050433) : GUIHelper.ParseStringTable(1050432);
        if(m_showModel)
        {
            GUIHelper.ShowActive(m_modelView.transform, true);
            GUIHelper.HideTransform(m_equipmentRoot);
        }
        else
        {
            GUIHelper.ShowActive(m_modelView.transform, false);
            GUIHelper.ShowTransform(m_equipmentRoot);
        }
    }
}

public class LocalPvpUI : UILogicBase<LocalPvpUI>
{
    /// <summary>
    /// Matches the "/10" written into the challenge counter and is the top limit for buying more
    /// tries.
    /// </summary>
    private const int MAX_CHANLLANGE_TIMES = 10;
    private const int TIME_BETWEEN_START_MATCH = 15;

    protected override GUIMenuConfig.E_UINameType MyMenuType { get { return GUIMenuConfig.E_UINameType.MenuLocalPvp; } }
    public LocalPvpAccessor m_accessor;

    float m_lastTimeStartClick;
    /// <summary>
    /// Seconds left before another match click: zero before the first click, and negative once the
    /// cooldown is over. Example: a click at 100 s read at 106 s gives 15 - 6 = 9.
    /// </summary>
    public float LeftTimeCanStartMatch
    {
        get
        {
            if(m_lastTimeStartClick == 0)
            {
                return 0;
            }
            return TIME_BETWEEN_START_MATCH - (Time.realtimeSinceStartup - m_lastTimeStartClick);
        }
    }

    private string timeopenstr;
    private string timeclosestr;
    private int m_localPrizeProgress;
    /// <summary>
    /// Win thresholds of the three award boxes; box i is claimable once the win count reaches
    /// m_awardNeedCount[i] and the stored prize progress is below that threshold.
    /// </summary>
    private int[] m_awardNeedCount = new int[3] { 3, 7, 10 };

    protected override bool GameCameraMark
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<LocalPvpAccessor>();   
        }
        InitUI();
        GUIGlobalEvent.Instance().OnLocalPvpMatchEnd += LoacalPvpMatchEndHandler;
        GUIGlobalEvent.Instance().OnRefreshLocalPvpRivalHeroInfo += RefreshLocalPvpRivalHeroInfoHandler;
        GUIGlobalEvent.Instance().OnRefreshLocalPvpSelfInfo += RefreshLocalPvpSelfInfo;
        GlobalEvent.Instance().OnPvpGetPrizeRst += HandleOnLocalPvpGetPrizeRst;
        GUIHelper.RegisterHelpButton(m_accessor.m_helpButton, HelpUI.HelpMenuType.LocalPvp, MAX_CHANLLANGE_TIMES, -10);
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnLocalPvpMatchEnd -= LoacalPvpMatchEndHandler;
        GUIGlobalEvent.Instance().OnRefreshLocalPvpRivalHeroInfo -= RefreshLocalPvpRivalHeroInfoHandler;
        GUIGlobalEvent.Instance().OnRefreshLocalPvpSelfInfo -= RefreshLocalPvpSelfInfo;
        GlobalEvent.Instance().OnPvpGetPrizeRst -= HandleOnLocalPvpGetPrizeRst;
    }

    private void InitUI()
    {
        GUIHelper.ShowActive(m_accessor.m_matchUI.transform, false);
        SetMatchStatu();
        // The portrait atlas and sprite both come from the player's job type.
        m_accessor.m_spHeroPortrait.atlas = UIAtlasManager.Ins.GetNPCAtlas(GUIHelper.GetJobPortraitAtlas((E_JOB_TYPE)MyPlayerInfo.Instance().JobType));
        m_accessor.m_spHeroPortrait.spriteName = GUIHelper.GetJobPortraitIcon((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        m_accessor.m_spHeroPortrait.MakePixelPerfect();
        uint vipLevel = MyPlayerInfo.Instance().MyAssetProperty.vip_lvl;
        // A VIP level of 0 is treated as 1, both for the arena buff lookup and for the VIP image.
        if (vipLevel == 0)
        {
            vipLevel = 1;
        }
        int buffID = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.ArenaBuff, (int)vipLevel);
        BuffConfig buffCfg = BuffConfigManager.Instance().GetBuffConfig(buffID);
        if (buffCfg != null)
        {
            m_accessor.m_lblBuffDesc.text = buffCfg.m_strDesc;
        }

        Transform vipRoot = m_accessor.m_vipRoot;
        if (vipRoot != null)
        {
            // An existing VipImage under the root is updated; one is created only if none is
            // found.
            VipImage vip = vipRoot.GetComponentInChildren<VipImage>();
            if (vip != null)
            {
                vip.ChangeVipLevel(vipLevel);
            }
            else
            {
                VipManager.Instance().CreateVipImage(vipRoot.gameObject, vipLevel, UIWidget.Pivot.Right, 20, VipImage.Type.v);
            }
        }

        // The opening hours are formatted as zero-padded HH:MM, for example 9:05 becomes "09:05",
        // and are kept for the out-of-hours message in BtnMatchOnClick.
        timeopenstr = string.Format("{0:D2}:{1:D2}", Helper.LocalPvpStartTime.Hour, Helper.LocalPvpStartTime.Minute);
        timeclosestr = string.Format("{0:D2}:{1:D2}", Helper.LocalPvpEndTime.Hour, Helper.LocalPvpEndTime.Minute);
        m_accessor.m_lblDesc.text = string.Format(GUIHelper.ParseStringTable(1043001), timeopenstr, timeclosestr);
    }

    private void SetMatchStatu()
    {
        // The cooldown only starts while time is left; the uint cast drops the fraction, so 9.7
        // seconds shows as 9. The button stays black until the cooldown finishes and restores its
        // text.
        if (LeftTimeCanStartMatch > 0)
        {
            var tc = TimeCoolDown.Begin(m_accessor.m_lblStartMatch, (uint)LeftTimeCanStartMatch);
            tc.coolTimePrefix = GUIHelper.ParseStringTable(1050512);
            GUIHelper.SetButtonBlack(false, m_accessor.m_btnStartMatch);
            tc.OnFinish = delegate()
            {
                m_accessor.m_lblStartMatch.text = GUIHelper.ParseStringTable(1050218);
                GUIHelper.SetButtonBlack(true, m_accessor.m_btnStartMatch);
            };
        }
    }

    private void BtnMatchOnClick()
    {
        // The click time is stored before the hours and tries checks, so a refused click also
        // starts the 15-second cooldown.
        m_lastTimeStartClick = Time.realtimeSinceStartup;
        SetMatchStatu();
        if (GameInfo.Instance().CurrentTime < Helper.LocalPvpStartTime || GameInfo.Instance().CurrentTime > Helper.LocalPvpEndTime)
        {
            Helper.ShowOpMsgWithOK(1043005, null, timeopenstr, timeclosestr);
            return;
        }
        if (GameInfo.Instance().localPvpInfo.ingroupPvpLeftTimes <= 0)
        {
            Helper.showOpMsgWithOK(1043002, null);
            return;
        }
        GUIHelper.ShowActive(m_accessor.m_matchUI.transform, true);
        GUIHelper.ShowActive(m_accessor.m_mainUI, false);
        m_accessor.m_matchUI.init();
        m_accessor.m_matchUI.InitLocalPvp();
        m_accessor.m_matchUI.SetLocalPvpMyheroinfo((E_JOB_TYPE)MyPlayerInfo.Instance().JobType, MyPlayerInfo.Instance().Name, (int)MyPlayerInfo.Instance().Level, MyPlayerInfo.Instance().ServerPower, (int)GameInfo.Instance().localPvpInfo.ingroupPvpWinTimes);
        // The match view counts down for 30 seconds; its cancel and timeout callbacks are set
        // after StartMatch.
        m_accessor.m_matchUI.StartMatch(30f);
        m_accessor.m_matchUI.OnCancelMatch = CancelMatchHandler;
        m_accessor.m_matchUI.OnMatchTimeOver = MatchTimeOverHandler;
        GUIGlobalEventHandler.Instance().StartLocalPvpMatch();
    }

    private void LoacalPvpMatchEndHandler(bool success)
    {
        // The match view is always stopped, but it is hidden only when the match failed.
        m_accessor.m_matchUI.StopMatch(success, false);
        if (!success)
        {
            this.HideMatchUI();
        }
    }

    private void RefreshLocalPvpRivalHeroInfoHandler(E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession, int losesession, int Score)
    {
        m_accessor.m_matchUI.SetLocalPvpRivalHeroInfo(job, heroName, heroLevel, force, winsession);
    }

    private void RefreshLocalPvpSelfInfo(int winCount, int leftCount)
    {
        m_accessor.m_lblMyName.text = MyPlayerInfo.Instance().Name + " Lv" + MyPlayerInfo.Instance().Level.ToString();
        m_accessor.m_lblMyForce.text = MyPlayerInfo.Instance().ServerPower.ToString();
        m_accessor.m_lblMyWinCnt.text = winCount.ToString() + GUIHelper.ParseStringTable(1050513);
        // The challenge counter is written as left/10.
        m_accessor.m_lblChallengeCnt.text = string.Format("{0}/10", leftCount);
        InitAwardBoxStatus(winCount);
    }

    void HandleOnLocalPvpGetPrizeRst(GCMobilePvpGetPrizeRst msg)
    {
        if (msg.isSucceed)
        {
            // m_localPrizeProgress is the threshold of the box whose click sent this request, so
            // storing it marks that box and all lower ones as claimed before the boxes are redrawn
            // from the stored win count.
            GameInfo.Instance().localPvpInfo.prizeProgess = (byte)m_localPrizeProgress;
            InitAwardBoxStatus(GameInfo.Instance().localPvpInfo.ingroupPvpWinTimes);
            List<UIItem> itemList = new List<UIItem>();
            // Prize entries whose item config is not found are left out, and the popup opens only
            // if at least one item is left.
            for (int i = 0; i < msg.prizeItems.Length; i++)
            {
                UIItem ui = new UIItem();
                ui.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)msg.prizeItems[i].itemType);
                ui.Count = (int)msg.prizeItems[i].itemDurableOrNum;
                if (ui.Cfg != null)
                {
                    itemList.Add(ui);
                }
            }
            if (itemList.Count > 0)
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(itemList.ToArray());
            }
        }
    }

    private void InitAwardBoxStatus(int winCount)
    {
        //设置回UI表现相关的东西
        GUIHelper.ShowActive(m_accessor.m_rotateTs, false);
        // Ensures that only the lowest unclaimed box that has been reached gets the click-to-claim
        // handler and the rotating effect.
        bool bFirst = false;
        for (int i = 0; i < m_accessor.m_btnAwardBoxs.Length; ++i)
        {
            if (m_accessor.m_btnAwardBoxs[i] == null)
            {
                continue;
            }
            UIVisitor vis = m_accessor.m_btnAwardBoxs[i].GetComponent<UIVisitor>();
            bool needComplete = winCount >= m_awardNeedCount[i];
            int oldProgress = GameInfo.Instance().localPvpInfo.prizeProgess;
            // Example with 8 wins and a stored progress of 3: the 3-win box is already claimed and
            // is blacked out with no handlers, the 7-win box becomes claimable, and the 10-win box
            // is not reached, so pressing it previews its rewards.
            if (needComplete)
            {
                if (m_awardNeedCount[i] > oldProgress)
                {
                    if (!bFirst)
                    {
                        UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onClick = AwardBoxOnClick;
                        m_localPrizeProgress = m_awardNeedCount[i];
                        UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onPress = null;
                        bFirst = true;
                        GUIHelper.ShowActive(m_accessor.m_rotateTs, true);
                        m_accessor.m_rotateTs.parent = m_accessor.m_btnAwardBoxs[i].transform;
                        m_accessor.m_rotateTs.localPosition = Vector3.zero;
                    }
                    else
                    {
                        UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onClick = null;
                        UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onPress = AwardBoxOnPress;
                    }
                }
                else
                {
                    UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onClick = null;
                    UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onPress = null;
                    vis.sprites[0].color = Color.black;
                    vis.sprites[2].color = Color.black;
                }
            }
            else
            {
                UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onClick = null;
                UIEventListener.Get(m_accessor.m_btnAwardBoxs[i].gameObject).onPress = AwardBoxOnPress;
            }
            // The box's Index is read back in AwardBoxOnPress to choose the award type and the
            // hint position.
            vis.indexStr = "AwardBox_";
            vis.Index = i;
            vis.labels[0].text = string.Format("{0}/{1}", winCount, m_awardNeedCount[i]);
            vis.labels[0].color = needComplete ? Color.green : Color.red;
            // The progress label is shown only while the box is not reached, and sprites[2] only
            // once it is.
            vis.labels[0].enabled = !needComplete;
            vis.sprites[2].enabled = needComplete;
        }
    }

    void AwardBoxOnClick(GameObject go)
    {
        // The group comes from the player's level; the claim result returns through the
        // prize-result event handled in HandleOnLocalPvpGetPrizeRst.
        int localpvgroup = Helper.LocalGroup(MyPlayerInfo.Instance().Level);
        NetworkProxy.SendPVPGetPrizeReq(localpvgroup, true);
    }

    void AwardBoxOnPress(GameObject go, bool statu)
    {
        UIVisitor visitor = go.GetComponent<UIVisitor>();
        if(visitor == null)
        {
            return;
        }
        // The award enum starts at 1, so box 0 asks for award type 1.
        E_LocalPvp_Award_Type awardType = (E_LocalPvp_Award_Type)(visitor.Index + 1);
        UIItem[] points = LocalPvpConfigManager.Instance().GetAwardItems((int)MyPlayerInfo.Instance().Level, 
            (E_JOB_TYPE)MyPlayerInfo.Instance().JobType, awardType);
        int itemCount = 0;
        for (int i = 0; i < points.Length; ++i)
        {
            if (points[i].Cfg == null)
            {
                continue;
            }
            itemCount++;
            UIVisitor tmp = m_accessor.m_awardBoxVis[i];
            GUIHelper.ShowActive(tmp.transform, true);
            GUIHelper.FormatEquipView(tmp.sprites[0], points[i].Cfg, tmp.sprites[2], true);
            tmp.labels[0].text = points[i].Count.ToString();
            tmp.labels[1].text = GUIHelper.GetItemName(points[i].Cfg);
            tmp.sprites[1].enabled = GUIHelper.IsPetChip(points[i].Cfg);
        }
        // Hides every reward slot from the count of shown items to the end.
        for (int i = itemCount; i < m_accessor.m_awardBoxVis.Length; ++i)
        {
            GUIHelper.ShowActive(m_accessor.m_awardBoxVis[i].transform, false);
        }

        // A press opens the reward hint on the box and a release hides it.
        StartCoroutine(AwardBoxAnim(m_accessor.m_awardHintPanel.gameObject, statu, go.transform, visitor.Index, null));
    }

    IEnumerator AwardBoxAnim(GameObject _goChestTip, bool _bShow, Transform parent, int index, System.Action _action = null)
    {
        if (_bShow)
        {
            _goChestTip.SetActive(true);
            m_accessor.m_awardGridCenter.Reposition();
            _goChestTip.transform.parent = parent;
            // The third box moves its hint further left (-70 instead of -30).
            _goChestTip.transform.localPosition = 
                index == 2 ? new Vector3(-70, -170, 0) : new Vector3(-30, -170, 0);
            // A zero-length alpha tween makes the hint fully opaque at once.
            TweenAlpha.Begin(_goChestTip, 0, 1f);
            if (_action != null)
            {
                _action();
            }
        }
        else
        {
            _goChestTip.SetActive(false);
        }
        // All the work runs on the coroutine's first step; the yield only ends it.
        yield return null;
    }

    private void HideMatchUI()
    {
        GUIHelper.ShowActive(m_accessor.m_matchUI.transform, false);
        GUIHelper.ShowActive(m_accessor.m_mainUI, true);
    }

    private void CancelMatchHandler()
    {
        GUIGlobalEventHandler.Instance().CancelStartLocalPvpMatch();
        this.HideMatchUI();
    }

    private void MatchTimeOverHandler()
    {
        // Unlike a manual cancel, a timeout keeps the match view on screen for three seconds
        // before returning to the main view.
        m_accessor.m_matchUI.StopMatch(false, true);
        GUIGlobalEventHandler.Instance().CancelStartLocalPvpMatch();
        StartCoroutine(CancelMatchIE());
    }

    private IEnumerator CancelMatchIE()
    {
        yield return new WaitForSeconds(3);
        this.HideMatchUI();
    }

    void BtnRankOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenLocalPvpRank();
    }
    void BtnReturnOnClick()
    {
        GUIGlobalEventHandler.Instance().CloseLocalPvp();
    }

    void BtnAddChallengeCntOnClick()
    {
        // More tries can be bought only below the limit; if the cost parameter is missing, nothing
        // happens.
        if (GameInfo.Instance().localPvpInfo.ingroupPvpLeftTimes < MAX_CHANLLANGE_TIMES)
        {
            int crystalId = 1043003;
            WorldParConfig pointPara = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LOCAL_PVP_ADD_CHALLANGE_COST_CRYSTAL);
            if (pointPara != null)
            {
                AutoBuyManager.Instance().AutoUseCrystal(crystalId, (int)pointPara.parValue, GUIGlobalEventHandler.Instance().AddLocalPvpChallengesNumber, true);
            }
        }
        else
        {
            Helper.ShowOpHint(1043004);
        }
        
    }
}
